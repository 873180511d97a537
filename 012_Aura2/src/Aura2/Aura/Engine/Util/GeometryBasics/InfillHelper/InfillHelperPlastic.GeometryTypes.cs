/*
 * Declares the geometry value types the plastic infill helper works with: integer bounds, line and
 * edge segments that carry a box derived from their endpoints, and binary BoundsNode trees over
 * segment indices. InfillLines and EdgeSet each keep their segments in an array and, when it is
 * not empty, pass the index list 0..n-1 to BuildTree. Their comparers order those indices by the
 * sum of box edges on one axis. ClipContext turns a point ring into closing edges, running lengths
 * and an EdgeSet. ApproxKey, FillPath and InfillLayout hold the keys, paths and settings used
 * beside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    internal sealed partial record CellKey;

    /// <summary>
    /// Holds two AreaPathKey values and a point list. The list reference is stored as given, so
    /// later changes to the caller's list show through here.
    /// </summary>
    internal sealed class AnchorSet
    {
        private readonly InfillHelperPlastic.AreaPathKey first;
        private readonly InfillHelperPlastic.AreaPathKey second;
        private readonly List<ScaledPoint> points;

        public AnchorSet(InfillHelperPlastic.AreaPathKey a, InfillHelperPlastic.AreaPathKey b, List<ScaledPoint> c)
        {
            first = a;
            second = b;
            points = c;
        }
    }

    /// <summary>
    /// Holds the indices 0 to a-1 in order. For example, a = 3 gives [0, 1, 2] and a = 0 gives an
    /// empty array. A negative a makes Enumerable.Range throw ArgumentOutOfRangeException.
    /// </summary>
    internal sealed class IndexRange
    {
        private readonly int[] values;

        public IndexRange(int a)
        {
            values = Enumerable.ToArray(Enumerable.Range(0, a));
        }
    }

    /// <summary>
    /// Axis-aligned box in long coordinates. The private fields Left and Top are read through Left2
    /// and Top2, while right and bottom are read through Right and Bottom.
    /// </summary>
    internal readonly struct Bounds
    {
        private readonly long Left;
        private readonly long Top;
        private readonly long right;
        private readonly long bottom;

        /// <summary>
        /// Argument order is left, top, right, bottom. The constructor does not check that left is
        /// at most right or that top is at most bottom.
        /// </summary>
        public Bounds(long a, long b, long c, long d)
        {
            Left = a;
            Top = b;
            right = c;
            bottom = d;
        }

        public long Left2
        {
            get
            {
                return Left;
            }
        }

        public long Top2
        {
            get
            {
                return Top;
            }
        }

        public long Right
        {
            get
            {
                return right;
            }
        }

        public long Bottom
        {
            get
            {
                return bottom;
            }
        }
    }

    /// <summary>
    /// Immutable segment whose box is computed once here, so the comparers and tree building can
    /// read Box2 without working it out again.
    /// </summary>
    internal readonly struct LineSegment
    {
        private readonly ScaledPoint Start;
        private readonly ScaledPoint end;
        private readonly InfillHelperPlastic.Bounds Box;

        public LineSegment(ScaledPoint a, ScaledPoint b)
        {
            Start = a;
            end = b;
            // The box is whatever DirectionCalculator.cgbi returns for the two endpoints in this
            // order.
            Box = DirectionCalculator.cgbi(a, b);
        }

        public ScaledPoint Start2
        {
            get
            {
                return Start;
            }
        }

        public ScaledPoint End
        {
            get
            {
                return end;
            }
        }

        public InfillHelperPlastic.Bounds Box2
        {
            get
            {
                return Box;
            }
        }
    }

    internal sealed partial class InfillLines
    {
        private readonly InfillHelperPlastic.LineSegment[] segments;
        private readonly InfillHelperPlastic.BoundsNode tree;

        /// <summary>
        /// ToArray copies the input, so later changes to the caller's list do not reach the
        /// segments or the tree. A null list makes ToArray throw ArgumentNullException.
        /// </summary>
        public InfillLines(IReadOnlyList<InfillHelperPlastic.LineSegment> a)
        {
            segments = Enumerable.ToArray<InfillHelperPlastic.LineSegment>(a);
            // With no segments, tree stays null and IsEmpty reports true, so readers of the tree
            // must check IsEmpty first.
            if ((segments.Length == 0 ? 0 : 1) == 0)
            {
                return;
            }

            // The tree is built over positions in segments, not over the segments themselves. Its
            // leaf indices therefore refer back into this array.
            int[] source = Enumerable.ToArray<int>(Enumerable.Range(0, segments.Length));
            tree = BuildTree(source, 0, source.Length);
        }

        public bool IsEmpty
        {
            get
            {
                return tree == null;
            }
        }

        /// <summary>
        /// Orders segment indices by box position on one axis, with the indices themselves breaking
        /// ties.
        /// </summary>
        internal sealed class SegmentComparer : IComparer<int>
        {
            private readonly InfillHelperPlastic.LineSegment[] segments;
            private readonly bool reverse;

            public SegmentComparer(InfillHelperPlastic.LineSegment[] a, bool b)
            {
                segments = a;
                reverse = b;
            }

            public int Compare(int a, int b)
            {
                InfillHelperPlastic.Bounds bounds = segments[a].Box2;
                InfillHelperPlastic.Bounds bounds2 = segments[b].Box2;
                // With reverse true the key is Left + Right, otherwise Top + Bottom: twice the box
                // centre on that axis. The sum is taken in double so two large longs cannot
                // overflow. For example, a box with Left 0, Right 10, Top 5 and Bottom 7 gives 10
                // on one axis and 12 on the other.
                double num = (!reverse ? 0 : 1) != 0 ? ((double)bounds.Left2 + (double)bounds.Right) : ((double)bounds.Top2 + (double)bounds.Bottom);
                double num2 = (!reverse ? 0 : 1) != 0 ? ((double)bounds2.Left2 + (double)bounds2.Right) : ((double)bounds2.Top2 + (double)bounds2.Bottom);
                int result = num.CompareTo(num2);
                // Equal keys fall back to the index order, so two distinct indices never compare
                // as equal and sorting gives the same order every time.
                if ((result == 0 ? 0 : 1) == 0)
                {
                    return a.CompareTo(b);
                }

                return result;
            }
        }
    }

    /// <summary>
    /// A leaf keeps its segment index in both index fields. An inner node has leftIndex -1 and
    /// links to two children.
    /// </summary>
    internal sealed class BoundsNode
    {
        private readonly InfillHelperPlastic.Bounds Bounds;
        private readonly InfillHelperPlastic.BoundsNode Left;
        private readonly InfillHelperPlastic.BoundsNode Right;
        private readonly int leftIndex;
        private readonly int RightIndex;

        public BoundsNode(InfillHelperPlastic.Bounds a, int b)
        {
            Bounds = a;
            leftIndex = b;
            RightIndex = b;
        }

        /// <summary>
        /// RightIndex of an inner node is the smaller of its children's RightIndex2 values. Because
        /// a leaf's RightIndex is its own index, this is the lowest leaf index under the node. For
        /// example, leaves 3 and 1 give 1. Both children must be non-null here.
        /// </summary>
        public BoundsNode(InfillHelperPlastic.Bounds a, InfillHelperPlastic.BoundsNode b, InfillHelperPlastic.BoundsNode c)
            : this(a, b, c, Math.Min(b.RightIndex2, c.RightIndex2))
        {
        }

        public BoundsNode(InfillHelperPlastic.Bounds a, InfillHelperPlastic.BoundsNode b, InfillHelperPlastic.BoundsNode c, int d)
        {
            Bounds = a;
            Left = b;
            Right = c;
            // -1 is never a valid array position, so LeftIndex marks this node as inner, not a
            // leaf.
            leftIndex = -1;
            RightIndex = d;
        }

        public InfillHelperPlastic.Bounds Bounds2
        {
            get
            {
                return Bounds;
            }
        }

        public InfillHelperPlastic.BoundsNode Left2
        {
            get
            {
                return Left;
            }
        }

        public InfillHelperPlastic.BoundsNode Right2
        {
            get
            {
                return Right;
            }
        }

        public int LeftIndex
        {
            get
            {
                return leftIndex;
            }
        }

        public int RightIndex2
        {
            get
            {
                return RightIndex;
            }
        }
    }

    /// <summary>
    /// Edge with its direction, squared length, length and box computed once at construction.
    /// </summary>
    internal readonly struct EdgeSegment
    {
        private readonly ScaledPoint start;
        private readonly ScaledPoint End;
        private readonly double deltaX;
        private readonly double DeltaY;
        private readonly double LengthSquared;
        private readonly double Length;
        private readonly InfillHelperPlastic.Bounds Box;

        public EdgeSegment(ScaledPoint a, ScaledPoint b)
        {
            start = a;
            End = b;
            // Each delta is taken as end minus start, so the deltas follow the direction from a to
            // b.
            deltaX = b.X - a.X;
            DeltaY = b.Y - a.Y;
            LengthSquared = deltaX * deltaX + DeltaY * DeltaY;
            // When both endpoints are the same point, LengthSquared and Length are 0.
            Length = Math.Sqrt(LengthSquared);
            Box = DirectionCalculator.cgbi(a, b);
        }

        public ScaledPoint Start
        {
            get
            {
                return start;
            }
        }

        public ScaledPoint End2
        {
            get
            {
                return End;
            }
        }

        public double DeltaX
        {
            get
            {
                return deltaX;
            }
        }

        public double DeltaY2
        {
            get
            {
                return DeltaY;
            }
        }

        public double LengthSquared2
        {
            get
            {
                return LengthSquared;
            }
        }

        public double Length2
        {
            get
            {
                return Length;
            }
        }

        public InfillHelperPlastic.Bounds Box2
        {
            get
            {
                return Box;
            }
        }
    }

    internal sealed partial class EdgeSet
    {
        private readonly InfillHelperPlastic.EdgeSegment[] edges;
        private readonly InfillHelperPlastic.BoundsNode tree;

        /// <summary>
        /// The array is stored, not copied, so it is the caller's array that the tree's indices
        /// refer to. An empty array leaves tree null.
        /// </summary>
        public EdgeSet(InfillHelperPlastic.EdgeSegment[] a)
        {
            edges = a;
            if ((edges.Length == 0 ? 0 : 1) == 0)
            {
                return;
            }

            int[] source = Enumerable.ToArray<int>(Enumerable.Range(0, edges.Length));
            tree = BuildTree(source, 0, source.Length);
        }

        /// <summary>
        /// Same ordering as SegmentComparer, applied to edge boxes: reverse picks Left + Right,
        /// otherwise Top + Bottom, and equal keys fall back to the index.
        /// </summary>
        internal sealed class EdgeComparer : IComparer<int>
        {
            private readonly InfillHelperPlastic.EdgeSegment[] edges;
            private readonly bool reverse;

            public EdgeComparer(InfillHelperPlastic.EdgeSegment[] a, bool b)
            {
                edges = a;
                reverse = b;
            }

            public int Compare(int a, int b)
            {
                InfillHelperPlastic.Bounds bounds = edges[a].Box2;
                InfillHelperPlastic.Bounds bounds2 = edges[b].Box2;
                double num = (!reverse ? 0 : 1) != 0 ? ((double)bounds.Left2 + (double)bounds.Right) : ((double)bounds.Top2 + (double)bounds.Bottom);
                double num2 = (!reverse ? 0 : 1) != 0 ? ((double)bounds2.Left2 + (double)bounds2.Right) : ((double)bounds2.Top2 + (double)bounds2.Bottom);
                int result = num.CompareTo(num2);
                if ((result == 0 ? 0 : 1) == 0)
                {
                    return a.CompareTo(b);
                }

                return result;
            }
        }
    }

    /// <summary>
    /// Builds a closed ring from a point list: one edge per point, running lengths along the ring,
    /// an EdgeSet over the edges and the overall bounds.
    /// </summary>
    internal sealed class ClipContext
    {
        private readonly List<ScaledPoint> points;
        private readonly double[] lengths;
        private readonly InfillHelperPlastic.EdgeSegment[] edges;
        private readonly InfillHelperPlastic.EdgeSet edgeSet;
        private readonly InfillHelperPlastic.Bounds Bounds;

        public ClipContext(IReadOnlyList<ScaledPoint> a)
        {
            points = new List<ScaledPoint>(a);
            edges = new InfillHelperPlastic.EdgeSegment[points.Count];
            lengths = new double[points.Count + 1];
            for (int index = 0; index < points.Count; index++)
            {
                // The modulo joins the last point back to the first, so n points give n edges.
                // With a single point, its only edge starts and ends at that point and has length
                // 0.
                InfillHelperPlastic.EdgeSegment edge = new InfillHelperPlastic.EdgeSegment(points[index], points[(index + 1) % points.Count]);
                edges[index] = edge;
                // lengths[0] stays 0 and lengths[i + 1] sums the first i + 1 edges. For example,
                // the square (0,0), (10,0), (10,10), (0,10) gives 0, 10, 20, 30, 40.
                lengths[index + 1] = lengths[index] + edge.Length2;
            }

            edgeSet = new InfillHelperPlastic.EdgeSet(edges);
            Bounds = BoundsOf(points);
        }

        /// <summary>
        /// The last running length is the full ring length, such as 40 for the square above. With
        /// no points, lengths holds only 0, so Length is 0.
        /// </summary>
        public double Length
        {
            get
            {
                double[] values = lengths;
                return values[values.Length - 1];
            }
        }
    }

    internal readonly struct ApproxKey : IEquatable<InfillHelperPlastic.ApproxKey>
    {
        private readonly double value;
        private readonly long key;
        private readonly int hashCode;

        public ApproxKey(double a, long b)
        {
            value = a;
            key = b;
            // The hash combines only the key, seeded and multiplied by the provider constants, as
            // values within the tolerance compare equal. The result is cached, since the struct is
            // readonly.
            int hash = ConstantProvider.GetConstant(46);
            hash = hash * ConstantProvider.GetConstant(150);
            hash = hash * ConstantProvider.GetConstant(150) + key.GetHashCode();
            hashCode = hash;
        }

        public bool Equals(InfillHelperPlastic.ApproxKey other)
        {
            // Values closer than the tolerance count as equal. The hash is built from the key
            // alone, so two keys that are equal here always hash the same.
            if (Math.Abs(value - other.value) < ConstantProvider.NumericConstants(48))
            {
                return key == other.key;
            }

            return false;
        }

        /// <summary>
        /// A boxed ApproxKey is compared through the typed Equals. Null or any other type gives
        /// false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is InfillHelperPlastic.ApproxKey other)
            {
                return Equals(other);
            }

            return false;
        }

        /// <summary>
        /// Returns the value cached by the constructor, with no new computation.
        /// </summary>
        public override int GetHashCode()
        {
            return hashCode;
        }
    }

    /// <summary>
    /// Mutable path made of a point list and two more lists, Am and Wp, which the code reads and
    /// writes directly.
    /// </summary>
    internal sealed class FillPath
    {
        internal bool IsClosed
        {
            get
            {
                // Fewer than two points never counts as closed. Otherwise the result is
                // SingletonHolder2635.byqb applied to the first and last points.
                if (Pts.Count > 1)
                {
                    ScaledPoint p = Pts[0];
                    List<ScaledPoint> pts = Pts;
                    return SingletonHolder2635.byqb(p, pts[pts.Count - 1]);
                }

                return false;
            }
        }

        internal List<ScaledPoint> Pts = new List<ScaledPoint>();
        internal List<double> Am = new List<double>();
        internal List<bool> Wp = new List<bool>();
    }

    internal sealed partial class InfillLayout
    {
        /// <summary>
        /// The two constants are fixed at compile time. The other fields are readonly, so they can
        /// be set only in a constructor or field initializer of this class.
        /// </summary>
        public const double BaseRatio = 0.4;
        public const double Tolerance = 0.004;
        public readonly double Density;
        public readonly long Step;
        public readonly double LineSpacing;
        public readonly double Offset;
        public readonly double Angle;
        public readonly double Overlap;
        public readonly double Width;
        public readonly float Scale;
        public readonly float MinScale;
        public readonly long MinLength;
        public readonly long MaxLength;
        public readonly long MinCount;
        public readonly long MaxCount;
        public readonly long Limit;
    }
}
