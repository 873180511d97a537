using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Joins perimeter segments into chains; constructing one resets every segment's IsInternal flag to
/// false.
/// </summary>
internal sealed class PerimeterLinker
{
	private const double OffsetMiterLimit = 2.0;

	private const double OffsetArcTolerance = 0.3;

	internal PerimeterLinker(List<ModelSlicePerimeterSegmentD> segments)
	{
		this.chains = new List<PathChain>();
		this.segments = segments;
		foreach (ModelSlicePerimeterSegmentD modelSlicePerimeterSegmentD in segments)
		{
			modelSlicePerimeterSegmentD.IsInternal = false;
		}
	}

	private readonly List<ModelSlicePerimeterSegmentD> segments;

	private readonly List<PerimeterLinker.PathChain> chains;

	/// <summary>
	/// Links the segments into chains through the mesh vertex (or, without one, the mesh edge) their
	/// ends lie on, marking each taken segment internal: a segment continues the chain that ends where
	/// it starts. A chain that comes back to its first start is a closed loop and goes into polygons;
	/// the others wait for GetPolygons.
	/// </summary>
	internal void LinkPerimeters(List<List<ModelPathPointD>> polygons)
	{
		var byVertex = new Dictionary<int, List<ModelSlicePerimeterSegmentD>>();
		var byEdge = new Dictionary<int, List<ModelSlicePerimeterSegmentD>>();
		foreach (ModelSlicePerimeterSegmentD segment in segments)
		{
			int id = segment.StartVertexId >= 0 ? segment.StartVertexId : segment.StartEdgeId;
			if (id < 0)
			{
				continue;
			}
			var map = segment.StartVertexId >= 0 ? byVertex : byEdge;
			if (!map.TryGetValue(id, out List<ModelSlicePerimeterSegmentD> list))
			{
				map.Add(id, list = new List<ModelSlicePerimeterSegmentD>());
			}
			list.Add(segment);
		}

		foreach (ModelSlicePerimeterSegmentD first in segments)
		{
			if (first.IsInternal)
			{
				continue;
			}
			first.IsInternal = true;
			var start = new SegmentEnd(first.StartVertexId, first.StartEdgeId);
			var end = new SegmentEnd(first.EndVertexId, first.EndEdgeId);
			var points = new List<ModelPathPointD> { first.Start, first.End };
			bool closed = false;
			while (end.IsForward)
			{
				if (points.Count > 2 && SameEnd(end, start))
				{
					closed = true;
					break;
				}
				var map = end.Kind >= 0 ? byVertex : byEdge;
				ModelSlicePerimeterSegmentD next = null;
				if (map.TryGetValue(end.Kind >= 0 ? end.Kind : end.Ordinal, out List<ModelSlicePerimeterSegmentD> candidates))
				{
					next = candidates.Find(s => !s.IsInternal);
				}
				if (next == null)
				{
					break;
				}
				next.IsInternal = true;
				points.Add(next.End);
				end = new SegmentEnd(next.EndVertexId, next.EndEdgeId);
			}

			if (closed)
			{
				// The last point is the first one reached again.
				points.RemoveAt(points.Count - 1);
				polygons.Add(points);
			}
			else
			{
				chains.Add(new PathChain(start, end, points));
			}
		}
	}

	/// <summary>
	/// Closes the open chains into polygons: a chain is continued by the open chain that starts on
	/// the mesh vertex or edge where it ends, else by the one whose start lies nearest its end, until
	/// its own start is the nearest.
	/// </summary>
	internal void GetPolygons(List<List<ModelPathPointD>> polygons)
	{
		foreach (PathChain chain in chains)
		{
			if (chain.IsMarked)
			{
				continue;
			}
			chain.IsMarked = true;
			while (!(chain.End.IsForward && SameEnd(chain.End, chain.Start)))
			{
				ModelPathPointD tail = chain.Points[chain.Points.Count - 1];
				PathChain best = null;
				if (chain.End.IsForward)
				{
					best = chains.Find(other => !other.IsMarked && SameEnd(chain.End, other.Start));
				}
				if (best == null)
				{
					double bestDistance = tail.SquaredDistanceTo(chain.Points[0]);
					foreach (PathChain other in chains)
					{
						if (!other.IsMarked && tail.SquaredDistanceTo(other.Points[0]) < bestDistance)
						{
							bestDistance = tail.SquaredDistanceTo(other.Points[0]);
							best = other;
						}
					}
				}
				if (best == null)
				{
					break;
				}
				best.IsMarked = true;
				chain.Points.AddRange(best.Points[0] == tail ? best.Points.GetRange(1, best.Points.Count - 1) : best.Points);
				chain.End = best.End;
			}

			if (chain.Points.Count > 1 && chain.Points[chain.Points.Count - 1] == chain.Points[0])
			{
				chain.Points.RemoveAt(chain.Points.Count - 1);
			}
			polygons.Add(chain.Points);
		}
		chains.Clear();
	}

