/*
 * Holds the mutable state of one infill segment: Clipper2 endpoints, lengths, offsets, counters,
 * an optional anchor point and boolean flags. All of these can be set with no validation.
 */
using Clipper2Lib;

internal sealed partial class InfillSegment
{
    public int Index { get; set; }

    public double Distance { get; set; }

    public double Angle { get; set; }

    public long LengthUM { get; set; }

    public Point64 StartPoint { get; set; }

    public Point64 EndPoint { get; set; }

    public long OffsetUM { get; set; }

    public uint FirstCount { get; set; }

    public uint SecondCount { get; set; }

    /// <summary>
    /// Null means no anchor point has been set.
    /// </summary>
    public Point64? AnchorPoint { get; set; }

    public long WidthUM { get; set; }

    public double Ratio { get; set; }

    public uint Flags { get; set; }

    public TreeAvoidanceOptions Kind { get; set; }

    public uint Level { get; set; }

    public uint Order { get; set; }

    public bool IsClosed { get; set; }

    public bool IsSolid { get; set; }

    public bool IsBridge { get; set; }

    public bool IsOuter { get; set; }

    public bool IsHole { get; set; }

    public bool IsMarked { get; set; }

    public bool IsPrimary { get; set; }

    public bool IsSkipped { get; set; }

    public bool IsFlipped { get; set; }

    public bool IsReady { get; set; }

    /// <summary>
    /// Recomputed on each read. For example, 2 processed of 3 target gives true, and 3 of 3 gives
    /// false.
    /// </summary>
    public bool HasRemaining => ProcessedCount < TargetCount;

    /// <summary>
    /// True as soon as PendingCount is positive, and false at zero or below.
    /// </summary>
    public bool HasPending => PendingCount > 0;
}
