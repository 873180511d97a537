/*
 * Builds support graphs for tree supports and grows the next layer of nodes from them.
 * AttachNodeToLayer puts each node in the graph of the avoidance region that contains it or is
 * nearest to it. BuildSpanningTrees gives each graph a tree whose positions are sorted by X then
 * Y. GenerateSupportLayers uses those trees, with mask rules cached per collision radius, to link
 * active nodes and collect new ones into the target layer in parallel. Other helpers test points
 * against polygons, refine the first node layer in parallel, and work out a branch diameter from
 * the config.
 */
namespace Aura2.EntityFiller
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Aura2.Geometry;
    using Aura2.EntityFiller.TreeGeometry;

    public static partial class SupportHelper
    {
        /// <summary>
        /// Graph i+1 belongs to avoidance region i, so graphs needs at least rawAvoidance.Count + 1
        /// entries. For example, if a node lies near region 0 and inside region 1, index becomes 0
        /// and then 1, and the node goes to graphs[2].
        /// </summary>
        static void AttachNodeToLayer(List<Dictionary<Point2D, SupportNode>> graphs, List<List<List<ScaledPoint>>> rawAvoidance, SupportNode node)
        {
            int index = 0;
            double minDist = ConstantProvider.NumericConstants(52);
            // With no avoidance regions, every node goes into graph 0, which is used only in this
            // case.
            if (rawAvoidance == null || rawAvoidance.Count == 0) { AddNodeUnique(graphs[0], node); return; }

            for (int i = 0; i < rawAvoidance.Count; i++)
            {
                // Containment wins and stops the scan, even when an earlier region was closer.
                if (IsPointInsidePaths(node.Position, rawAvoidance[i])) { index = i; break; }
                var pt = ClosestPointOnExcluded(node.Position, rawAvoidance[i]);
                // This is a squared distance with no square root. The running minimum starts at
                // the constant, so that constant limits the squared distance.
                double dx = node.Position.X - pt.X, dy = node.Position.Y - pt.Y; double d = dx * dx + dy * dy;
                if (d < minDist) { minDist = d; index = i; }
            }
            // If nothing matched, index stays 0, so the node goes to graphs[1], the same graph as
            // region 0.
            AddNodeUnique(graphs[index + 1], node);
        }

        /// <summary>
        /// Uses the NonZero fill rule. A null input or one that converts to no paths gives false.
        /// </summary>
        static bool IsPointInsidePaths(Point2D pos, IEnumerable<IEnumerable<ScaledPoint>> raw)
        {
            if (raw == null) return false;
            var poly = TreeUtils.ToPathsD(raw);
            if (poly.Count > 0) return TreeClipper.PointInPolygon(poly, new PointD(CoordinateConverter.ToDouble(pos.X), CoordinateConverter.ToDouble(pos.Y)), TreeFillRule.NonZero);
            return false;
        }

        /// <summary>
        /// Same test as IsPointInsidePaths, but over a nested set of path groups converted as one
        /// polygon set.
        /// </summary>
        static bool IsPointInsideNestedPaths(Point2D pos, IEnumerable<IEnumerable<IEnumerable<ScaledPoint>>> raws)
        {
            if (raws == null) return false;
            var poly = TreeUtils.ToPathsD(raws);
            if (poly.Count > 0) return TreeClipper.PointInPolygon(poly, new PointD(CoordinateConverter.ToDouble(pos.X), CoordinateConverter.ToDouble(pos.Y)), TreeFillRule.NonZero);
            return false;
        }

        static List<List<List<ScaledPoint>>> ToScaledPaths(PathsD pd)
        {
            if (pd == null || pd.Count == 0) return new List<List<List<ScaledPoint>>>();
            // The NonZero union merges overlapping paths. The union is then cloned in reversed
            // form and converted to scaled paths.
            return TreeUtils.ToClipper2Paths(TreeUtils.ReversedClone(TreeClipper.Union(pd, TreeFillRule.NonZero)));
        }

        static void AddNodeUnique(Dictionary<Point2D, SupportNode> graph, SupportNode node)
        {
            // Only a type-0 node is moved on a clash, by one unit on each axis, and only once. If
            // that spot is also taken, the existing entry there is replaced, just as a clash with
            // any other node type replaces the old entry.
            if (node.NodeType == 0) { if (graph.ContainsKey(node.Position)) node.Position = new Point2D(node.Position.X + 1, node.Position.Y + 1); }
            graph[node.Position] = node;
        }

        static List<MinimumSpanningTree> BuildSpanningTrees(List<Dictionary<Point2D, SupportNode>> graphs)
        {
            var msts = new List<MinimumSpanningTree>();
            foreach (var g in graphs)
            {
                // Empty graphs still get an empty tree, so msts[i] always matches graphs[i].
                if (g.Count == 0) msts.Add(new MinimumSpanningTree(new List<Point2D>()));
                else { var ordered = g.Keys.OrderBy(p => p.X).ThenBy(p => p.Y).ToList(); msts.Add(new MinimumSpanningTree(ordered)); }
            }
            return msts;
        }

        static void GenerateSupportLayers(int iteration, int totalIter, List<Dictionary<Point2D, SupportNode>> graphs, List<MinimumSpanningTree> msts, List<List<SupportNode>> nodeLayers, List<SupportLayerData> avoidanceLayers, TreeSupportConfig settings, AvoidanceCache cache, List<List<ScaledPoint>> parentAreas, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            // Bridging rules are taken at radius 0.0, whatever the node radii are.
            var rawAvoidance = RawTreeData(avoidanceLayers[iteration]); var allBridge = GetAllMaskRules(cache.GetMaskRules(totalIter, 0.0)); var bridgingRules = FlattenMaskRules(allBridge);
            // Shared by every graph in this call. It is concurrent because the node handling fans
            // out across threads.
            var visited = new ConcurrentDictionary<(Point2D, Point2D), bool>();
            var radiusCache = new Dictionary<double, List<List<List<ScaledPoint>>>>(); var psCache = new HashSet<double>();
            foreach (var g in graphs)
            {
                ct.ThrowIfCancellationRequested();
                foreach (var n in g.Values)
                {
                    ct.ThrowIfCancellationRequested();
                    // Gathers the distinct collision radii of active nodes, so the mask rules for
                    // each radius are fetched only once below.
                    if (n != null && n.IsActive) { var pr = n.GetCollisionRadius(avoidanceLayers, totalIter, settings); psCache.Add(pr); }
                }
            }
            foreach (var r in psCache)
            {
                ct.ThrowIfCancellationRequested();
                if (!radiusCache.ContainsKey(r)) { var avoid = GetAllMaskRules(cache.GetMaskRules(totalIter, r)); radiusCache[r] = avoid; }
            }
            for (int i = 0; i < msts.Count; i++)
            {
                ct.ThrowIfCancellationRequested();
                var mst = msts[i];
                if (mst.Nodes.Count == 0) continue;
                // A shallow copy: the dictionary is new, but the node objects are the same ones
                // held in graphs[i].
                var newGraph = new Dictionary<Point2D, SupportNode>(graphs[i]);
                if (newGraph.Count == 0) continue;
                // Only active nodes are linked, and linking runs before collection, which gets the
                // whole copied graph.
                LinkActiveNodes(newGraph.Where(kv => kv.Value.IsActive).ToDictionary(kv => kv.Key, kv => kv.Value), mst, visited, rawAvoidance, nodeLayers, iteration, totalIter, avoidanceLayers, settings, i, cache, bridgingRules, ct);
                CollectTreeNodes(newGraph, mst, nodeLayers, iteration, totalIter, avoidanceLayers, settings, i, rawAvoidance, visited, cache, parentAreas, allBridge, bridgingRules, radiusCache, ct);
            }
            // Parents are set once, after every graph has added its nodes to the target layer.
            SetParent(nodeLayers[totalIter]);
        }

        static int CollectTreeNodes(Dictionary<Point2D, SupportNode> newGraph, MinimumSpanningTree mst, List<List<SupportNode>> nodeLayers, int iteration, int totalIter, List<SupportLayerData> avoidanceLayers, TreeSupportConfig settings, int graphIdx, List<List<ScaledPoint>> rawAvoidance, ConcurrentDictionary<(Point2D, Point2D), bool> visited, AvoidanceCache cache, List<List<ScaledPoint>> parentAreas, List<List<List<ScaledPoint>>> allBridge, List<List<ScaledPoint>> bridgingRules, Dictionary<double, List<List<List<ScaledPoint>>>> radiusCache, CancellationToken ct)
        {
            // AddedCount starts at 0 and is read back after the parallel pass, as the return
            // value.
            TreeBuildContext ctx = new TreeBuildContext { ParentAreas = parentAreas, RadiusCache = radiusCache, AllBridge = allBridge, NodeCount = graphIdx, End = iteration, Settings = settings, Cache = cache, LockObject = new object(), RawAvoidance = rawAvoidance, Graph = newGraph, Boundary = bridgingRules, AvoidanceLayers = avoidanceLayers, Tree = mst, Layer = totalIter, CancelToken = ct, AddedCount = 0, Visited = visited };
            ProcessNodesInParallel(ctx.Graph.Values.OrderBy(n => n.Position.X).ThenBy(n => n.Position.Y).ToList(), nodeLayers[ctx.Layer], ctx.Handle, ctx.CancelToken);
            return ctx.AddedCount;
        }

        internal static void ProcessNodesInParallel(IReadOnlyList<SupportNode> nodeLayers, List<SupportNode> accepted, Action<SupportNode, List<SupportNode>> onAccept, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            LayerBuildState state = new LayerBuildState();
            state.Callback = onAccept;
            state.LayerNodes = nodeLayers;
            // Results has one slot per input node. The slots are appended in index order, so the
            // accepted list follows the input order, not the order in which threads finish.
            state.Results = new List<SupportNode>[state.LayerNodes.Count];
            Parallel.For(0, state.LayerNodes.Count, new ParallelOptions { CancellationToken = ct, MaxDegreeOfParallelism = Environment.ProcessorCount }, state.ProcessNode);
            var shifted = state.Results;
            for (int i = 0; i < shifted.Length; i++) { var sub = shifted[i]; accepted.AddRange(sub); }
        }

        internal static void SortNodesByPosition(List<SupportNode> nodeList)
        {
            // Sorting into an array first lets the same list instance be cleared and refilled, so
            // other holders of the list see the new order.
            var sorted = nodeList.OrderBy(n => n.Position.X).ThenBy(n => n.Position.Y).ToArray();
            nodeList.Clear(); nodeList.AddRange(sorted);
        }

        /// <summary>
        /// The settings argument is ignored, and the value comes only from the constant.
        /// </summary>
        static double GetDefaultWeight(TreeSupportConfig settings)
        {
            return ConstantProvider.NumericConstants(3);
        }

        static void RefineSupportNodes(List<List<SupportNode>> nodeLayers, TreeSupportConfig settings, CancellationToken ct)
        {
            ProgressContext ctx = new ProgressContext();
            ctx.ProgressCancelToken = ct;
            ctx.ProgressCancelToken.ThrowIfCancellationRequested();
            // Empty or missing input, or null settings, means no refinement.
            if (nodeLayers == null || nodeLayers.Count == 0 || nodeLayers[0] == null || nodeLayers[0].Count == 0 || settings == null) return;
            double comEncFac = settings.XyDistance;
            double minimumDistance = settings.MinRadius;
            // Shell term: (XyDistance + MinRadius) and MinRadius are each raised to the same
            // constant power, and the second is taken from the first.
            double shellVolume = Math.Pow(comEncFac + minimumDistance, ConstantProvider.NumericConstants(3)) - Math.Pow(minimumDistance, ConstantProvider.NumericConstants(3));
            // This runs after the computation, but before the division, so a zero or negative
            // shell and a non-finite or non-positive XyDistance never reach the factor.
            if (!double.IsFinite(comEncFac) || comEncFac <= 0 || shellVolume <= 0) return;
            // The factor is twice XyDistance over the shell term, and it is shared by every
            // RefineNode call. Only nodeLayers[0] is refined.
            ctx.Factor = (comEncFac + comEncFac) / shellVolume;
            Parallel.ForEach(nodeLayers[0], new ParallelOptions { CancellationToken = ctx.ProgressCancelToken, MaxDegreeOfParallelism = Environment.ProcessorCount }, ctx.RefineNode);
        }

        static double ComputeBranchDiameter(TreeSupportConfig settings)
        {
            // The config angle is scaled by the ratio of two constants before Math.Tan is applied.
            double angle = settings.MaximumAngle * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
            // Angles at or above the limit return a fixed constant instead of a tangent.
            if (angle >= ConstantProvider.NumericConstants(109)) return ConstantProvider.NumericConstants(207);
            // Slack is clamped to at least 1. For example, with a tangent of 2, a deviation of 3
            // and a slack of 0.5, the result is 2 × 3 × 1 = 6.
            return Math.Tan(angle) * settings.SupportOverhangDeviation * Math.Max(1, settings.SupportSlack);
        }
    }
}
