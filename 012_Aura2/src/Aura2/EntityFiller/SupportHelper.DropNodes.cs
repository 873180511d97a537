/*
 * Turns a SessionSet into a TreeSupportConfig, derives summary statistics from the detected
 * contact points, and thins the per-layer support nodes before tree building. DropNodesAsync
 * validates and builds the config, fills statistics on the contact result and lays the nodes out
 * as one list per slicer layer. It then runs PrecomputeAvoidance on the thread pool to fill the
 * shared AvoidanceCache.Deleted set, and strips deleted and null nodes from those lists.
 * BuildAvoidanceMap and PruneSupportTree work on the same per-layer lists: the first maps
 * propagated angles to cache keys per layer, the second keeps only nodes reachable from given
 * start nodes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using Aura2.Slicer;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Converts SessionSet parameters into a TreeSupportConfig object for optimized algorithm access.
        /// </summary>
        private static TreeSupportConfig BuildTreeConfig(SessionSet sessionSet)
        {
               // Most fields copy settings one to one; the rest are constants or derived. A zero
               // edge radius means no limit (double.MaxValue). MinSuppRelDist is a third of
               // SuppMinRelDist but at least 1000, so 6000 gives 2000. ScaleX is the horizontal
               // step per layer for the branch angle: 45 degrees at layer 0.2 gives tan(45°)·0.2 =
               // 0.2. PartsAroundCenter5Exp comes to min(5, ceil(2.15))·16 = 48, and
               // InitialLayerDiameterScale to max(1, 4/4.5) = 1.
               var config = new TreeSupportConfig
                {
                    
                    AngleMin = sessionSet.SuppAngleMin,
                    AngleMax = sessionSet.SuppAngleMax,
                    SupportStyle = sessionSet.SuppType,
                    AngleMinEnabled = sessionSet.SuppAutomaticAngle,
                    UseVertMaxDist = sessionSet.SupportVertMaxDist,
                    BottomDistance = sessionSet.SuppBottomDist,
                    TopCapLayerCount = sessionSet.SuppUpperWallCnt,
                    SuppInterfaceLayers = sessionSet.SuppInterfaceLayers > 0,
                    SuppBaseLayers = sessionSet.SuppBaseLayers > 0,
                    SuppUsePillarsNeverRest = sessionSet.SuppUsePillarsNeverRest,
                    SuppAlwaysUsePillar = sessionSet.SuppAlwaysUsePillar,
                    SuppPillarSize = sessionSet.SuppPillarSize,
                    HelperDistance = sessionSet.SuppPillarDist,
                    PillarWallCount = sessionSet.SuppPillarWallCount,
                    BaseWallCount = sessionSet.SuppBaseWallCount,
                    UseTopContactAreaSize = sessionSet.SuppUseTopContactAreaSize,
                    TopPillarInset = sessionSet.SuppPillarInset,
                    SupportDensity = sessionSet.SuppDensity,
                    LayerHeight = sessionSet.Layer,
                    UseHeightfieldSupport = sessionSet.UseHeightmap,
                    HeightfieldSupportRadius = sessionSet.HeightmapRadius,
                    HeightfieldSupportMinCalc = sessionSet.HeightmapMinCalc,
                    HeightfieldSupportMaxCalc = sessionSet.HeightmapMaxCalc,
                    AvoidpartMode = sessionSet.SuppAvoidpartMode,
                    AvoidpartPolyType = sessionSet.SuppAvoidpartPolyType,
                    AvoidpartRuleType = sessionSet.SuppAvoidpartRuleType,
                    UseAvoidpartClipperLayer = sessionSet.SuppAvoidpartClipperLayer,
                    AvoidFileAlpha = sessionSet.SuppAvoidFileAlpha,
                    MaskAlpha = sessionSet.SuppMaskAlpha,
                    MaskErode = sessionSet.SuppMaskErode,
                    MaskDilate = sessionSet.SuppMaskDilate,
                    UseMaskZCutoff = sessionSet.SuppUseMaskZCutoff,
                    MaskZCutoff = sessionSet.SuppMaskZCutoff,
                    TipDiameter = sessionSet.SuppInitialLayerDiameter,
                    MaxBranchAngle = sessionSet.SuppBranchAngle,
                    AllowOverhangBelow = sessionSet.SuppAllowOverhangBelow,
                    EnforceFillTipsInsideModels = sessionSet.SuppEnforceFillTipsInside,
                    MinRelativeArea = sessionSet.SuppMinRelativeArea,
                    MinimumArea = sessionSet.SuppMinimumArea,
                    MaxRandomArea = sessionSet.SuppMaxRandomArea,
                    RandomRotationSpeed = sessionSet.SuppRandomRotationSpeed,
                    BottomRowsToSkip = sessionSet.SuppBottomRowsToSkip,
                    EdgeRadiusLimit = (sessionSet.SuppEdgeRadius == 0 ? double.MaxValue : sessionSet.SuppEdgeRadius),
                    MinSuppRelDist = Math.Max(1000.0, sessionSet.SuppMinRelDist / 3),
                    CalcFactorY = 1.0,
                    CalcFactorX = 0.5,
                    CalcFactorZero = 1e-10,
                    CalcFactorSide = 0.5,
                    CalcFactorUpper = 0.1,
                    CalcFactorLower = 0.1,
                    PartsAroundCenter3Exp = 16,
                    PartsAroundCenter5Exp = Math.Min(5, (int)Math.Ceiling(Math.Pow(100, 1.0 / 6.0))) * 16,
                    VertexCheckPartCountAt = sessionSet.SuppMinRelDist,
                    VertexCheckThreshold = 1.0,
                    VertexCheckDiameterDifference = Math.Min(16, (Math.Pow(2, 1.0 / 3.0) - 1.0) / 2.0),
                    VertexCheckDiffEachLayer = 1.0 / 4.0,
                    VertexCheckVelocityDiffEachLayer = 1.0 / 16.0,
                    VertexCheckDiameterAdd = 2.0,
                    UseInitialLayerDiameter = true,
                    UseInitialLayerDiameterLastPass = true,
                    InitialLayerDiameterScale = Math.Max(1.0, (1.0 / 4.5) * 4),
                    InitialLayerDiameterAngleLimit = sessionSet.SuppInitialLayerDiameter,
                    InitialLayerDiameterBOLimit = Math.Max(sessionSet.Layer, 5),
                    InitialLayerDiameterBOUnlock = sessionSet.Layer * 11,
                    ScaleX = Math.Tan(sessionSet.SuppBranchAngle * Math.PI/ 180) * sessionSet.Layer,
                    ScaleY = Math.Tan(sessionSet.SuppInitialLayerDiameter * Math.PI/ 180 ),
                    AutomaticAngleUseMinimalThickness = true,
                    AutomaticAngleUseFlatPassRadiusLimitChange = true,
                    AutomaticAnglePreserveChangeThreshold = true,
                    AutomaticAngleReserveCorrection = true,
                    AutomaticAnglePreserveRadiusTarget = sessionSet.Layer,
                    AutomaticAnglePreserveChangeThresholdSize = sessionSet.Layer,
                    AutomaticAngleReserveCorrectionLimit = 18,
                    AutomaticAngleReserveCorrectionRadiusStep = 0.1,
                    AutomaticAngleChangeToType = 0,
                    AutomaticAngleChangeToMinRadius = 9,
                    AutomaticAngleChangeToMaxRadius = 9,
                    AutomaticAngleChangeToMaxPointsToSamples = 10,
                    AutomaticAngleChangeToPointsSearch = 16,
                    AutomaticAngleChangeToLimit = 192,
                    AutomaticAngleChangeToScale = 11,
                    AutomaticAngleChangeToReserveFactor = 23,
                    AutomaticAngleChangeToTargetPlus = 3,
                    AutomaticAngleChangeToCancelSmooth = 3,
                    AutomaticAngleChangeToCancelSmoothRadius = 45,
                    AutomaticAngleChangeToCancelSmoothRadiusUse = true,
                    AutomaticAngleSmoothDiameterLimit = 9,
                };
               // The range only has to be ordered when the automatic minimum angle is enabled;
               // otherwise AngleMin may exceed AngleMax.
               if (config.AngleMinEnabled && config.AngleMin > config.AngleMax)
                   throw new ArgumentException(StringTable.GetFormatString(32947));
               return config;
        }
        /// <summary>
        /// Writes PointCount, MinDistance and Rotation into the passed result; Rotation keeps its
        /// old value when there are fewer than two points.
        /// </summary>
        private static void ComputeContactStatistics(ContactPointsResult result)
        {
            var nodes = result.TopOfLayer.Values.SelectMany(l => l).ToList();
            result.PointCount = nodes.Count;
           
            // The guard keeps an empty TopOfLayer from dividing by zero; BottomMost is divided by
            // the number of layer entries, not by the point count.
            if (result.TopOfLayer.Any()) result.MinDistance = (double)result.BottomMost / result.TopOfLayer.Count;
            if (nodes.Count > 1)
            {
                // Sums for a least-squares line fit through all points, each seeded with 1e-7
                // rather than zero.
                double sumX = 1e-7, sumY = 1e-7, sumXY = 1e-7, sumXX = 1e-7;
                foreach (var node in nodes)
                {
                    // Absolute coordinates fold every point into the first quadrant, so mirrored
                    // point sets give the same fit.
                    var x = Math.Abs(node.Point2D.X);
                    var y = Math.Abs(node.Point2D.Y);
                    sumX += x;
                    sumY += y;
                    sumXY += x * y;
                    sumXX += x * x;
                }
                int n = nodes.Count;
                // atan2 of the regression slope's numerator and denominator gives the fitted
                // line's angle. For (1,1) and (2,2): n=2, sums about 3, 3, 5, 5, so atan2(10−9,
                // 10−9) = π/4.
                result.Rotation = Math.Atan2(n * sumXY - sumX * sumY, n * sumXX - sumX * sumX);
               
            }
        }

        /// <summary>
        /// Walks from the top layer down to layer 1 and returns, for each layer holding angles, the
        /// set of cache enqueuing keys; layer 0 is never visited.
        /// </summary>
        private static Dictionary<int, HashSet<double>> BuildAvoidanceMap(
    List<List<SupportNode>> nodesByLayer,
    List<SupportLayerData> layers,
    TreeSupportConfig config,
    AvoidanceCache cache,
    CancellationToken cancellationToken)
        {
            var uncutCache = new Dictionary<int, HashSet<double>>();
            // Per layer, its own nodes' OptimalAngle values plus every angle pushed down from the
            // layers above.
            var layerData = new Dictionary<int, HashSet<double>>();

            // Top-down order lets propagation accumulate: layer i+1 has already added its shifted
            // angles to layer i before layer i is read.
            for (int layerIdx = nodesByLayer.Count - 1; layerIdx > 0; layerIdx--)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var currentEnqueue = new HashSet<double>();

                if (!layerData.TryGetValue(layerIdx, out HashSet<double>? value))
                {
                    value = [];
                    layerData[layerIdx] = value;
                }

                foreach (var n in nodesByLayer[layerIdx])
                {
                    if (n != null)
                        value.Add(n.OptimalAngle);
                }

                if (value.Count > 0)
                {
                    // Angles are shifted by this layer's Thickness and carried one layer down,
                    // never into layer 0. An angle a at layer 5 reaches layer 4 as a + t5 and
                    // layer 3 as a + t5 + t4.
                    if (layerIdx - 1 > 0)
                    {
                        if (!layerData.ContainsKey(layerIdx - 1))
                            layerData[layerIdx - 1] = [];

                        var thickness = layers[layerIdx].Thickness;
                        foreach (var ang in value)
                        {
                            layerData[layerIdx - 1].Add(ang + thickness);
                        }
                    }

                    foreach (var ang in value)
                    {
                        var optH = OptimalBranchHeight(ang, config, layers);
                        currentEnqueue.Add(cache.GetExtendedEnqueuing(optH));
                    }

                    // Only layers with at least one angle get an entry, so callers must allow for
                    // missing keys.
                    uncutCache[layerIdx] = currentEnqueue;
                }

            }
            return uncutCache;
        }
        /// <summary>
        /// The first pass collects each layer's enqueuing keys; the second marks as deleted each
        /// node whose adjusted delete angle matches a key of its own layer. Output goes only to
        /// cache.Deleted.
        /// </summary>
        private static void PrecomputeAvoidance(AvoidanceCache cache, List<List<SupportNode>> nodesByLayer, List<SupportLayerData> layers, TreeSupportConfig config, CancellationToken cancellationToken = default)
        {
            var layerData = new Dictionary<int, HashSet<double>>();

            cancellationToken.ThrowIfCancellationRequested();
            for (int layerIdx = nodesByLayer.Count - 1; layerIdx >= 0; layerIdx--)
            {
                
                cancellationToken.ThrowIfCancellationRequested();
                if (nodesByLayer[layerIdx] == null || nodesByLayer[layerIdx].Count == 0) continue;

                var tempSet = new HashSet<double>();
                foreach (var n in nodesByLayer[layerIdx])
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Nodes flagged SkipOptimalAngle add no key and are skipped again in the
                    // second pass, so this method never deletes them.
                    if (n != null && !n.SkipOptimalAngle)
                    {
                        var angle = cache.GetExtendedEnqueuing(n.OptimalAngle);
                        tempSet.Add(angle);
                    }

                }
                if (tempSet.Count > 0)
                    layerData[layerIdx] = tempSet;
            }

            var deletedLock = new object();
            Parallel.ForEach(layerData, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount, CancellationToken = cancellationToken }, kvp =>
            {
                var layerIdx = kvp.Key;
                if (!layerData.TryGetValue(layerIdx, out var angles)) return;


                // The lock covers the whole per-layer body, so layers are handled one at a time
                // and additions to cache.Deleted never overlap.
                lock (deletedLock)
                {
                    foreach (var node in nodesByLayer[layerIdx])
                    {
                        if (node == null || node.SkipOptimalAngle) continue;

                        var deleteAngle = cache.GetAdjustedDeleteAngle(node.OptimalAngle);
                        // The match may come from any node's key in the same layer, not only the
                        // node's own.
                        if (angles.Contains(deleteAngle))
                        {
                            cache.Deleted!.Add(node);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns (chains walked, nodes reached) when pruning unreached nodes, and (0, 0) for
        /// empty input or the marked-node mode.
        /// </summary>
        private static IndexPair PruneSupportTree(List<List<SupportNode>> nodesByLayer, IEnumerable<SupportNode> startNodes, bool pruneUnreached)
        {
            if (nodesByLayer == null || nodesByLayer.Count == 0)
                return new IndexPair(0, 0);

            if (!pruneUnreached)
            {
                // In this mode only nodes flagged NonContactArea are removed.
                RemoveMarkedNodes(nodesByLayer);
                return new IndexPair(0, 0);
            }

            var seeds = (startNodes ?? Enumerable.Empty<SupportNode>())
                .Where(n => n != null)
                .ToList();

            // Items are added at the front and taken from the back, so the list acts as a FIFO
            // queue.
            var pending = new LinkedList<SupportNode>();
            foreach (var seed in seeds)
                pending.AddFirst(seed);

            var reached = new HashSet<SupportNode>(axze);
            int chainCount = 0;

            while (pending.Count > 0)
            {
                var node = pending.Last!.Value;
                pending.RemoveLast();
                // Leaves never start a chain; they are kept only when met along another node's
                // Child chain.
                if (node == null || node.IsLeaf) continue;

                // The per-chain set stops a cycle of Child links from looping forever, but a node
                // reached in an earlier chain can be walked again.
                var chainVisited = new HashSet<SupportNode>(axze);
                chainCount++;

                while (node != null && chainVisited.Add(node))
                {
                    // Child and Children are read before ResetLinks, so the walk follows the links
                    // the node had on entry.
                    var next = node.Child;
                    var branches = node.Children.Where(n => n != null).ToList();
                    node.ResetLinks();
                    if (reached.Add(node))
                        node.IsReached = true;

                    foreach (var branch in branches)
                    {
                        // Non-leaf branches are queued to start their own chains; leaf branches
                        // are not.
                        if (!branch.IsLeaf)
                            pending.AddFirst(branch);
                    }
                    node = next;
                }
            }

            foreach (var layer in nodesByLayer)
            {
                if (layer == null) continue;
                // Every node not reached from the seeds is removed from its layer.
                layer.RemoveAll(n => !reached.Contains(n));
            }

            return new IndexPair(chainCount, reached.Count);
        }

        private static void RemoveMarkedNodes(IEnumerable<List<SupportNode>> nodesByLayer)
        {

            foreach (var cell in nodesByLayer)
                if (cell != null)
                    cell.RemoveAll(n => (bool)(n?.NonContactArea!));
        }
        /// <summary>
        /// Returns the per-layer node lists after avoidance filtering, together with the token and
        /// layer progress callback.
        /// </summary>
        public static async Task<DropNodesResult> DropNodesAsync(
            List<SupportLayerData> layers,
            ContactPointsResult contactPointsResult,
            SessionSet sessionSet,
            CancellationToken ct,
            Action<float>? progress = null,
            Action<int, int>? layerProgressCallback = null)
        {
            // Built first so that invalid angle settings throw before any node work starts.
            var config = BuildTreeConfig(sessionSet);
            ComputeContactStatistics(contactPointsResult);

            var nodesByLayer = new List<List<SupportNode>>();
            // One list per slicer layer; layers without contact points get an empty list, and
            // TopOfLayer keys at or beyond layers.Count are left out.
            for (int layerIdx = 0; layerIdx < layers.Count; layerIdx++)
            {
                // The TopOfLayer list itself is used, not a copy, so the removal below also
                // changes contactPointsResult.TopOfLayer.
                nodesByLayer.Add(contactPointsResult.TopOfLayer.TryGetValue(layerIdx, out var layerNodes) ? layerNodes : []);
            }

            var cache = new AvoidanceCache();
            await Task.Run(() => PrecomputeAvoidance(cache, nodesByLayer, layers, config, ct), ct);

            // Removes null nodes and every node PrecomputeAvoidance marked as deleted, in place.
            nodesByLayer.ForEach(ns => ns?.RemoveAll(n => n == null || cache.Deleted!.Contains(n)));

            return new DropNodesResult { Nodes = nodesByLayer, Ct = ct, LayerProgressCallback = layerProgressCallback };
        }
    }
}
