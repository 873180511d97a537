/*
 * Holds the skeletal graph of a wall region as shared, mutable collections, along with integer
 * diagnostic counters. The collections sit in readonly fields and are exposed through getter-only
 * properties, so callers fill and read the same live instances in place. The counters start at
 * zero and can be read publicly but written only inside the assembly, through internal setters.
 * HasUnrecoverableTopology is the only member that computes a value rather than returning a stored
 * one.
 */
using Aura2.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    /// <summary>
    /// Skeletal graph built from the Voronoi diagram of a wall region.
    /// </summary>
    public sealed class AdaptiveWallSkeletalGraph
    {
        /// <summary>
        /// The counters below start at zero because no initializer or constructor assigns them.
        /// They change only through the internal setters of their matching properties.
        /// </summary>
        private int boundarySegmentCount;
        private int boundaryIntersectionCheckCount;
        private int recoveredVoronoiReferenceCount;
        private int collapsedDegenerateEdgeCount;
        private int discardedDuplicateEdgeCount;
        private int unrecoverableVoronoiEdgeCount;
        private int trapezoidationNodeCount;
        private int trapezoidationHalfEdgeCount;
        private int trapezoidationRibHalfEdgeCount;
        private int trapezoidationSeparatedPointyNodeCount;
        private int trapezoidationCollapsedEdgeCount;
        private int trapezoidationTransitionEndNodeCount;
        private int trapezoidationTransitionRibHalfEdgeCount;
        private int trapezoidationExtraRibNodeCount;
        private int sharedRibNodeSectorJunctionCount;

        /// <summary>
        /// Each inner list is one path made of Segment values. The outer list keeps paths in the
        /// order they were added.
        /// </summary>
        private readonly List<List<Segment>> voronoiDiagramPaths = new List<List<Segment>>();
        /// <summary>
        /// Nodes, edges, half-edges, ribs, quad sides, sectors, faces and transitions are kept in
        /// separate flat lists. The class itself stores no links between them.
        /// </summary>
        private readonly List<AdaptiveWallSkeletalNode> nodes = new List<AdaptiveWallSkeletalNode>();
        private readonly List<AdaptiveWallSkeletalEdge> edges = new List<AdaptiveWallSkeletalEdge>();
        private readonly List<AdaptiveWallSkeletalHalfEdge> halfEdges = new List<AdaptiveWallSkeletalHalfEdge>();
        private readonly List<AdaptiveWallSkeletalRib> ribs = new List<AdaptiveWallSkeletalRib>();
        private readonly List<AdaptiveWallSkeletalQuadSide> quadSides = new List<AdaptiveWallSkeletalQuadSide>();
        private readonly List<AdaptiveWallSkeletalNodeSector> nodeSectors = new List<AdaptiveWallSkeletalNodeSector>();
        private readonly List<AdaptiveWallSkeletalQuadFace> quadFaces = new List<AdaptiveWallSkeletalQuadFace>();
        private readonly List<AdaptiveWallTrackCountTransition> transitions = new List<AdaptiveWallTrackCountTransition>();
        /// <summary>
        /// Maps an integer key to a segment count. Reading a key that was never added through the
        /// indexer throws KeyNotFoundException, so lookups of possibly absent keys should use
        /// TryGetValue.
        /// </summary>
        private readonly Dictionary<int, int> boundaryContourSegmentCounts = new Dictionary<int, int>();
        /// <summary>
        /// Maps an integer key to an integer sign value. Missing keys behave as in the dictionary
        /// above.
        /// </summary>
        private readonly Dictionary<int, int> boundaryContourOrientationSigns = new Dictionary<int, int>();
        /// <summary>
        /// Because this is a set, adding an id that is already present leaves it unchanged and does
        /// not create a duplicate.
        /// </summary>
        private readonly HashSet<int> invalidComponentIds = new HashSet<int>();

        /// <summary>
        /// Does no work of its own, since every collection field already has an initializer. A new
        /// instance therefore has empty collections and all counters at zero.
        /// </summary>
        public AdaptiveWallSkeletalGraph()
        {
        }

        /// <summary>
        /// Returns the same list instance on every call, not a copy. Paths added through this
        /// property become part of the graph's state.
        /// </summary>
        public List<List<Segment>> VoronoiDiagramPaths
        {
            get
            {
                return voronoiDiagramPaths;
            }
        }

        /// <summary>
        /// Adding to or removing from this list changes the graph directly. The reference itself
        /// cannot be replaced because the property has no setter.
        /// </summary>
        public List<AdaptiveWallSkeletalNode> Nodes
        {
            get
            {
                return nodes;
            }
        }

        public List<AdaptiveWallSkeletalEdge> Edges
        {
            get
            {
                return edges;
            }
        }

        public List<AdaptiveWallSkeletalHalfEdge> HalfEdges
        {
            get
            {
                return halfEdges;
            }
        }

        public List<AdaptiveWallSkeletalRib> Ribs
        {
            get
            {
                return ribs;
            }
        }

        public List<AdaptiveWallSkeletalQuadSide> QuadSides
        {
            get
            {
                return quadSides;
            }
        }

        public List<AdaptiveWallSkeletalNodeSector> NodeSectors
        {
            get
            {
                return nodeSectors;
            }
        }

        public List<AdaptiveWallSkeletalQuadFace> QuadFaces
        {
            get
            {
                return quadFaces;
            }
        }

        public List<AdaptiveWallTrackCountTransition> Transitions
        {
            get
            {
                return transitions;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so entries written by one caller are visible to every other
        /// reader of this graph.
        /// </summary>
        public Dictionary<int, int> BoundaryContourSegmentCounts
        {
            get
            {
                return boundaryContourSegmentCounts;
            }
        }

        public Dictionary<int, int> BoundaryContourOrientationSigns
        {
            get
            {
                return boundaryContourOrientationSigns;
            }
        }

        /// <summary>
        /// Membership tests on this set are the way to check a component id. Every caller shares
        /// the one set held by the graph.
        /// </summary>
        public HashSet<int> InvalidComponentIds
        {
            get
            {
                return invalidComponentIds;
            }
        }

        /// <summary>
        /// Callers outside the assembly can read this count but cannot assign it. The setter stores
        /// the value exactly as given.
        /// </summary>
        public int BoundarySegmentCount
        {
            get
            {
                return boundarySegmentCount;
            }
            internal set
            {
                boundarySegmentCount = value;
            }
        }

        public int BoundaryIntersectionCheckCount
        {
            get
            {
                return boundaryIntersectionCheckCount;
            }
            internal set
            {
                boundaryIntersectionCheckCount = value;
            }
        }

        public int RecoveredVoronoiReferenceCount
        {
            get
            {
                return recoveredVoronoiReferenceCount;
            }
            internal set
            {
                recoveredVoronoiReferenceCount = value;
            }
        }

        public int CollapsedDegenerateEdgeCount
        {
            get
            {
                return collapsedDegenerateEdgeCount;
            }
            internal set
            {
                collapsedDegenerateEdgeCount = value;
            }
        }

        public int DiscardedDuplicateEdgeCount
        {
            get
            {
                return discardedDuplicateEdgeCount;
            }
            internal set
            {
                discardedDuplicateEdgeCount = value;
            }
        }

        /// <summary>
        /// Like the other counters, this one only reports what the assembly's own code has written
        /// into it. Nothing in this class increments it.
        /// </summary>
        public int UnrecoverableVoronoiEdgeCount
        {
            get
            {
                return unrecoverableVoronoiEdgeCount;
            }
            internal set
            {
                unrecoverableVoronoiEdgeCount = value;
            }
        }

        /// <summary>
        /// Computed on each read and never cached, so the result follows any later changes to the
        /// graph that the called helpers depend on.
        /// </summary>
        public bool HasUnrecoverableTopology
        {
            get
            {
                // A non-zero result from this probe makes the answer depend only on the provided
                // constant. In that case the fault count below is never looked at.
                if (TopologyProbe.ckup(this) != 0)
                {
                    // Evaluates to true only when the constant fetched with argument 0 is
                    // non-zero.
                    return ConstantProvider.GetConstant(0) != 0;
                }
                // Reached only when the probe returned zero. The answer is true when the
                // collection from the fault source holds more items than the constant fetched with
                // argument 3.
                return FaultSource.ckur(this).Count > ConstantProvider.GetConstant(3);
            }
        }

        /// <summary>
        /// The counters from here down share the same pattern of a public getter, an internal
        /// setter and a starting value of zero.
        /// </summary>
        public int TrapezoidationNodeCount
        {
            get
            {
                return trapezoidationNodeCount;
            }
            internal set
            {
                trapezoidationNodeCount = value;
            }
        }

        public int TrapezoidationHalfEdgeCount
        {
            get
            {
                return trapezoidationHalfEdgeCount;
            }
            internal set
            {
                trapezoidationHalfEdgeCount = value;
            }
        }

        public int TrapezoidationRibHalfEdgeCount
        {
            get
            {
                return trapezoidationRibHalfEdgeCount;
            }
            internal set
            {
                trapezoidationRibHalfEdgeCount = value;
            }
        }

        public int TrapezoidationSeparatedPointyNodeCount
        {
            get
            {
                return trapezoidationSeparatedPointyNodeCount;
            }
            internal set
            {
                trapezoidationSeparatedPointyNodeCount = value;
            }
        }

        public int TrapezoidationCollapsedEdgeCount
        {
            get
            {
                return trapezoidationCollapsedEdgeCount;
            }
            internal set
            {
                trapezoidationCollapsedEdgeCount = value;
            }
        }

        public int TrapezoidationTransitionEndNodeCount
        {
            get
            {
                return trapezoidationTransitionEndNodeCount;
            }
            internal set
            {
                trapezoidationTransitionEndNodeCount = value;
            }
        }

        public int TrapezoidationTransitionRibHalfEdgeCount
        {
            get
            {
                return trapezoidationTransitionRibHalfEdgeCount;
            }
            internal set
            {
                trapezoidationTransitionRibHalfEdgeCount = value;
            }
        }

        public int TrapezoidationExtraRibNodeCount
        {
            get
            {
                return trapezoidationExtraRibNodeCount;
            }
            internal set
            {
                trapezoidationExtraRibNodeCount = value;
            }
        }

        /// <summary>
        /// Like every other counter, this one is changed only by assembly-internal code assigning
        /// through the setter. The graph never updates it by itself.
        /// </summary>
        public int SharedRibNodeSectorJunctionCount
        {
            get
            {
                return sharedRibNodeSectorJunctionCount;
            }
            internal set
            {
                sharedRibNodeSectorJunctionCount = value;
            }
        }
    }
}
