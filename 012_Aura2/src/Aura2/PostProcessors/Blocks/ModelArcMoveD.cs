using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.PostProcessors.Blocks
{
    using Time;

    /// <summary>
    /// Represents a model arc movement using double-precision geometry.
    /// </summary>
    public class ModelArcMoveD : PPBlock, IPlannerBlock, ISplitBlock
    {
        // Arc movement specific properties
        private readonly ModelPathPointD _P1;                // Start point of the arc
        /// <summary>
        /// The field names do not follow point order: _P2 holds the center and _P3 the end, so
        /// match fields by the property that exposes them, not by number.
        /// </summary>
        private readonly ModelPathPointD _P3;                // End point of the arc
        private readonly ModelPathPointD _P2;                // Center point of the arc
        private readonly ArcMoveType _moveType;     // Clockwise or counterclockwise

        // Movement and extrusion properties
        private double _requiredSpeed;
        private double _extrusionDeltaPlastic;
        private double _extrusionDeltaFiber;

        // Printing characteristics
        private readonly double _lineWidthMM;
        private readonly double _entityLineHeightMM;

        /// <summary>
        /// Gets the start point of the arc.
        /// </summary>
        public virtual ModelPathPointD StartPoint => _P1;

        /// <summary>
        /// Gets the end point of the arc.
        /// </summary>
        public virtual ModelPathPointD EndPoint => _P3;

        /// <summary>
        /// Gets the center point of the arc.
        /// </summary>
        public virtual ModelPathPointD CenterPoint => _P2;

        /// <summary>
        /// Gets the direction of the arc movement (clockwise or counterclockwise).
        /// </summary>
        public virtual ArcMoveType MoveType => _moveType;

        /// <summary>
        /// Gets the required speed for this movement in mm/s.
        /// </summary>
        public virtual double RequiredSpeed { get => _requiredSpeed; protected set => _requiredSpeed = value; }

        /// <summary>
        /// Gets the plastic extrusion delta for this movement in mm³.
        /// </summary>
        public virtual double ExtrusionDeltaPlastic { get => _extrusionDeltaPlastic; protected set => _extrusionDeltaPlastic = value; }

        /// <summary>
        /// Gets the fiber extrusion delta for this movement in mm³.
        /// </summary>
        public virtual double ExtrusionDeltaFiber { get => _extrusionDeltaFiber; protected set => _extrusionDeltaFiber = value; }
        // The names the post-processors use: the arc ends at IntermediatePoint, and the ramp from
        // RampStartPoint to RampTargetPoint is the offset of the centre from the start.
        public ArcMoveType ArcMoveDirection => MoveType;
        public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
        public double FirstSlotExtrusionMM => ExtrusionDeltaPlastic;
        public double SecondSlotExtrusionMM => ExtrusionDeltaFiber;
        public ModelPathPointD IntermediatePoint => EndPoint;
        public ModelPathPointD RampStartPoint => StartPoint;
        public ModelPathPointD RampTargetPoint => CenterPoint;
        public ArcDirection ArcDirection => MoveType == ArcMoveType.G2_Clockwise ? ArcDirection.Arc_Dir_CW : ArcDirection.Arc_Dir_CCW;
        public double E1 => ExtrusionDeltaPlastic;
        public double E2 => ExtrusionDeltaFiber;
        public double Speed => RequiredSpeed;
        public ModelPathPointD DestinationPoint => EndPoint;
        // The names the block splitter reads the arc under.
        public ModelPathPointD ModelPathCenter => CenterPoint;
        public bool ClockDir => MoveType == ArcMoveType.G2_Clockwise;
        public double LengthFlow => ExtrusionDeltaPlastic;

        /// <summary>
        /// Gets the line width in mm for the current movement.
        /// </summary>
        public virtual double LineWidthMM => _lineWidthMM;

        /// <summary>
        /// Gets the height above the print surface in mm for the current entity.
        /// </summary>
        public virtual double EntityLineHeightMM => _entityLineHeightMM;

        /// <summary>
        /// The code writer's names: length of the move, line width and line height.
        /// </summary>
        public double Length => GetBlockLength();
        public double Width => LineWidthMM;
        public double Height => EntityLineHeightMM;

        /// <summary>
        /// Protected constructor for inheritance scenarios.
        /// </summary>
        protected ModelArcMoveD() { }

        /// <summary>
        /// Creates a new ModelArcMove instance.
        /// </summary>
        /// <param name="pStart">Start point of the arc in double-precision space</param>
        /// <param name="pEnd">End point of the arc in double-precision space</param>
        /// <param name="pCenter">Center point of the arc in double-precision space</param>
        /// <param name="moveType">Direction of arc movement (clockwise/counterclockwise)</param>
        /// <param name="requiredSpeed">Speed for this movement in mm/s</param>
        /// <param name="extrusionDeltaPlastic">Plastic material extrusion in mm³</param>
        /// <param name="extrusionDeltaFiber">Fiber material extrusion in mm³</param>
        /// <param name="lineWidthMM">Width of extruded line in mm</param>
        /// <param name="entityLineHeightMM">Print height for this entity in mm</param>
        public ModelArcMoveD(
            ModelPathPointD pStart, ModelPathPointD pEnd, ModelPathPointD pCenter,
            ArcMoveType moveType, double requiredSpeed, double extrusionDeltaPlastic,
            double extrusionDeltaFiber, double lineWidthMM = 0.0, double entityLineHeightMM = 0.0)
        {
            // Points are stored as given; nothing checks that start and end lie at the same
            // distance from the center, and GetBlockLength takes the radius from the start point
            // only.
            _P1 = pStart;
            _P3 = pEnd;
            _P2 = pCenter;
            _moveType = moveType;
            // Speed and extrusion go through the protected setters, so a subclass that overrides
            // these properties sees the values from construction on.
            RequiredSpeed = requiredSpeed;
            ExtrusionDeltaPlastic = extrusionDeltaPlastic;
            ExtrusionDeltaFiber = extrusionDeltaFiber;
            _lineWidthMM = lineWidthMM;
            _entityLineHeightMM = entityLineHeightMM;
        }

        /// <summary>
        /// Calculates the time required to complete this movement in seconds.
        /// </summary>
        /// <returns>Time in seconds, rounded to 8 decimal places</returns>
        public override double GetSeconds() => Math.Round(GetBlockLength() / RequiredSpeed, 8);

        /// <summary>
        /// Updates the plastic extrusion delta for this movement.
        /// </summary>
        /// <param name="delta">New deltaPlastic value to set</param>
        public virtual void UpdateExtrusionDeltaPlastic(double delta) => ExtrusionDeltaPlastic = delta;

        /// <summary>
        /// Updates the fiber extrusion delta for this movement.
        /// </summary>
        /// <param name="delta">New deltaFiber value to set</param>
        public virtual void UpdateExtrusionDeltaFiber(double delta) => ExtrusionDeltaFiber = delta;

        /// <summary>
        /// Updates the required speed for this movement.
        /// </summary>
        /// <param name="requiredSpeed">New requiredSpeed to set</param>
        public virtual void UpdateRequiredSpeed(double requiredSpeed) => RequiredSpeed = requiredSpeed;

        /// <summary>
        /// Gets the movement delta since the last position.
        /// </summary>
        /// <returns>Movement deltas as a tuple containing XYZ increments</returns>
        public virtual (double deltaX, double deltaY, double deltaZ) GetMoveDelta()
        {
            // Z is the only axis that changes linearly along the arc; these are the chord deltas
            // from start to end, not a length along the curve.
            return (
                deltaX: EndPoint.X - StartPoint.X,
                deltaY: EndPoint.Y - StartPoint.Y,
                deltaZ: EndPoint.Z - StartPoint.Z
            );
        }

        /// <summary>
        /// Gets the amount of extrusion released due to this movement.
        /// </summary>
        /// <returns>Extrusion amounts as a tuple containing xe and xe2 values</returns>
        public virtual (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta()
        {
            // The values are returned exactly as stored, with no scaling by length or speed.
            return (deltaPlasticMM3: ExtrusionDeltaPlastic, deltaFiberMM3: ExtrusionDeltaFiber);
        }

        /// <summary>
        /// Gets the current speed setting for this movement.
        /// </summary>
        /// <returns>Speed in mm/s</returns>
        public virtual double GetSpeed() => RequiredSpeed;

        /// <summary>
        /// Calculates the total length of the arc movement in 3D space.
        /// </summary>
        /// <returns>Length of the arc path in mm</returns>
        public virtual double GetBlockLength()
        {
            // Length is the helix length: the planar arc length combined with the Z rise, so a
            // spiral move is timed by its true path.
            double radius, deltaAngle;
            var startPoint = StartPoint;
            var endPoint = EndPoint;
            var centerPoint = CenterPoint;

            // Vector1 = start - center
            double v1x = startPoint.X - centerPoint.X;
            double v1y = startPoint.Y - centerPoint.Y;

            // Vector2 = end - center
            double v2x = endPoint.X - centerPoint.X;
            double v2y = endPoint.Y - centerPoint.Y;

            // The radius comes from the start vector alone; an end point at a different distance
            // from the center still uses this radius.
            radius = Math.Sqrt(v1x * v1x + v1y * v1y);

            const double epsilon = 0.0001;
            // A start point within 0.0001 mm of the center gives a length of zero, which also
            // makes GetSeconds return zero instead of dividing a zero arc.
            if (radius < epsilon)
            {
                return 0.0; // No movement
            }

            // Equal start and end in XY is read as a full circle, not an empty move. Example:
            // radius 5 gives 2π·5 ≈ 31.416 mm before Z is added.
            if (startPoint.X == endPoint.X && startPoint.Y == endPoint.Y)
            {
                deltaAngle = 2 * Math.PI; // Full circle
            }
            else
            {
                // Atan2 of the cross product over the dot product gives the signed angle from v1
                // to v2 in (-π, π], positive counterclockwise.
                var angle = Math.Atan2(v1x * v2y - v1y * v2x, v1x * v2x + v1y * v2y);
                // The signed angle is mapped into (0, 2π) for the chosen direction. Example: angle
                // +π/2 gives 3π/2 for Cw and π/2 otherwise; angle -π/2 gives π/2 for Cw and 3π/2
                // otherwise.
                if (MoveType == ArcMoveType.G2_Clockwise)
                    deltaAngle = angle < 0 ? -angle : 2 * Math.PI - angle;
                else
                    deltaAngle = angle < 0 ? 2 * Math.PI + angle : angle;
            }

            // Example: radius 10, deltaAngle π/2 and a Z rise of 3 give an arc of about 15.708 and
            // a length of about √(246.74 + 9) ≈ 15.99 mm.
            var arcPathLength = radius * deltaAngle;
            var z = EndPoint.Z - StartPoint.Z;
            return Math.Sqrt((arcPathLength * arcPathLength) + (z * z));
        }
    }
}
