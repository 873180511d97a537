internal sealed partial class IndexedSegment
{
	/// <summary>
	/// The key is the bounding rectangle of the segment's outline points; with no outline point no
	/// key is set.
	/// </summary>
	private void ComputeKey()
	{
		bool any = false;
		long left = long.MaxValue, top = long.MaxValue, right = long.MinValue, bottom = long.MinValue;
		foreach (var path in Paths.Outlines)
		{
			foreach (var p in path)
			{
				any = true;
				if (p.X < left) left = p.X;
				if (p.X > right) right = p.X;
				if (p.Y < top) top = p.Y;
				if (p.Y > bottom) bottom = p.Y;
			}
		}
		if (!any) return;
		key = new Rect642(left, top, right, bottom);
		hasKey = true;
	}
}
