/*
 * Holds one arc move between two scaled points around a centre, with its direction, speed and
 * plastic and fiber extrusion. It exposes the same values under the several names other planners
 * and writers read. Coordinates are integers scaled by 10,000, and GetMoveDelta and GetBlockLength
 * divide by that factor. GetSeconds derives the move time from GetBlockLength and GetSpeed. The
 * Update methods change speed or extrusion after construction, and later calls see the new values.
 */
using Aura2.Geometry;
using Aura2.PostProcessors.Time;
using System;

namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Code block that stores information about arc move.
/// </summary>
public class ArcMove : PPBlock, IPlannerBlock, ISplitBlock
{
    public virtual ScaledPoint StartPoint { get; }
    public virtual ScaledPoint EndPoint { get; }
    public virtual ScaledPoint CenterPoint { get; }
    public virtual ArcMoveType MoveType { get; }
    public virtual double RequiredSpeed { get; protected set; }
    public virtual double ExtrusionDeltaPlastic { get; protected set; }
    public virtual double ExtrusionDeltaFiber { get; protected set; }
    // The names the post-processors use: the arc ends at IntermediatePoint, and the ramp from
    // RampStartPoint to RampTargetPoint is the offset of the centre from the start.
    public ArcMoveType ArcMoveDirection => MoveType;
    public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
    public double FirstSlotExtrusionMM => ExtrusionDeltaPlastic;
    public double SecondSlotExtrusionMM => ExtrusionDeltaFiber;
    public ScaledPoint IntermediatePoint => EndPoint;
    public ScaledPoint RampStartPoint => StartPoint;
    public ScaledPoint RampTargetPoint => CenterPoint;
    /// <summary>
    /// Only G2_Clockwise maps to clockwise; every other move type counts as counterclockwise, as in
    /// ClockDir below.
    /// </summary>
    public ArcDirection ArcDirection => MoveType == ArcMoveType.G2_Clockwise ? ArcDirection.Arc_Dir_CW : ArcDirection.Arc_Dir_CCW;
    public double E1 => ExtrusionDeltaPlastic;
    public double E2 => ExtrusionDeltaFiber;
    public double Speed => RequiredSpeed;
    public ScaledPoint ScaledDestination => EndPoint;
    public ScaledPoint ScaledStart => StartPoint;
    public ScaledPoint ScaledEnd => EndPoint;
    // The names the block splitter reads the arc under: its ends, centre, turning direction and
    // plastic extrusion.
    public ScaledPoint Start => StartPoint;
    public ScaledPoint End => EndPoint;
    public ScaledPoint Center => CenterPoint;
    public bool ClockDir => MoveType == ArcMoveType.G2_Clockwise;
    public double LengthFlow => ExtrusionDeltaPlastic;
    public virtual double LineWidthMM { get; }
    public virtual double EntityLineHeightMM { get; }

    /// <summary>
    /// The code writer's names: length of the move, line width and line height.
    /// </summary>
    public double Length => GetBlockLength();
    public double Width => LineWidthMM;
    public double Height => EntityLineHeightMM;

    /// <summary>
    /// Leaves every stored value at its default, for subclasses that override the virtual getters.
    /// </summary>
    protected ArcMove()
    {
    }

    /// <summary>
    /// Line width and line height are 0 when omitted.
    /// </summary>
    public ArcMove(ScaledPoint pStart, 
        ScaledPoint pEnd, 
        ScaledPoint pCenter, 
        ArcMoveType moveType,
        double requiredSpeed, 
        double extrusionDeltaPlastic, 
        double extrusionDeltaFiber,
        double lineWidthMM = default,
        double entityLineHeightMM = default)
    {
        StartPoint = pStart;
        EndPoint = pEnd;
        CenterPoint = pCenter;
        MoveType = moveType;
        RequiredSpeed = requiredSpeed;
        ExtrusionDeltaPlastic = extrusionDeltaPlastic;
        ExtrusionDeltaFiber = extrusionDeltaFiber;
        LineWidthMM = lineWidthMM;
        EntityLineHeightMM = entityLineHeightMM;
    }

    /// <summary>
    /// Length over speed, rounded to 8 decimals. A zero speed gives infinity, or NaN when the
    /// length is also zero, since this is double division.
    /// </summary>
    public override double GetSeconds() => Math.Round(GetBlockLength() / GetSpeed(), 8);
    public virtual void UpdateExtrusionDeltaPlastic(double delta) => ExtrusionDeltaPlastic = delta;
    public virtual void UpdateExtrusionDeltaFiber(double delta) => ExtrusionDeltaFiber = delta;
    public virtual void UpdateRequiredSpeed(double requiredSpeed) => RequiredSpeed = requiredSpeed;
    /// <summary>
    /// Straight-line change between the end points divided by the 10,000 scale; the arc's curve
    /// plays no part here.
    /// </summary>
    public virtual (double deltaX, double deltaY, double deltaZ) GetMoveDelta() => ((EndPoint.X - StartPoint.X) / 10_000.0,
                                                                    (EndPoint.Y - StartPoint.Y) / 10_000.0,
                                                                    (EndPoint.Z - StartPoint.Z) / 10_000.0);
    public virtual (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta() => (ExtrusionDeltaPlastic, ExtrusionDeltaFiber);
    public virtual double GetSpeed() => RequiredSpeed;

    public virtual double GetBlockLength()
    {
        const double EPSILON = 0.000000001d;

        var a = ((StartPoint.X - CenterPoint.X) / 10_000.0);
        var b = ((StartPoint.Y - CenterPoint.Y) / 10_000.0);
        var c = ((EndPoint.X - CenterPoint.X) / 10_000.0);
        var d = ((EndPoint.Y - CenterPoint.Y) / 10_000.0);
        var radius = System.Math.Sqrt(a * a + b * b);
        // A centre lying on the start point gives a length of 0.
        if (radius < EPSILON)
            return 0;
        double angle;

        // Equal start and end in X and Y is read as a full turn, not a zero sweep.
        if (StartPoint.X == EndPoint.X && StartPoint.Y == EndPoint.Y)
            angle = 2.0 * Math.PI;
        else
        {
            // Atan2 of the cross and dot products of the centre-to-start and centre-to-end vectors
            // gives the signed turn in (-π, π], which is then mapped to a sweep. G3 sweeps
            // counterclockwise, and any other type sweeps clockwise. E.g. centre (0,0), start
            // (10000,0), end (0,10000): atan2(1,0)=π/2, so G3 sweeps π/2 and G2 sweeps 3π/2,
            // lengths about 1.571 and 4.712.
            var angleStart = System.Math.Atan2(a * d - b * c, a * c + b * d);
            angle = MoveType == ArcMoveType.G3_CounterClockwise 
                ? angleStart < 0 ? 2.0 * Math.PI + angleStart : angleStart
                : angleStart < 0 ? -angleStart : 2.0 * Math.PI - angleStart;
        }

        var arcLength = radius * angle;
        // A Z change makes the path a helix, so the length is the hypotenuse of the unrolled arc
        // and the rise.
        var h = (EndPoint.Z - StartPoint.Z) / 10_000.0;

        return System.Math.Sqrt(arcLength * arcLength + h * h);
    }
}
