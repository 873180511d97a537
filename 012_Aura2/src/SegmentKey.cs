/// <summary>
/// Immutable key of source id, depth and offset, compared by value.
/// </summary>
internal sealed record SegmentKey( long SourceId, int Depth, long Offset );
