/*
 * Declares the data types the plastic infill code passes between its steps, plus one random
 * generator. EdgeKey orders edges by slope and reports start and end kinds through enum tests.
 * EdgeBucket and PolygonSet group edge keys and outlines with holes under a depth. ChainPoint,
 * ChainNode and EdgeLink reference one another to form a graph of segments, groups and owners.
 * InfillContext builds a four-way table of InfillEdge cells from a list of groups, and InfillGrid
 * holds fixed grid geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        internal static partial class PathMath
        {
            internal sealed partial class EdgeKey : IComparable<EdgeKey>
            {
                /// <summary>
                /// True only for the Second and Fourth phases; None, First and Third all give
                /// false.
                /// </summary>
                public bool IsAscending
                {
                    get
                    {
                        switch (phase)
                        {
                            case PhaseKind.Second:
                            case PhaseKind.Fourth:
                                return true;
                            default:
                                return false;
                        }
                    }
                }

                /// <summary>
                /// Each kind test compares the start or end kind against a single enum member.
                /// Edge2.None and Edge2.Extra satisfy none of them.
                /// </summary>
                public bool IsStartKind  { get { return startKind == Edge2.Single; } }

                public bool IsEndKind  { get { return endKind == Edge2.Single; } }

                /// <summary>
                /// True when the start kind is Lower or Upper, so it holds exactly when IsKindFive
                /// or IsKindEight holds.
                /// </summary>
                public bool IsMidKind
                {
                    get
                    {
                        switch (startKind)
                        {
                            case Edge2.Lower:
                            case Edge2.Upper:
                                return true;
                            default:
                                return false;
                        }
                    }
                }

                /// <summary>
                /// Checks the end kind, where IsMidKind checks the start kind; it holds exactly
                /// when IsOtherFive or IsOtherEight holds.
                /// </summary>
                public bool IsEndPoint
                {
                    get
                    {
                        switch (endKind)
                        {
                            case Edge2.Lower:
                            case Edge2.Upper:
                                return true;
                            default:
                                return false;
                        }
                    }
                }

                public bool IsKindFive  { get { return startKind == Edge2.Lower; } }

                public bool IsKindEight  { get { return startKind == Edge2.Upper; } }

                public bool IsOtherFive  { get { return endKind == Edge2.Lower; } }

                public bool IsOtherEight  { get { return endKind == Edge2.Upper; } }

                /// <summary>
                /// Returns -1 when the flag is unset, so callers can treat -1 as "no index"
                /// whatever the stored field contains.
                /// </summary>
                public int FirstIndex  { get { return hasFirstIndex ? firstIndex : -1; } }

                /// <summary>
                /// The second index is kept in the column field and is guarded by its own flag, the
                /// same way as FirstIndex.
                /// </summary>
                public int SecondIndex  { get { return hasSecondIndex ? column : -1; } }

                /// <summary>
                /// A primary key resolves from its end flags and any other key from its start
                /// flags. In both cases the first index wins when both flags are set, and -1 comes
                /// back when neither is. For example, a primary key with only endsAtSecond set
                /// returns column.
                /// </summary>
                public int ResolvedIndex
                {
                    get
                    {
                        if (isPrimary)
                        {
                            if (endsAtFirst)
                            {
                                return firstIndex;
                            }

                            if (endsAtSecond)
                            {
                                return column;
                            }

                            return -1;
                        }

                        if (startsAtFirst)
                        {
                            return firstIndex;
                        }

                        if (startsAtSecond)
                        {
                            return column;
                        }

                        return -1;
                    }
                }

                /// <summary>
                /// Uses the same flags as ResolvedIndex. When the first side matched, it returns
                /// secondVertex; otherwise it returns firstVertex, even if the second side did not
                /// match either.
                /// </summary>
                public Endpoint ResolvedKind
                {
                    get
                    {
                        if (isPrimary)
                        {
                            if (endsAtFirst)
                            {
                                return secondVertex;
                            }

                            return firstVertex;
                        }

                        if (startsAtFirst)
                        {
                            return secondVertex;
                        }

                        return firstVertex;
                    }
                }

                /// <summary>
                /// Plain long product of the stored slope parts, with no BigInteger widening as in
                /// CompareTo.
                /// </summary>
                public long CrossValue
                {
                    get { return slopeNumerator * slopeDenominator; }
                }

                /// <summary>
                /// Orders keys by slope by cross-multiplying instead of dividing, so equal ratios
                /// compare equal and no rounding occurs. For example, 1/2 against 2/3 gives 1·3 = 3
                /// versus 2·2 = 4, so the result is negative. A null argument sorts before this
                /// key.
                /// </summary>
                public int CompareTo(EdgeKey other
                )
                {
                    if (other == null)
                    {
                        return 1;
                    }

                    // Widening to BigInteger keeps the two products from overflowing long. The
                    // sign of the result is only a true slope order when both denominators have
                    // the same sign.
                    var left = slopeNumerator * (BigInteger)other.slopeDenominator;
                    var right = other.slopeNumerator * (BigInteger)slopeDenominator;
                    return left.CompareTo(right);
                }

                private long crossValue = 1;

                /// <summary>
                /// -1 is the "unset" value that the index properties also return.
                /// </summary>
                private int firstIndex = -1;

                private int column = -1;

                private Endpoint firstVertex = Endpoint.Start;

                private Endpoint secondVertex = Endpoint.Start;
            }

            /// <summary>
            /// Bundles edge keys that share a depth and a weight. The list is created with the
            /// bucket and cannot be replaced, though callers can add to it.
            /// </summary>
            internal sealed class EdgeBucket
            {
                private readonly int depth;

                private readonly long weight;

                public int Depth
                {
                    get { return depth; }
                    init { depth = value; }
                }

                public long Weight
                {
                    get { return weight; }
                    init { weight = value; }
                }

                public List<EdgeKey> Edges
                {
                    get { return edges; }
                }

                private readonly List<EdgeKey> edges = new List<EdgeKey>();
            }

            /// <summary>
            /// Outlines and holes are given at construction and have no default, so either stays
            /// null unless an initializer sets it.
            /// </summary>
            internal sealed class PolygonSet
            {
                private readonly List<List<LongPoint3>> outlines;

                private readonly List<List<LongPoint3>> holes;

                private readonly int depth;

                public List<List<LongPoint3>> Outlines
                {
                    get { return outlines; }
                    init { outlines = value; }
                }

                public List<List<LongPoint3>> Holes
                {
                    get { return holes; }
                    init { holes = value; }
                }

                public int Depth
                {
                    get { return depth; }
                    init { depth = value; }
                }
            }

            internal enum PhaseKind
            {
                None,
                First,
                Second,
                Third,
                Fourth,
            }

            internal enum Edge2
            {
                None,
                Single,
                Lower,
                Upper,
                Extra,
            }

            internal enum Endpoint
            {
                None,
                Start,
                End,
            }
        }

        /// <summary>
        /// A chain element whose original start and end are fixed at creation, while CurrentStart
        /// and CurrentEnd can be moved later. Its lists are allocated per instance and are never
        /// replaced.
        /// </summary>
        private sealed class ChainPoint
        {
            private readonly int index;

            private readonly PointD startPoint;

            private readonly PointD endPoint;

            private PointD currentStart;

            private PointD currentEnd;

            private readonly double minX;

            private readonly double minY;

            private readonly ChainPoint parent;

            private readonly List<EdgeLink> segments = new List<EdgeLink>();

            private readonly List<ChainPoint> children = new List<ChainPoint>();

            private readonly List<ChainPoint> neighbors = new List<ChainPoint>();

            /// <summary>
            /// Mutable marker that traversal code can set and clear.
            /// </summary>
            private bool isVisited;

            /// <summary>
            /// Back reference to the ChainNode this point is currently assigned to. It can be
            /// reassigned.
            /// </summary>
            private ChainNode group;

            public int Index
            {
                get { return index; }
                init { index = value; }
            }

            public PointD StartPoint
            {
                get { return startPoint; }
                init { startPoint = value; }
            }

            public PointD EndPoint
            {
                get { return endPoint; }
                init { endPoint = value; }
            }

            public PointD CurrentStart
            {
                get { return currentStart; }
                set { currentStart = value; }
            }

            public PointD CurrentEnd
            {
                get { return currentEnd; }
                set { currentEnd = value; }
            }

            public double MinX
            {
                get { return minX; }
                init { minX = value; }
            }

            public double MinY
            {
                get { return minY; }
                init { minY = value; }
            }

            public ChainPoint Parent
            {
                get { return parent; }
                init { parent = value; }
            }

            public List<EdgeLink> Segments
            {
                get { return segments; }
            }

            public List<ChainPoint> Children
            {
                get { return children; }
            }

            public List<ChainPoint> Neighbors
            {
                get { return neighbors; }
            }

            public bool IsVisited
            {
                get { return isVisited; }
                set { isVisited = value; }
            }

            public ChainNode Group
            {
                get { return group; }
                set { group = value; }
            }
        }

        /// <summary>
        /// Collects chain points together with two lists of other ChainNodes, a mutable level and a
        /// size.
        /// </summary>
        private sealed class ChainNode
        {
            private readonly List<ChainPoint> nodes = new List<ChainPoint>();

            private readonly List<ChainNode> subgroups = new List<ChainNode>();

            private readonly List<ChainNode> branches = new List<ChainNode>();

            private int level;

            private double width;

            private double height;

            public int Level
            {
                get { return level; }
                set { level = value; }
            }

            public List<ChainPoint> Nodes
            {
                get { return nodes; }
            }

            public List<ChainNode> Subgroups
            {
                get { return subgroups; }
            }

            public List<ChainNode> Branches
            {
                get { return branches; }
            }

            /// <summary>
            /// Tests parity, not emptiness: it is true when Nodes.Count is odd. For example, 3
            /// nodes give true, while 2 or 0 give false.
            /// </summary>
            public bool HasNodes
            {
                get { return (Nodes.Count & 1) != 0; }
            }

            public double Width
            {
                get { return width; }
                set { width = value; }
            }

            public double Height
            {
                get { return height; }
                set { height = value; }
            }
        }

        /// <summary>
        /// Pairs a group with a root flag. Both are fixed at creation.
        /// </summary>
        private sealed class ContourLoop
        {
            private readonly ChainNode group;

            private readonly bool isRoot;

            public ChainNode Group
            {
                get { return group; }
                init { group = value; }
            }

            public bool IsRoot
            {
                get { return isRoot; }
                init { isRoot = value; }
            }
        }

        /// <summary>
        /// Position fixed at creation, with a weight that stays writable.
        /// </summary>
        internal sealed class InfillEdge
        {
            private readonly double x;

            private readonly double y;

            private double weight;

            public double X
            {
                get { return x; }
                init { x = value; }
            }

            public double Y
            {
                get { return y; }
                init { y = value; }
            }

            public double Weight
            {
                get { return weight; }
                set { weight = value; }
            }
        }

        private sealed partial class InfillContext
        {
            /// <summary>
            /// Copied into an array so the cell table below can be indexed by group position.
            /// </summary>
            private readonly ChainNode[] groups;

            /// <summary>
            /// Indexed as [group, side 0 or 1, group, side 0 or 1], one cell for every ordered pair
            /// of group ends. For example, 3 groups give 3·2·3·2 = 36 cells.
            /// </summary>
            private readonly InfillEdge[,,,] cells;

            private double step;

            public InfillContext(IReadOnlyList<ChainNode> groupList, double spacing
            )
            {
                groups = groupList.ToArray();
                cells = new InfillEdge[groups.Length, 2, groups.Length, 2];
                // Must run last, after groups and cells are assigned, because it fills the table
                // those fields describe.
                FillCells(spacing);
            }

            /// <summary>
            /// Only code inside InfillContext can write this value.
            /// </summary>
            public double Step
            {
                get { return step; }
                private set { step = value; }
            }
        }

        internal sealed class MersenneTwister
        {
            private const int StateLength = 312;

            private const int ShiftLength = 156;

            private const ulong MatrixConstant = 13043109905998158313;

            private const ulong LowMask = 2147483647;

            private const ulong LowerMaskBits = 18446744071562067968;

            private readonly ulong[] state;

            private int index;

            /// <summary>
            /// Fills all 312 state words from the seed. Each word mixes the previous word with its
            /// own top bits shifted down by 62 and adds its position, in wrapping ulong arithmetic.
            /// The same seed therefore always gives the same state, and 5489 is used when no seed
            /// is passed.
            /// </summary>
            public MersenneTwister(ulong seed = 5489)
            {
                state = new ulong[312];
                // Starts the read position at the end of the state array rather than at zero.
                index = 312;
                state[0] = seed;
                for (int i = 1; i < 312; i = i + 1)
                {
                    var previous = state[i - 1];
                    state[i] = 6364136223846793005UL * (previous ^ (previous >> 62)) + (ulong)i;
                }
            }
        }

        /// <summary>
        /// A segment between two indices, with a rational slope, top and bottom flags, a mark, and
        /// references to the previous and next links. Fields are public and mutable so other code
        /// can relink and flag segments in place.
        /// </summary>
        private sealed class EdgeLink
        {
            public int StartIndex;

            public int EndIndex;

            public Rational Slope;

            public bool IsTop;

            public bool IsBottom;

            public bool IsMarked;

            public EdgeLink Previous;

            public EdgeLink Next;

            public int Depth;

            public int Order;

            /// <summary>
            /// Chain points that refer to this link. The list is created with the link and can only
            /// be added to or cleared, not replaced.
            /// </summary>
            public List<ChainPoint> Owners
            {
                get { return owners; }
            }

            private readonly List<ChainPoint> owners = new List<ChainPoint>();
        }

        internal sealed partial class InfillGrid
        {
            /// <summary>
            /// Tolerance below is one hundredth of this default width.
            /// </summary>
            public const double DefaultLineWidth = 0.4;

            public const double Tolerance = 0.004;

            /// <summary>
            /// These values are read-only after construction, so a grid describes one fixed layout.
            /// </summary>
            public readonly double Spacing;

            public readonly long Segments;

            public readonly double Height;

            public readonly double Width;

            public readonly double OriginX;

            public readonly double OriginY;

            public readonly double Angle;

            public readonly float ScaleX;

            public readonly float ScaleY;

            public readonly long Columns;

            public readonly long Rows;

            public readonly long CellX;

            public readonly long CellY;

            public readonly long CellCount;
        }
    }
}
