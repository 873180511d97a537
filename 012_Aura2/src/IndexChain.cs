/// <summary>
/// Wraps a segment index set with start and end bounds and a visited mark.
/// </summary>
internal sealed class IndexChain
{
	internal SegmentIndexSet Indices;
	internal long Start;
	internal long End;
	internal bool Visited;

	public IndexChain( SegmentIndexSet indices )
	{
		Indices = indices;
	}
}
