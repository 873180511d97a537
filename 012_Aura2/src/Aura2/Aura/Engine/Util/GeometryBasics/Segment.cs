using Aura2.Geometry;
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// A straight piece of a tool path between two scaled points (microns), with the extrusion
    /// width correction and density the path carries along it.
    /// </summary>
    public class Segment
    {
        public ScaledPoint Start;
        public ScaledPoint End;

        public ScaledPoint Origin { get => Start; set => Start = value; }
        public ScaledPoint Target { get => End; set => End = value; }
        public ScaledPoint From { get => Start; set => Start = value; }
        public ScaledPoint To { get => End; set => End = value; }
        public ScaledPoint P0 { get => Start; set => Start = value; }
        public ScaledPoint P1 { get => End; set => End = value; }
        public ScaledPoint A { get => Start; set => Start = value; }
        public ScaledPoint B { get => End; set => End = value; }
        public ScaledPoint Pointa { get => Start; set => Start = value; }
        public ScaledPoint Pointb { get => End; set => End = value; }
        public ScaledPoint StartPoint { get => Start; set => Start = value; }
        public ScaledPoint EndPoint { get => End; set => End = value; }
        public ScaledPoint FirstPoint() => Start;
        public ScaledPoint SecondPoint() => End;
        public ScaledPoint Finish() => End;
        public ScaledPoint SourcePoint() => Start;
        public ScaledPoint TargetPoint() => End;
        public ScaledPoint GetStart() => Start;
        public ScaledPoint GetEnd() => End;
        /// <summary>Planar length in whole microns (truncated).</summary>
        public long GetLength() => (long)Length;

        /// <summary>The same segment run the other way, keeping its width correction and density.</summary>
        /// <summary>The segment run the other way (GetFlipped).</summary>
        public Segment Reversed() => GetFlipped();

        public Segment GetFlipped() => new Segment(End, Start, ExtrusionWidthCorrection, Density);

        /// <summary>Moves both ends at once.</summary>
        public void FromTo(ScaledPoint start, ScaledPoint end)
        {
            Start = start;
            End = end;
        }

        public double ExtrusionWidthCorrection { get; set; } = 1.0;

        /// <summary>
        /// The segment's corrected speed; unset means none.
        /// </summary>
        public double? CorrectedSpeed { get; set; }
        /// <summary>A travel move; every other segment extrudes.</summary>
        public bool IsTravel { get; set; }
        /// <summary>A travel (fly) move: IsTravel under the name the path ordering reads.</summary>
        public bool IsFlyMove => IsTravel;
        public bool IsExtrusion => !IsTravel;
        /// <summary>Where the extrusion came from (wall, infill ...); null when not set.</summary>
        public ExtrusionSourceIdentity SourceIdentity { get; set; }
        public double Density { get; set; } = 1.0;
        /// <summary>Which pass of the infill the segment belongs to (see FiberInfillData.BoundaryOrder).</summary>
        public int Order { get; set; }
        /// <summary>Already carried by a fibre path.</summary>
        public bool IsFiberMarked { get; set; }
        /// <summary>Planar length in whole microns, rounded.</summary>
        public long LengthExact => (long)Math.Round(Length);

        public Segment() { }

        public Segment(ScaledPoint start, ScaledPoint end)
        {
            Start = start;
            End = end;
        }

        public Segment(ScaledPoint start, ScaledPoint end, double extrusionWidthCorrection, double density = 1.0)
            : this(start, end)
        {
            ExtrusionWidthCorrection = extrusionWidthCorrection;
            Density = density;
        }

        /// <summary>A segment carrying the wall settings along with its width correction.</summary>
        public Segment(ScaledPoint start, ScaledPoint end, double extrusionWidthCorrection, double? nominalLineHeightMM, int? speed, double? smoothSpeed, SegmentOverhangLevel overhangLevel)
            : this(start, end, extrusionWidthCorrection)
        {
            NominalLineHeightMM = nominalLineHeightMM;
            Speed = speed;
            SmoothSpeed = smoothSpeed;
            OverhangLevel = overhangLevel;
        }

        /// <summary>The ends under the names the wall conversion reads.</summary>
        public ScaledPoint from { get => Start; set => Start = value; }
        public ScaledPoint to { get => End; set => End = value; }

        /// <summary>The width correction of the printed line when it differs from ExtrusionWidthCorrection; null when it does not.</summary>
        public double? PhysicalLineWidthCorrection { get; set; }
        /// <summary>The line height in millimetres the segment was planned for; null for the layer's own.</summary>
        public double? NominalLineHeightMM { get; set; }
        /// <summary>The print speed set for the segment; null for the default.</summary>
        public int? Speed { get; set; }
        public double? SmoothSpeed { get; set; }
        public SegmentOverhangLevel OverhangLevel { get; set; }
        public bool PreserveGeneratedPathOrder { get; set; }
        public bool PreserveGeneratedPathStructure { get; set; }
        public bool IsFullyUnsupportedOverhang { get; set; }

        public static Segment Create(ScaledPoint start, ScaledPoint end) => new Segment(start, end);

        /// <summary>Planar length in microns.</summary>
        public double Length
        {
            get
            {
                double dx = End.X - Start.X;
                double dy = End.Y - Start.Y;
                return Math.Sqrt(dx * dx + dy * dy);
            }
        }

        /// <summary>Direction of the segment in radians, from Start towards End.</summary>
        public double Angle => Math.Atan2(End.Y - Start.Y, End.X - Start.X);

        /// <summary>The point at the given distance from Start along the segment (beyond it when larger than Length).</summary>
        public ScaledPoint GetPointFrom(double distance)
        {
            double length = Length;
            if (length == 0)
            {
                return Start;
            }
            double t = distance / length;
            return new ScaledPoint(
                Start.X + (End.X - Start.X) * t,
                Start.Y + (End.Y - Start.Y) * t,
                Start.Z + (End.Z - Start.Z) * t);
        }

        /// <summary>The point at the given distance from End back along the segment.</summary>
        public ScaledPoint GetPointFromEnd(double distance) => GetPointFrom(Length - distance);

        /// <summary>Two segments meeting at the point, each keeping this one's width correction and density.</summary>
        public (Segment, Segment) Split(ScaledPoint point)
            => (new Segment(Start, point, ExtrusionWidthCorrection, Density), new Segment(point, End, ExtrusionWidthCorrection, Density));

        public (Segment, Segment) SplitAt(ScaledPoint point) => Split(point);

        public Segment Clone() => (Segment)MemberwiseClone();

        public override string ToString() => $"{Start} -> {End}";
    }
}
