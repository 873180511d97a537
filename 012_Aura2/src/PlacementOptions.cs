/// <summary>
/// Immutable value holding a segment count, closed flag, start, end, step and ratio.
/// </summary>
internal readonly record struct PlacementOptions(int Segments, bool IsClosed, long Start, long End, long Step, double Ratio);
