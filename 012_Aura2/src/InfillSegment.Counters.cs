internal sealed partial class InfillSegment
{
    // The work counters HasRemaining and HasPending read.
    public int ProcessedCount { get; set; }

    public int TargetCount { get; set; }

    public int PendingCount { get; set; }
}
