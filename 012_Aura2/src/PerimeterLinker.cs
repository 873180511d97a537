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
