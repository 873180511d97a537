/*
 * Builds a layout grid from two corner points and a division factor, and defines small data types:
 * a contour with holes, integer 3D points and segments, an exception that carries the polygon set
 * and bucket involved, and a mutable edge record. InfillLayout fixes all of its values in the
 * constructor from the X and Y spans between the two points. EdgeKey groups an edge's indices,
 * weight, neighbours, vertices and flags, and sorts edges into kinds by range checks on its Origin
 * value.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
	internal sealed partial class InfillLayout
	{
		/// <summary>
		/// The spans are divided by Density and then by RowStride, with truncating conversion and
		/// integer division; for example a Y span giving 7.9 becomes Width2 7, and with RowStride 3
		/// this adds 2 to GetConstant(5) for MinCount.
		/// </summary>
		public InfillLayout(PointD source, PointD target, double widthLocal, double divs)
		{
			Density = ConstantProvider.NumericConstants(151);
			aryz = source.X;
			Overlap = source.Y;
			aryx = target.X - source.X;
			aryy = target.Y - source.Y;
			Width = widthLocal;
			// divs is a double, so a zero value gives an infinite Scale rather than an exception.
			Scale = (float)(ConstantProvider.NumericConstants(5) / divs);
			// Math.Round uses round-half-to-even by default before the cast to long.
			RowStride = (long)Math.Round(ConstantProvider.NumericConstants(27));
			Width2 = (long)(aryy / Density);
			MaxLength = (long)(aryx / Density);
			MinCount = ConstantProvider.GetConstant(5) + Width2 / RowStride;
			MaxCount = ConstantProvider.GetConstant(5) + MaxLength / RowStride;
			// Limit is the product of the two counts, so it grows with the area spanned by source
			// and target.
			Limit = MinCount * MaxCount;
		}
	}

	internal sealed record ContourSet(List<ScaledPoint> Outline, List<List<ScaledPoint>> Holes);

	internal static partial class PathMath
	{
		private const double Epsilon = 1e-05;

		private const double Tolerance = 0.0001;

		/// <summary>
		/// Z defaults to zero, so planar points need only X and Y; the record struct compares by
		/// value.
		/// </summary>
		internal record struct LongPoint3(long X, long Y, long Z = 0L);

		internal sealed record LongSegment3(LongPoint3 First, LongPoint3 Second);

		internal sealed class LayoutException : InvalidOperationException
		{
			/// <summary>
			/// The polygon set and bucket are kept on the exception so a handler can see which
			/// input failed.
			/// </summary>
			public LayoutException(string message, PolygonSet segment, EdgeBucket kind)
				: base(message)
			{
				Segment = segment;
				Kind = kind;
			}

			public PolygonSet Segment { get; }

			public EdgeBucket Kind { get; }
		}

		internal sealed partial class EdgeKey : IComparable<EdgeKey>
		{
			private readonly int startIndex;

			private readonly int endIndex;

			private BigInteger weight;

			private PhaseKind origin;

			private Edge2 left;

			private Edge2 right;

			private bool visited;

			private bool processed;

			public int StartIndex
			{
				get { return startIndex; }
				init { startIndex = value; }
			}

			public int EndIndex
			{
				get { return endIndex; }
				init { endIndex = value; }
			}

			public BigInteger Weight
			{
				get { return weight; }
				set { weight = value; }
			}

			public long Length
			{
				get { return crossValue; }
				set { crossValue = value; }
			}

			public PhaseKind Origin
			{
				get { return origin; }
				set { origin = value; }
			}

			public int Row
			{
				get { return firstIndex; }
				set { firstIndex = value; }
			}

			public int Column
			{
				get { return column; }
				set { column = value; }
			}

			public Edge2 Left
			{
				get { return left; }
				set { left = value; }
			}

			public Edge2 Right
			{
				get { return right; }
				set { right = value; }
			}

			public Endpoint FirstVertex
			{
				get { return asbl; }
				set { asbl = value; }
			}

			public Endpoint SecondVertex
			{
				get { return secondVertex; }
				set { secondVertex = value; }
			}

			public bool Visited
			{
				get { return visited; }
				set { visited = value; }
			}

			public bool Processed
			{
				get { return processed; }
				set { processed = value; }
			}

			public bool IsHorizontal
			{
				get
				{
					int kind = (int)Origin;
					// Subtracting first and comparing as unsigned makes kinds below GetConstant(8)
					// wrap to large values, so one comparison checks the range GetConstant(8) to
					// GetConstant(8) plus GetConstant(0).
					return (uint)(kind - ConstantProvider.GetConstant(8)) <= (uint)ConstantProvider.GetConstant(0);
				}
			}

			public bool IsVertical
			{
				get
				{
					int kind = (int)Origin;
					// Same unsigned range check, here from GetConstant(0) to twice GetConstant(0).
					return (uint)(kind - ConstantProvider.GetConstant(0)) <= (uint)ConstantProvider.GetConstant(0);
				}
			}

			public bool IsDegenerate
			{
				get
				{
					int kind = (int)Origin;
					// These two values are the lower ends of the ranges above, so when
					// GetConstant(0) is non-negative a degenerate edge also reports horizontal or
					// vertical.
					return kind == ConstantProvider.GetConstant(0) || kind == ConstantProvider.GetConstant(8);
				}
			}
		}
	}
}
