using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.PostProcessors.Blocks
{
    using Time;

    /// <summary>
    /// Represents a straight-line movement with extrusion and speed parameters.
    /// Used to define toolhead movement paths during printing.
    /// </summary>
    public class Move : PPBlock, IPlannerBlock, ISplitBlock
    {
        private readonly Segment _segment;
        private readonly double _lineWidthMM;
        private readonly double _entityLineHeightMM;
        private double _requiredSpeed;
        private double _extrusionDeltaPlastic;
        private double _extrusionDeltaFiber;

        /// <summary>
        /// Gets the movement segment containing start and end points.
        /// </summary>
        public virtual Segment Segment => _segment;

        /// <summary>
        /// Gets the required speed for this movement in mm/s.
        /// </summary>
        public virtual double RequiredSpeed { get => _requiredSpeed; protected set => _requiredSpeed = value; }

        /// <summary>
        /// Holds the plastic extrusion for this move, with the compensation from construction
        /// already applied.
        /// </summary>
        public virtual double ExtrusionDeltaPlastic { get => _extrusionDeltaPlastic; protected set => _extrusionDeltaPlastic = value; }

        public virtual double ExtrusionDeltaFiber { get => _extrusionDeltaFiber; protected set => _extrusionDeltaFiber = value; }
        // The names the post-processors use: speed in mm per ms, the plastic (first) and fiber
        // (second) feeder lengths, and where the move ends.
        public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
        public double FirstSlotExtrusionMM => ExtrusionDeltaPlastic;
        public double SecondSlotExtrusionMM => ExtrusionDeltaFiber;
        public ScaledPoint TargetPosition => Segment.End;
        public double E1 => ExtrusionDeltaPlastic;
        public double E2 => ExtrusionDeltaFiber;
        public double Speed => RequiredSpeed;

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
        protected Move() { }

        /// <summary>
        /// Creates a new Move instance.
        /// </summary>
        /// <param name="pStart">Start point of the movement</param>
        /// <param name="pEnd">End point of the movement</param>
        /// <param name="requiredSpeed">Speed for this movement in mm/s</param>
        /// <param name="extrusionDeltaPlastic">Plastic material extrusion in mm³</param>
        /// <param name="extrusionDeltaFiber">Fiber material extrusion in mm³</param>
        /// <param name="extrusionPCompensation">Compensación de extrusión de PLA y determinación de factor defecto</param>
        /// <param name="extrusionFCompensation">Compensación de extrusión de fibra y determinación de factor defecto</param>
        /// <param name="lineWidthMM">Width of extruded line in mm</param>
        /// <param name="entityLineHeightMM">Print height for this entity in mm</param>
        public Move(ScaledPoint pStart, ScaledPoint pEnd, double requiredSpeed,
            double extrusionDeltaPlastic, double extrusionDeltaFiber, double extrusionPCompensation = 1.0, double extrusionFCompensation = 1.0, double lineWidthMM = 0.0, double entityLineHeightMM = 0.0)
        {
            // The compensation factors are applied once, here; later calls to
            // UpdateExtrusionDelta* store their value without any factor. Example: 1.2 mm³ with a
            // factor of 0.9 stores 1.08.
            ExtrusionDeltaPlastic = extrusionDeltaPlastic * extrusionPCompensation;
            RequiredSpeed = requiredSpeed;
            ExtrusionDeltaFiber = extrusionDeltaFiber * extrusionFCompensation;
            _lineWidthMM = lineWidthMM;
            _entityLineHeightMM = entityLineHeightMM;
            // The segment keeps the ScaledPoint coordinates in their integer units; only
            // GetMoveDelta converts them.
            _segment = new Segment { Origin = pStart, Target = pEnd };
        }

        /// <summary>
        /// Calculates the time required to complete this movement.
        /// </summary>
        /// <returns>Time in seconds, rounded to 8 decimal places</returns>
        public override double GetSeconds() => Math.Round(ModelMoveD.SegmentLength(Segment) / RequiredSpeed, 8);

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
            // Each integer difference is cast to double before the division by
            // ScaledPoint.MicronsPerMillimetre, so fractional results are kept rather than
            // truncated.
            return
            (
                (double)(Segment.Target.X - Segment.Origin.X) / ScaledPoint.MicronsPerMillimetre,
                (double)(Segment.Target.Y - Segment.Origin.Y) / ScaledPoint.MicronsPerMillimetre,
                (double)(Segment.Target.Z - Segment.Origin.Z) / ScaledPoint.MicronsPerMillimetre
            );
        }

        /// <summary>
        /// Gets the amount of extrusion released due to this movement.
        /// </summary>
        /// <returns>Extrusion amounts as a tuple containing xe and xe2 values</returns>
        public virtual (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta() => (deltaPlasticMM3: ExtrusionDeltaPlastic, deltaFiberMM3: ExtrusionDeltaFiber);


        /// <summary>
        /// Gets the current speed setting for this movement.
        /// </summary>
        /// <returns>Speed in mm/s</returns>
        public virtual double GetSpeed() => RequiredSpeed;

        /// <summary>
        /// Gets the physical length of the movement.
        /// </summary>
        /// <returns>Length in mm</returns>
        public virtual double GetBlockLength() => ModelMoveD.SegmentLength(Segment);
    }
}
