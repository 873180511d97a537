namespace Aura2.PostProcessors.Blocks
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Aura2.Aura.Engine.Util.GeometryBasics;
    using Time;

    /// <summary>
    /// Represents a straight-line movement in 3D space with associated extrusion and speed properties.
    /// </summary>
    public sealed class ModelMoveD : PPBlock, IPlannerBlock, ISplitBlock
    {
        // Movement properties
        private readonly ModelPathSegmentD _segment; // P1: Start, P2: End
        /// <summary>
        /// GetSeconds divides the length by this speed, so a speed of zero yields infinity or NaN,
        /// not an error.
        /// </summary>
        private double _requiredSpeed; // Speed for this movement in mm/s

        // Extrusion properties
        private double _extrusionDeltaPlastic; // Plastic material extrusion in mm³
        private double _extrusionDeltaFiber; // Fiber material extrusion in mm³

        // Printing characteristics
        private readonly double _lineWidthMM; // Width of the printed line
        private readonly double _entityLineHeightMM; // Height above the print surface

        /// <summary>
        /// Gets the movement line segment containing start and end points.
        /// </summary>
        public ModelPathSegmentD Segment => _segment;

        /// <summary>
        /// Gets the required speed for this movement in mm/s.
        /// </summary>
        public double RequiredSpeed { get => _requiredSpeed; private set => _requiredSpeed = value; }

        /// <summary>
        /// Gets the plastic extrusion delta for this movement in mm³.
        /// </summary>
        public double ExtrusionDeltaPlastic { get => _extrusionDeltaPlastic; private set => _extrusionDeltaPlastic = value; }

        /// <summary>
        /// Gets the fiber extrusion delta for this movement in mm³.
        /// </summary>
        public double ExtrusionDeltaFiber { get => _extrusionDeltaFiber; private set => _extrusionDeltaFiber = value; }
        // The names the post-processors use: speed in mm per ms, the plastic (first) and fiber
        // (second) feeder lengths, and where the move ends.
        public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
        public double FirstSlotExtrusionMM => ExtrusionDeltaPlastic;
        public double SecondSlotExtrusionMM => ExtrusionDeltaFiber;
        public ModelPathPointD TargetPosition => Segment.EndPoint;
        public double E1 => ExtrusionDeltaPlastic;
        public double E2 => ExtrusionDeltaFiber;
        public double Speed => RequiredSpeed;

        /// <summary>
        /// Gets the line width in mm for the current movement.
        /// </summary>
        public double LineWidthMM => _lineWidthMM;

        /// <summary>
        /// Gets the height above the print surface in mm for the current entity.
        /// </summary>
        public double EntityLineHeightMM => _entityLineHeightMM;

        /// <summary>
        /// The code writer's names: length of the move, line width and line height.
        /// </summary>
        public double Length => GetBlockLength();
        public double Width => LineWidthMM;
        public double Height => EntityLineHeightMM;

        /// <summary>
        /// Creates a new ModelMove instance.
        /// </summary>
        /// <param name="segment">Line segment defining the movement path</param>
        /// <param name="requiredSpeed">Speed for this movement in mm/s</param>
        /// <param name="extrusionDeltaPlastic">Plastic material extrusion in mm³</param>
        /// <param name="extrusionDeltaFiber">Fiber material extrusion in mm³</param>
        /// <param name="lineWidthMM">Width of extruded line in mm</param>
        /// <param name="entityLineHeightMM">Print height for this entity in mm</param>
        /// <exception cref="ArgumentNullException">Thrown when segment is null</exception>
        public ModelMoveD(
            ModelPathSegmentD segment, double requiredSpeed,
            double extrusionDeltaPlastic, double extrusionDeltaFiber,
            double lineWidthMM, double entityLineHeightMM)
        {
            // Only the segment is checked; speed, extrusion and sizes are stored without any range
            // check.
            ArgumentNullException.ThrowIfNull(segment, nameof(segment));
            _segment = segment;
            _requiredSpeed = requiredSpeed;
            _extrusionDeltaPlastic = extrusionDeltaPlastic;
            _extrusionDeltaFiber = extrusionDeltaFiber;
            _lineWidthMM = lineWidthMM;
            _entityLineHeightMM = entityLineHeightMM;
        }

        /// <summary>
        /// Calculates the time required to complete this movement.
        /// </summary>
        /// <returns>Time in seconds, rounded to 8 decimal places</returns>
        public override double GetSeconds() => Math.Round(Segment.LengthMM / RequiredSpeed, 8);

        /// <summary>
        /// Updates the plastic extrusion delta for this movement.
        /// </summary>
        /// <param name="delta">New deltaPlastic value to set</param>
        public void UpdateExtrusionDeltaPlastic(double delta) => _extrusionDeltaPlastic = delta;

        /// <summary>
        /// Updates the fiber extrusion delta for this movement.
        /// </summary>
        /// <param name="delta">New deltaFiber value to set</param>
        public void UpdateExtrusionDeltaFiber(double delta) => _extrusionDeltaFiber = delta;

        /// <summary>
        /// Updates the speed for this movement.
        /// </summary>
        /// <param name="speed">New speed value in mm/s</param>
        public void UpdateRequiredSpeed(double speed) => _requiredSpeed = speed;

        /// <summary>
        /// Gets the movement delta since the last position.
        /// </summary>
        /// <returns>Movement deltas as a tuple containing XYZ increments</returns>
        public (double deltaX, double deltaY, double deltaZ) GetMoveDelta()
        {
            // The delta comes from the segment endpoints, so it stays in the segment's own units
            // with no scaling.
            var diff = Segment.EndPoint - Segment.StartPoint;
            return (diff.X, diff.Y, diff.Z);
        }

        /// <summary>
        /// Gets the amount of extrusion released due to this movement.
        /// </summary>
        /// <returns>Extrusion amounts as a tuple containing xe and xe2 values</returns>
        public (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta()
        {
            return (deltaPlasticMM3: ExtrusionDeltaPlastic, deltaFiberMM3: ExtrusionDeltaFiber);
        }

        /// <summary>
        /// Gets the current speed setting for this movement.
        /// </summary>
        /// <returns>Speed in mm/s</returns>
        public double GetSpeed() => RequiredSpeed;

        /// <summary>
        /// Gets the physical length of the movement in 3D space.
        /// </summary>
        /// <returns>Length in mm</returns>
        public double GetBlockLength() => Segment.LengthMM;

        /// <summary>Length of a segment in millimetres, Z included.</summary>
        public static double SegmentLength(Segment segment)
        {
            double dx = (segment.End.X - segment.Start.X) / Geometry.ScaledPoint.MicronsPerMillimetre;
            double dy = (segment.End.Y - segment.Start.Y) / Geometry.ScaledPoint.MicronsPerMillimetre;
            double dz = (segment.End.Z - segment.Start.Z) / Geometry.ScaledPoint.MicronsPerMillimetre;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// The ratio is the fraction of the segment that goes to the first piece; the extrusion is
        /// shared in the same proportion.
        /// </summary>
        internal List<PPBlock> SplitAt(double ratio)
        {
            // A ratio outside 0 to 1 returns this same instance alone, so callers may receive the
            // original block rather than a copy. A ratio of exactly 0 or 1 still splits, leaving
            // one piece that may have zero length.
            if (ratio is > 1 or < 0)
            {
                var result = new List<PPBlock>(1);
                CollectionsMarshal.SetCount(result, 1);
                var span1 = CollectionsMarshal.AsSpan(result);
                span1[0] = this;
                return result;
            }

            var segments = Segment.Split(ratio);
            // The first piece gets ratio times each extrusion, and the second gets the remainder
            // by subtraction, so the two pieces always add back to the original amounts. Example:
            // 2.0 mm³ at ratio 0.25 gives 0.5 and 1.5.
            var deltaRequest = ExtrusionDeltaPlastic * ratio;
            var deltaRequest2 = ExtrusionDeltaFiber * ratio;
            const int sizeTwo = 2;
            var resultTwo = new List<PPBlock>(sizeTwo);
            // SetCount sizes the list to exactly two slots so they can be written through the span
            // without calls to Add.
            CollectionsMarshal.SetCount(resultTwo, sizeTwo);
            var span = CollectionsMarshal.AsSpan(resultTwo);
            span[0] = new ModelMoveD(segments.left, RequiredSpeed,
                deltaRequest, deltaRequest2,
                LineWidthMM, EntityLineHeightMM);
            // Both pieces keep the original speed, line width and height; only the geometry and
            // extrusion are divided.
            span[1] = new ModelMoveD(segments.right, RequiredSpeed,
                ExtrusionDeltaPlastic - deltaRequest, ExtrusionDeltaFiber - deltaRequest2,
                LineWidthMM, EntityLineHeightMM);
            return resultTwo;
        }
    }
}
