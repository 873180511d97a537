/// <summary>
/// Immutable key of source id, depth and flag, compared by value.
/// </summary>
internal sealed record FlaggedKey( long SourceId, int Depth, bool IsFlagged );
