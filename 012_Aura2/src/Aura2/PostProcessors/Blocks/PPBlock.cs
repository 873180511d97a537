using Aura2.Geometry;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Aura2.PostProcessors.Blocks
{
    public abstract class PPBlock
    {
        /// <summary>
        /// Both indexes stay at -1 until SetCodeLinesIndexes runs, and callers can use -1 to tell
        /// that a block has no mapped output lines.
        /// </summary>
        public int CodeLineStartIndex { get; private set; } = -1;
        public int CodeLineEndIndex { get; private set; } = -1;

        /// <summary>
        /// Calculates the potential time required for a single block of code within the enumerator.
        /// NOTE: Time is only an estimation and does not take into account the real content of descendant classes.
        /// </summary>
        public virtual double GetSeconds() => 0;

        /// <summary>
        /// No ordering check is made, so a caller must pass startIndex &lt;= endIndex itself.
        /// </summary>
        public void SetCodeLinesIndexes(int startIndex, int endIndex) {
            CodeLineStartIndex = startIndex;
            CodeLineEndIndex = endIndex;
        }

        /// <summary>
        /// The code writer's name for <see cref="SetCodeLinesIndexes"/>.
        /// </summary>
        public void SetStartEndIndex(int startIndex, int endIndex) => SetCodeLinesIndexes(startIndex, endIndex);
    }

    public class SlotIndexBlock : PPBlock
    {
        public int SlotIndex { get; set; }
        public int SlotId => SlotIndex;

        /// <summary>
        /// The parameterless constructor leaves SlotIndex at 0, so subclasses using it must set the
        /// slot afterwards.
        /// </summary>
        protected SlotIndexBlock() { }

        protected SlotIndexBlock(int slotIndex)
        {
            SlotIndex = slotIndex;
        }
    }

    public class CustomizedCodeBlock : PPBlock
    {
        public string CustomizedCode { get; private set; }

        /// <summary>
        /// A start of -1 leaves both indexes at -1, which means no code lines are assigned; an end
        /// of -1 with a real start makes a one-line range, so start 7 gives 7..7.
        /// </summary>
        public CustomizedCodeBlock(string customizedCode, int startIndex, int endIndex = -1)
        {
            CustomizedCode = customizedCode;
            if (startIndex != -1)
            {
                if (endIndex == -1)
                    SetCodeLinesIndexes(startIndex, startIndex);
                else
                    SetCodeLinesIndexes(startIndex, endIndex);
            }
        }
    }

    public class RawCommand : PPBlock
    {
        private readonly string _commandText;

        public RawCommand(string text)
        {
            _commandText = text;
        }
        public string CommandText => _commandText;
        public string Code => CommandText;


        /// <summary>
        /// A trimmed command of exactly "G4" reports zero seconds, and so does every other command
        /// through the base estimate, so raw text never adds to the time total; a null CommandText
        /// also yields zero.
        /// </summary>
        public override double GetSeconds() => (CommandText?.Trim() == "G4") ? 0 : base.GetSeconds();
    }

    public class ResetExtrusion : SlotIndexBlock
    {
        private readonly Aura.Models.Enums.FeederType _feederType;
        public Aura.Models.Enums.FeederType FeederType => _feederType;

        public ResetExtrusion(int slotIndex, Aura.Models.Enums.FeederType feederType) : base(slotIndex) => _feederType = feederType;
    }

    public sealed class RestoreToolPosition : PPBlock
    {
        private readonly Aura.Engine.Util.GeometryBasics.ModelPathPointD _position;
        private readonly double _speedXY;
        private readonly double _speedZ;
        private readonly bool _restoreXY;

        public RestoreToolPosition(Aura.Engine.Util.GeometryBasics.ModelPathPointD position, double speedXY, double speedZ, bool restoreXY)
        {
            _position = position;
            _speedXY = speedXY;
            _speedZ = speedZ;
            _restoreXY = restoreXY;
        }

        public Aura.Engine.Util.GeometryBasics.ModelPathPointD Position => _position;
        public double SpeedXY => _speedXY;
        public double SpeedZ => _speedZ;
        public bool RestoreXY => _restoreXY;
    }

    public class Retract : SlotIndexBlock, Time.IPlannerBlock
    {
        private readonly double _retractDelta;
        private readonly int _speed;

        /// <summary>
        /// RetractDelta and Speed are virtual, so subclasses built with the protected constructor
        /// can supply values in place of the unset zero fields.
        /// </summary>
        public virtual double RetractDelta => _retractDelta;
        public virtual int Speed => _speed;
        public double RetractLength => RetractDelta;
        public double Distance => RetractDelta;
        public double CurrentSlotSpeedMM_ms => Speed / 1000.0;

        protected Retract() { }

        public Retract(int slotIndex, double retractDeltaPlastic, int speed) : base(slotIndex)
        {
            _retractDelta = retractDeltaPlastic;
            _speed = speed;
        }

        /// <summary>
        /// Time is delta divided by speed, rounded to two decimals; a delta of 3 at speed 40 gives
        /// 0.075, stored as 0.08. A zero Speed gives infinity or NaN rather than throwing, because
        /// the division is in double.
        /// </summary>
        public override double GetSeconds() => Math.Round(RetractDelta / Speed, 2);
        /// <summary>
        /// A retraction moves no axis, so the planner sees a zero move and only the extrusion
        /// delta.
        /// </summary>
        public (double, double, double) GetMoveDelta() => (0, 0, 0);
        /// <summary>
        /// Only the first component carries the retraction amount; the second is always zero for
        /// this block.
        /// </summary>
        public (double, double) GetExtrusionDelta() => (RetractDelta, 0);
        public double GetSpeed() => Speed;
    }

    /// <summary>
    /// G90
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SetAbsolutePositioning : PPBlock
    {
    }

    public class SetExtruderMode : PPBlock
    {
        private Aura.Models.Enums.CoordinateMode _mode;
        public Aura.Models.Enums.CoordinateMode Mode { get => _mode; protected set => _mode = value; }
        public Aura.Models.Enums.CoordinateMode ExtruderMode => Mode;
        public Aura.Models.Enums.CoordinateMode Value => Mode;

        public SetExtruderMode(Aura.Models.Enums.CoordinateMode mode)
        {
            Mode = mode;
        }
    }

    /// <summary>
    /// G21
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SetUnitsToMM : PPBlock
    {
    }
    public class StartReinforcedPolygon : PPBlock
    {
        private readonly double _polygonLength;
        public double PolygonLength => _polygonLength;

        public StartReinforcedPolygon(double polygonLength)
        {
            _polygonLength = polygonLength;
        }
    }

    /// <summary>
    /// Bu komut M400 komutudur.
    /// M400 / M400 S<time_s> – Wait for current moves to finish
    /// Bütün motor eksenlerinin ve ekstruderlerin durmasını bekler(mevcut tüm negatif ve pozitif adım darbeleri / segmentler bitene kadar)
    /// </summary>
    public class SynchronizeMotions : PPBlock
    {
    }

    /// <summary>
    /// Travel için blocklara verdiğimiz Start ve End noktaları absolute (mutlak) konum olarak algılanır.

    /// </summary>
    public class Travel : PPBlock, Time.IPlannerBlock, ISplitBlock
    {
        private bool _useLinearInterpolation;
        public bool UseLinearInterpolation { get => _useLinearInterpolation; set => _useLinearInterpolation = value; }

        protected Travel() { }

        /// <summary>
        /// Start and end are copied into a new segment through ToScaledPoint and are taken as
        /// absolute positions, not offsets from the previous block.
        /// </summary>
        public Travel(ScaledPoint pStart, ScaledPoint pEnd, double requiredSpeed)
        {
            Aura.Engine.Util.GeometryBasics.Segment block = new();
            block.Start.ToScaledPoint(pStart);
            block.End.ToScaledPoint(pEnd);
            _segment = block;
            _requiredSpeed = requiredSpeed;
        }

        private readonly Aura.Engine.Util.GeometryBasics.Segment _segment;
        /// <summary>
        /// GetSeconds, GetMoveDelta and GetBlockLength all read through this virtual property, so
        /// an override changes every estimate together.
        /// </summary>
        public virtual Aura.Engine.Util.GeometryBasics.Segment Segment => _segment;
        private readonly double _requiredSpeed;
        public virtual double RequiredSpeed => _requiredSpeed;
        public double CurrentSlotSpeedMM_ms => RequiredSpeed / 1000.0;
        public ScaledPoint TargetPosition => Segment.End;
        public ScaledPoint Position => Segment.End;
        public double Speed => RequiredSpeed;
        /// <summary>
        /// A travel never extrudes, so it is written as a rapid move.
        /// </summary>
        public bool ExtrudingTravel => false;

        /// <summary>
        /// Gets the estimated time in seconds required to complete the travel, based on the current speed and moving distance
        /// </summary>
        public override double GetSeconds() => Math.Round(ModelMoveD.SegmentLength(Segment) / RequiredSpeed, 3);
        /// <summary>
        /// Segment coordinates are divided by 1000 to get planner units, so an X span of 2500
        /// scaled units becomes 2.5.
        /// </summary>
        public (double, double, double) GetMoveDelta() => ((Segment.End.X - Segment.Start.X) / 1_000, (Segment.End.Y - Segment.Start.Y) / 1_000, (Segment.End.Z - Segment.Start.Z) / 1_000);
        public virtual (double, double) GetExtrusionDelta() => (0, 0);
        public virtual double GetSpeed() => RequiredSpeed;
        public virtual double GetBlockLength() => ModelMoveD.SegmentLength(Segment);
    }

    /// <summary>
    /// Unparking, Mixer'ı, son yazdırdığı yere (varsayılan: yazıcının sağ ön parking konumu) taşır.
    /// Bu blok, gerçek konum değiştirme gerçekleştirmez, ancak motorların konumda dengelenmesini sağlar.
    /// </summary>
    public class Unparking : PPBlock
    {
    }

}