	/// <summary>Two ends meet on the same mesh vertex, or, where neither has one, on the same edge.</summary>
	private static bool SameEnd(SegmentEnd a, SegmentEnd b)
	{
		return a.Kind >= 0 ? a.Kind == b.Kind : b.Kind < 0 && a.Ordinal >= 0 && a.Ordinal == b.Ordinal;
	}

	internal readonly struct IndexPair
	{
		internal IndexPair(int first, int second)
		{
			this.FirstIndex = first;
			this.SecondIndex = second;
		}

		internal readonly int FirstIndex;

		internal readonly int SecondIndex;
	}

	internal readonly struct SegmentEnd
	{
		internal SegmentEnd(int kind, int ordinal)
		{
			this.Kind = kind;
			this.Ordinal = ordinal;
		}

		internal readonly int Kind;

		internal readonly int Ordinal;

		internal bool IsForward
		{
			get
			{
				// Only the pair (-1, -1) counts as not forward; any other combination, including
				// one -1, is forward.
				return this.Kind != -1 || this.Ordinal != -1;
			}
		}

		internal int SignedIndex
		{
			get
			{
				// A negative Kind stores the index in Ordinal and returns it negated, so Kind -1
				// with Ordinal 3 gives -3.
				if (this.Kind < 0)
				{
					return -this.Ordinal;
				}
				return this.Kind;
			}
		}
	}

	internal sealed class PathChain
	{
		internal PathChain(PerimeterLinker.SegmentEnd start, PerimeterLinker.SegmentEnd end, List<ModelPathPointD> points)
		{
			this.Start = start;
			this.End = end;
			this.Points = points;
			this.Length = Holder4042.casf(points);
		}

		internal PerimeterLinker.SegmentEnd Start;

		internal PerimeterLinker.SegmentEnd End;

		internal List<ModelPathPointD> Points;

		internal double Length;

		internal bool IsMarked;
	}

	internal sealed class ChainSide
	{
		internal ChainSide(PerimeterLinker.PathChain chain, bool reversed)
		{
			this.Chain = chain;
			this.Reversed = reversed;
		}

		/// <summary>
		/// A reversed side is the chain's start, so its endpoint is the first point; otherwise it
		/// is the last point.
		/// </summary>
		internal ModelPathPointD Endpoint
		{
			get
			{
				if (this.Reversed)
				{
					return this.Chain.Points[0];
				}
				List<ModelPathPointD> points = this.Chain.Points;
				return points[points.Count - 1];
			}
		}

		/// <summary>
		/// Reading and writing go to the same end of the chain that Endpoint reports.
		/// </summary>
		internal SegmentEnd Link
		{
			get
			{
				if (this.Reversed)
				{
					return this.Chain.Start;
				}
				return this.Chain.End;
			}
			set
			{
				if (this.Reversed)
				{
					this.Chain.Start = value;
					return;
				}
				this.Chain.End = value;
			}
		}

		internal readonly PerimeterLinker.PathChain Chain;

		internal readonly bool Reversed;
	}

	internal sealed class SpatialGrid
	{
		internal SpatialGrid(double tolerance)
		{
			this.toleranceSquared = tolerance * tolerance;
			// The cell size doubles from its seed until it reaches at least twice the tolerance
			// plus a margin, so a tolerance circle around a point spans at most two cells along
			// each axis.
			for (this.cellSize = ConstantProvider.NumericConstants(1); this.cellSize < 2.0 * tolerance + ConstantProvider.NumericConstants(82); this.cellSize *= 2.0)
			{
			}
		}

		private readonly Dictionary<ValueTuple<long, long>, List<PerimeterLinker.ChainSide>> cells = new Dictionary<ValueTuple<long, long>, List<PerimeterLinker.ChainSide>>();

		private readonly double toleranceSquared;

		private readonly double cellSize;
	}
}
