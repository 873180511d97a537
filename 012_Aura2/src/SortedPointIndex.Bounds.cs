using System.Collections.Generic;
using System.Threading;
using Aura2.Geometry;

internal sealed partial class SortedPointIndex
{
	/// <summary>
	/// Bounds of every point of one polygon set (Top is the smallest Y); false when it has no point.
	/// </summary>
	private static bool TryGetBounds(List<List<ScaledPoint>> polygons, CancellationToken t, out BoundingBox2 bounds)
	{
		bounds = default;
		bool any = false;
		long left = long.MaxValue, top = long.MaxValue, right = long.MinValue, bottom = long.MinValue;
		foreach (var polygon in polygons ?? new List<List<ScaledPoint>>())
		{
			t.ThrowIfCancellationRequested();
			if (polygon == null) continue;
			foreach (var p in polygon)
			{
				any = true;
				if (p.X < left) left = p.X;
				if (p.X > right) right = p.X;
				if (p.Y < top) top = p.Y;
				if (p.Y > bottom) bottom = p.Y;
			}
		}
		if (any)
			bounds = new BoundingBox2(left, top, right, bottom);
		return any;
	}
}
