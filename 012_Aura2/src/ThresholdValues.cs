/*
 * Groups geometry and tracking types: PathIndex copies a segment collection into an array and
 * builds a tree of bounded nodes over index ranges of that array, while TrackingState pairs
 * init-only settings with values that stay settable after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ThresholdValues
{
	internal sealed class PathIndex
	{
		internal sealed record PathNode2(Rectangle2 Bounds, int StartIndex, int EndIndex, PathNode2 Left, PathNode2 Right)
		{
			public bool IsUnbound
			{
				get
				{
					// True exactly when the node has no left child; Right is not checked.
					return Left == null;
				}
			}
		}

		internal readonly record struct Rectangle2(double Left, double Top, double Right, double Bottom);

		private const int LeafSize = 8;

		private readonly Segment2[] segments;

		private readonly int[] indices;

		private readonly PathNode2 root;

		public PathIndex(IReadOnlyCollection<Segment2> pieces)
		{
			// A null collection becomes an empty array rather than an error.
			segments = pieces?.ToArray() ?? Array.Empty<Segment2>();
			// Starts as the identity order, e.g. [0, 1, 2] for three segments.
			indices = Enumerable.Range(0, segments.Length).ToArray();
			// With no segments root stays null, so Build only ever receives a non-empty range
			// starting at 0.
			root = (segments.Length == 0) ? null : StaticSlot483.Build(this, 0, segments.Length);
		}
	}

	internal readonly record struct Vector2(double X, double Y);

	internal readonly record struct Segment2(Vector2 Start, Vector2 End);

	internal sealed class TrackingState
	{
		public SegmentPaths Source
		{
			get;
			init;
		}

		public int Ordinal
		{
			get;
			init;
		}

		public bool IsEnabled
		{
			get;
			init;
		}

		public double Weight
		{
			get;
			init;
		}

		public double Offset
		{
			get;
			set;
		}

		public double Scale
		{
			get;
			set;
		}

		public double Limit
		{
			get;
			init;
		}

		public double Velocity
		{
			get;
			set;
		}

		public double Acceleration
		{
			get;
			set;
		}

		public double Drift
		{
			get;
			set;
		}

		public double Phase
		{
			get;
			set;
		}

		public int Attempts
		{
			get;
			set;
		}

		public int Retries
		{
			get;
			set;
		}
	}

	private const double LowThreshold = 100.0;

	private const double HighThreshold = 500.0;

	private const double MidThreshold = 200.0;

	private const int MaxIterations = 100;

	internal readonly record struct GridCell(SegmentPaths Source, int Index);
}
