using System.Collections.Generic;
using System.Runtime.InteropServices;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.PostProcessors.Blocks
{
    using Time;

    /// <summary>
    /// Represents a travel movement (non-printing movement) in 3D space using double-precision geometry.
    /// Travel moves are used to reposition the print head without extruding material.
    /// </summary>
    public sealed class ModelTravelD : PPBlock, IPlannerBlock, ISplitBlock
    {
        /// <summary>
        /// Line segment defining the travel path
        /// </summary>
        private readonly ModelPathSegmentD _segment;

        /// <summary>
        /// Speed for this travel movement in mm/s
        /// </summary>
        private readonly double _requiredSpeed;

        /// <summary>
        /// Flag indicating whether linear interpolation should be used when applying smoothing
        /// </summary>
        private bool _useLinearInterpolation;

        /// <summary>
        /// Gets the movement segment defining the travel path.
        /// </summary>
        public ModelPathSegmentD Segment => _segment;

        /// <summary>
        /// Gets the required speed for this travel movement in mm/s.
        /// </summary>
        public double RequiredSpeed => _requiredSpeed;
        public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
        public ModelPathPointD TargetPosition => Segment.EndPoint;
        public ModelPathPointD DestinationPoint => Segment.EndPoint;
        public double Speed => RequiredSpeed;
        /// <summary>
        /// A travel never extrudes, so it is written as a rapid move.
        /// </summary>
        public bool ExtrudingTravel => false;

        /// <summary>
        /// Gets or sets whether linear interpolation should be used when applying smoothing
        /// </summary>
        public bool UseLinearInterpolation
        {
            get => _useLinearInterpolation;
            set => _useLinearInterpolation = value;
        }

        /// <summary>
        /// Creates a new ModelTravel instance.
        /// </summary>
        /// <param name="start">Starting position in double-precision space</param>
        /// <param name="end">Ending position in double-precision space</param>
        /// <param name="requiredSpeed">Speed for this movement in mm/s</param>
        public ModelTravelD(ModelPathPointD start, ModelPathPointD end, double requiredSpeed)
        {
            // The segment is built from the two points here, so a travel always owns its own
            // segment.
            _segment = new ModelPathSegmentD(start, end);
            _requiredSpeed = requiredSpeed;
        }

        /// <summary>
        /// Calculates the time required to complete this movement.
        /// </summary>
        /// <returns>Time in seconds, rounded to 8 decimal places</returns>
        public override double GetSeconds() => Math.Round(Segment.LengthMM / RequiredSpeed, 8);

        /// <summary>
        /// Gets the movement delta since the last position.
        /// </summary>
        /// <returns>Movement deltas as a tuple containing XYZ increments</returns>
        public (double deltaX, double deltaY, double deltaZ) GetMoveDelta()
        {
            var diff = Segment.EndPoint - Segment.StartPoint;
            return (deltaX: diff.X, deltaY: diff.Y, deltaZ: diff.Z);
        }

        /// <summary>
        /// Gets the amount of extrusion released due to this movement.
        /// </summary>
        /// <returns>Extrusion amounts as a tuple containing xe and xe2 values</returns>
        public (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta() => (0, 0);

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

        /// <summary>
        /// Same split rule as the straight move: an out-of-range ratio returns this instance
        /// unchanged, and there is no extrusion to share.
        /// </summary>
        internal List<PPBlock> SplitAt(double ratio)
        {
            if (ratio > 1 || ratio < 0)
            {
                const int size = 1;
                var result = new List<PPBlock>(size);
                CollectionsMarshal.SetCount(result, size);
                var span1 = CollectionsMarshal.AsSpan(result);
                span1[0] = this;
                return result;
            }

            var segments = Segment.Split(ratio);
            const int sizeTwo = 2;
            var resultTwo = new List<PPBlock>(sizeTwo);
            CollectionsMarshal.SetCount(resultTwo, sizeTwo);
            var span = CollectionsMarshal.AsSpan(resultTwo);
            // The smoothing flag is copied onto both pieces so that splitting does not change how
            // the travel is smoothed.
            span[0] = new ModelTravelD(segments.left.StartPoint, segments.left.EndPoint, RequiredSpeed)
                { UseLinearInterpolation = UseLinearInterpolation };
            span[1] = new ModelTravelD(segments.right.StartPoint, segments.right.EndPoint, RequiredSpeed)
                { UseLinearInterpolation = UseLinearInterpolation };
            return resultTwo;
        }
    }
}
