/*
 * Builds the nodes of the next support layer, each one layer further from its tree's top node than
 * its parent. Three builders create a child on the next layer index: one shifted by a direction,
 * one kept in place with a smaller radius, and polygon children cut from a node's overhang. Each
 * builder links the child to its parent, then appends it to a shared list and bumps a counter
 * under a lock supplied by the caller. ProcessSupportNodes walks one layer in X-then-Y order and
 * dispatches each node by its minimum spanning tree neighbours. TryConnectNeighbor merges two
 * close, isolated leaves into a single node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using System.Collections.Concurrent;
using Polygons = System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>;
using Paths = System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Creates a circle child at the parent's position plus direction, with the caller's
        /// radius. The child is appended to nextLayerNodes and taskCounter is incremented, both
        /// under treeNodeLock, so concurrent callers must share the same lock object.
        /// </summary>
        private static void AddOffsetSupportNode(
            SupportNode node,
            Point2D direction,
            double radius,
            List<SupportNode> nextLayerNodes,
            int nextLayerIdx,
            List<SupportLayerData> layerData,
            object treeNodeLock,
            ref int taskCounter)
        {
            // The direction is added component-wise, so a parent at (100, 50) with direction (3,
            // -2) yields a child at (103, 48); the direction is also stored as the child's
            // Movement.
            var nodePoint = node.Position;
            var newX = nodePoint.X + direction.X;
            var newY = nodePoint.Y + direction.Y;
            var newPosition = new Point2D(newX, newY);

            // Both distances grow by one step: the node count by 1, and the millimetre distance by
            // the parent's own layer height.
            var newDistToTopPoint = node.DistanceToTopTreeNode + 1;
            double distanceToTopMm = node.DistanceToTopMm + node.Height;
            Polygons layerCollision = GetLayerCollision(layerData, nextLayerIdx);
            // The child counts as reaching the build plate only when its new position lies outside
            // the next layer's collision polygons.
            bool toBuildplate = !IsInside(newPosition, layerCollision);
            int roofLayersBelow = node.RoofLayersBelow;

            var childNode = new SupportNode()
            {
                Position = newPosition,
                TreeId = node.TreeId,
                LayerIndex = nextLayerIdx,
                ObjectLayerIndex = layerData[nextLayerIdx].ObjectLayerIndex,
                PrintZ = GetPrintZ(layerData, nextLayerIdx),
                Height = GetLayerHeight(layerData, nextLayerIdx),
                SupportRadius = radius,
                DistanceToTopTreeNode = newDistToTopPoint,
                DistanceToTopMm = distanceToTopMm,
                RoofLayersBelow = roofLayersBelow,
                ToBuildplate = toBuildplate,
                Parent = node,
                IsDeleted = false,
                Type = TreeNodeType.Circle,
                Movement = direction,
            };

            // Unlike the other builders, this one passes null as the limit argument instead of
            // config.MaxMoveDistance.
            LinkToParent(childNode, node, null);

            // The list append and the counter increment happen in one locked block, so the counter
            // stays equal to the number of children added by these builders.
            lock (treeNodeLock)
            {
                nextLayerNodes.Add(childNode);
                taskCounter += 1;
            }
        }

        /// <summary>
        /// Creates a fixed circle child directly below the parent, with the radius reduced by
        /// config.XYDistance. If that leaves no positive radius, nothing is added. For example, a
        /// radius of 0.3 with an XY distance of 0.4 drops the branch.
        /// </summary>
        private static void AddTreeSupportNode(
            SupportNode node,
            List<SupportNode> nextLayerNodes,
            int nextLayerIdx,
            List<SupportLayerData> layerData,
            TreeSupportConfig config,
            object treeNodeLock,
            ref int taskCounter)
        {
            double distanceToTopMm = node.DistanceToTopMm + node.Height;
            double radiusStep = config.XYDistance;
            double supportRadius = node.SupportRadius - radiusStep;

            // The comparison is "<= 0", so a radius that shrinks to exactly zero also stops the
            // branch.
            if (supportRadius <= 0)
            {
                return;
            }

            int roofLayersBelow = node.RoofLayersBelow;

            var childNode = new SupportNode()
            {
                Position = node.Position,
                TreeId = node.TreeId,
                LayerIndex = nextLayerIdx,
                ObjectLayerIndex = layerData[nextLayerIdx].ObjectLayerIndex,
                PrintZ = GetPrintZ(layerData, nextLayerIdx),
                Height = GetLayerHeight(layerData, nextLayerIdx),
                SupportRadius = supportRadius,
                DistanceToTopTreeNode = node.DistanceToTopTreeNode + 1,
                DistanceToTopMm = distanceToTopMm,
                RoofLayersBelow = roofLayersBelow,
                ToBuildplate = node.ToBuildplate,
                Parent = node,
                IsDeleted = false,
                IsFixed = true,
                Type = TreeNodeType.Circle,
            };

            LinkToParent(childNode, node, config.MaxMoveDistance);

            lock (treeNodeLock)
            {
                nextLayerNodes.Add(childNode);
                taskCounter += 1;
            }
        }

        /// <summary>
        /// Splits a polygon node's overhang into separate areas on the next layer and creates one
        /// polygon child per area, placed at that area's centroid. A node without overhang is
        /// marked deleted. A node whose clipped overhang comes out empty is left unchanged and gets
        /// no children.
        /// </summary>
        private static void CreateAvoidanceNodes(
            SupportNode node,
            List<SupportNode> nextLayerNodes,
            int layerIdx,
            int nextLayerIdx,
            List<SupportLayerData> layerData,
            TreeSupportConfig config,
            object treeNodeLock,
            ref int taskCounter,
            AvoidanceCache cache,
            Polygons supportLayerStorage)
        {
            if (node.Overhang == null || node.Overhang.Count == 0)
            {
                node.IsDeleted = true;
                return;
            }

            // Each path is copied with ToList, so the offsets and clips below never change the
            // parent's own Overhang lists.
            var removedDown = new Paths(node.Overhang.Select(path => path.ToList()));
            var removedDownAll = new Polygons
            {
                removedDown,
            };

            // Overhangs that span fewer than 3 layers are grown outward by a third of the XY
            // distance when thickening is enabled.
            if (config.ThickenThinOverhangs && node.OverhangLayerCount < 3)
            {
                removedDownAll = OffsetPolygons(removedDownAll, ToScaled(config.XYDistance / 3));
            }

            // The grown overhang is clipped against supportLayerStorage. Only the non-empty
            // polygons that remain become children.
            removedDownAll = ClipPolygons(removedDownAll, supportLayerStorage, 0, false);

            var collisionAreas = removedDownAll
                .Where(p => p.Count > 0)
                .ToList();

            if (collisionAreas.Count == 0)
            {
                return;
            }

            // A positive TotalArea from the parent is passed down unchanged. Otherwise it is
            // computed once from the parent's overhang paths, so all children of one split share
            // the same value.
            var totalArea = node.TotalArea > 0
                ? node.TotalArea
                : node.Overhang.Sum(path => GetPathArea(path));

            // The whole loop runs under the lock, so all children of one node enter nextLayerNodes
            // together, and taskCounter rises by the number of areas.
            lock (treeNodeLock)
            {
                foreach (var collisionArea in collisionAreas)
                {
                    var newNode = new SupportNode()
                    {
                        Position = GetCentroid(collisionArea),
                        TreeId = node.TreeId,
                        LayerIndex = nextLayerIdx,
                        ObjectLayerIndex = layerData[nextLayerIdx].ObjectLayerIndex,
                        PrintZ = GetPrintZ(layerData, nextLayerIdx),
                        Height = GetLayerHeight(layerData, nextLayerIdx),
                        Overhang = new Paths(collisionArea),
                        TotalArea = totalArea,
                        DistanceToTopTreeNode = node.DistanceToTopTreeNode + 1,
                        DistanceToTopMm = node.DistanceToTopMm + node.Height,
                        RoofLayersBelow = node.RoofLayersBelow,
                        ToBuildplate = false,
                        Parent = node,
                        IsDeleted = false,
                        Type = TreeNodeType.Polygon,
                    };

                    LinkToParent(newNode, node, config.MaxMoveDistance);

                    newNode.Overhang = new Paths(collisionArea);

                    nextLayerNodes.Add(newNode);
                    taskCounter += 1;
                }
            }
        }

        /// <summary>
        /// Visits every valid, unprocessed node of the current layer and hands it to a handler.
        /// Polygon nodes go to ProcessPolygonNode. Circle nodes with one spanning tree neighbour go
        /// to TryConnectNeighbor, and those with several go to ProcessBranchingNode. Circle nodes
        /// with no neighbour are skipped here. The handlers add their counts to result through ref.
        /// </summary>
        private static GridCell ProcessSupportNodes(
        Dictionary<Point2D, SupportNode> nodeAtPoint,
        MinimumSpanningTree minimumSpanningTree,
        ConcurrentDictionary<(Point2D from, Point2D to), bool> collisionCache,
        Paths known_settled,
        List<List<SupportNode>> layerTreePolygons,
        int layerIdx,
        int nextLayerIdx,
        List<SupportLayerData> supportLayerStorage,
        TreeSupportConfig config,
        int mergeLayers,
        AvoidanceCache cache,
        Paths inverseTreeOrder,
        CancellationToken ct)
        {
            GridCell result = default;
            object treeNodeLock = new();

            // Sorting by X and then Y gives a fixed visiting order. ToList takes the order before
            // any handler runs, so changes that handlers make to the nodes do not disturb the
            // enumeration.
            foreach (var kvp in nodeAtPoint.Values.OrderBy(e => e.Position.X).ThenBy(e => e.Position.Y).ToList())
            {
                // Cancellation is checked once per node, so a long layer can stop between nodes.
                ct.ThrowIfCancellationRequested();
                SupportNode supportNode = kvp;

                if (!supportNode.IsValid || supportNode.IsProcessed)
                {
                    continue;
                }

                List<Point2D> destPos = minimumSpanningTree.AdjacentNodes(supportNode.Position);

                if (supportNode.Type == TreeNodeType.Polygon)
                {
                    ProcessPolygonNode(supportNode, destPos, nodeAtPoint, layerTreePolygons, nextLayerIdx, supportLayerStorage, config, treeNodeLock, ref result, inverseTreeOrder);
                    continue;
                }

                if (destPos.Count == 1)
                {
                    TryConnectNeighbor(supportNode, destPos[0], nodeAtPoint, minimumSpanningTree, layerTreePolygons, layerIdx, nextLayerIdx, supportLayerStorage, config, mergeLayers, treeNodeLock, ref result, cache, inverseTreeOrder);
                }
                else if (destPos.Count > 1)
                {
                    ProcessBranchingNode(supportNode, destPos, nodeAtPoint, layerIdx, nextLayerIdx, supportLayerStorage, config, treeNodeLock, ref result, inverseTreeOrder);
                }
            }

            return result;
        }

        /// <summary>
        /// Merges a node with its single spanning tree neighbour when the two form an isolated
        /// pair, the neighbour is a circle, and they lie closer than the collision radius. The
        /// merged node goes straight into layerTreePolygons for the next layer, and both originals
        /// are marked deleted.
        /// </summary>
        private static void TryConnectNeighbor(
            SupportNode node,
            Point2D neighborPoint,
            Dictionary<Point2D, SupportNode> nodeAtPoint,
            MinimumSpanningTree minimumSpanningTree,
            List<List<SupportNode>> layerTreePolygons,
            int layerIdx,
            int nextLayerIdx,
            List<SupportLayerData> layerData,
            TreeSupportConfig config,
            int mergeLayers,
            object treeNodeLock,
            ref GridCell result,
            AvoidanceCache cache,
            Paths collisionAreas)
        {
            if (!nodeAtPoint.TryGetValue(neighborPoint, out SupportNode neighbor))
            {
                return;
            }

            // Only the lexicographically smaller point of a pair continues, so each pair is
            // attempted once. For example, (0,0) with neighbour (10,4) proceeds, but (10,4) with
            // neighbour (0,0) returns here.
            if (ComparePoints(node.Position, neighborPoint) >= 0)
            {
                return;
            }

            // Validity and adjacency are checked again inside the lock, because another call may
            // have merged either node since the caller's check.
            lock (treeNodeLock)
            {
                if (!node.IsValid || !neighbor.IsValid)
                {
                    return;
                }

                List<Point2D> adjacent = minimumSpanningTree.AdjacentNodes(node.Position);
                if (adjacent.Count != 1 || !adjacent[0].Equals(neighborPoint))
                {
                    return;
                }

                if (minimumSpanningTree.AdjacentNodes(neighborPoint).Count != 1)
                {
                    return;
                }

                if (neighbor.Type == TreeNodeType.Polygon)
                {
                    return;
                }

                long distance = PointDistance(node.Position, neighborPoint);
                double layerHeight = GetLayerHeight(layerData, nextLayerIdx);
                double collisionRadius = GetCollisionRadius(node, config, layerHeight, 2);
                double xyDistance = config.XYDistance;
                double collisionRadiusSquared = collisionRadius * collisionRadius;

                // Squared values are compared to avoid a square root. For example, a distance of
                // 10 against a collision radius of 20 gives 100 < 400, so the merge goes ahead.
                if (distance * distance >= collisionRadiusSquared)
                {
                    return;
                }

                var midpoint = new Point2D((node.Position.X + neighborPoint.X) / 2, (node.Position.Y + neighborPoint.Y) / 2);

                SupportNode mergeTarget;
                // When both nodes have parents, the one with the larger radius becomes the target,
                // and a tie picks node. Otherwise the node that has a parent wins, falling back to
                // neighbor.
                if (node.Parent != null && neighbor.Parent != null)
                {
                    mergeTarget = node.SupportRadius >= neighbor.SupportRadius ? node : neighbor;
                }
                else
                {
                    mergeTarget = node.Parent != null ? node : neighbor;
                }

                (double mergedRadius, double mergedCollisionRadius) = GetMergedRadii(node, neighbor, layerData, nextLayerIdx, config);
                long moveStep = ToScaled(config.MoveStep);
                // The search may move the point up to the XY distance plus one step, using steps
                // one unit larger than MoveStep.
                long maxMove = ToScaled(xyDistance) + moveStep + 1;
                Point2D newPosition = midpoint;

                // Pushing the midpoint out of the avoidance area happens only when mergeLayers is
                // zero. The moved point is kept only if MoveOutside reports success; otherwise the
                // midpoint stays.
                if (mergeLayers == 0)
                {
                    TreeGeometry.PathsD avoidance = cache.GetAvoidance(nextLayerIdx, mergedCollisionRadius);
                    if (avoidance.Count > 0)
                    {
                        Polygons avoidancePolygons = ToPolygons(avoidance);
                        Point2D movedPosition = newPosition;
                        if (MoveOutside(avoidancePolygons, ref movedPosition, maxMove, moveStep + 1))
                        {
                            newPosition = movedPosition;
                        }
                    }
                }

                double distanceToTopMm = mergeTarget.DistanceToTopMm + mergeTarget.Height;
                // Here collisionAreas is the inverseTreeOrder paths passed on by
                // ProcessSupportNodes. The merged node reaches the build plate only when it lies
                // outside them.
                bool toBuildplate = !IsInCollision(newPosition, collisionAreas);

                var mergedNode = new SupportNode()
                {
                    Position = newPosition,
                    TreeId = mergeTarget.TreeId,
                    LayerIndex = nextLayerIdx,
                    ObjectLayerIndex = layerData[nextLayerIdx].ObjectLayerIndex,
                    PrintZ = GetPrintZ(layerData, nextLayerIdx),
                    Height = GetLayerHeight(layerData, nextLayerIdx),
                    SupportRadius = mergedRadius,
                    DistanceToTopTreeNode = mergeTarget.DistanceToTopTreeNode + 1,
                    DistanceToTopMm = distanceToTopMm,
                    RoofLayersBelow = mergeTarget.RoofLayersBelow,
                    ToBuildplate = toBuildplate,
                    Parent = mergeTarget,
                    IsDeleted = false,
                    Type = TreeNodeType.Circle,
                };

                SupportNode mergedAway = ReferenceEquals(mergeTarget, node) ? neighbor : node;

                // The absorbed node goes to the front of the target's MergedNodes, so the most
                // recent merge is listed first.
                mergeTarget.MergedNodes.Insert(0, mergedAway);
                LinkToParent(mergedNode, mergeTarget, config.MaxMoveDistance);
                mergedNode.Movement = GetDirection(mergedNode.Position, mergeTarget.Position);

                double distanceToNode = PointDistance(mergedNode.Position, node.Position);
                double distanceToNeighbor = PointDistance(mergedNode.Position, neighbor.Position);
                // This replaces the TreeId set above: node's id is used when the merged position
                // is closer to neighbor, and neighbor's id otherwise, including ties.
                mergedNode.TreeId = distanceToNeighbor < distanceToNode ? node.TreeId : neighbor.TreeId;

                node.IsDeleted = true;
                neighbor.IsDeleted = true;
                layerTreePolygons[nextLayerIdx].Add(mergedNode);
                // Each merge increases both Column and Row of result by one, so the caller can
                // count merges from either field.
                result.Column += 1;
                result.Row += 1;
            }
        }

        /// <summary>
        /// Orders points by X and then by Y, returning a negative, zero or positive value in the
        /// same way as CompareTo.
        /// </summary>
        private static int ComparePoints(Point2D first, Point2D second)
        {
            if (first.X != second.X)
            {
                return first.X.CompareTo(second.X);
            }

            return first.Y.CompareTo(second.Y);
        }

        private static bool IsSmallerRadius(SupportNode first, SupportNode second)
        {
            // Returns true when first's radius is greater than or equal to second's, so equal
            // radii also give true.
            return first.SupportRadius >= second.SupportRadius;
        }

        /// <summary>
        /// Returns the outline polygons for targetIdx, seen from the layer at layerIdx, which must
        /// be a valid index into layerData. Missing or null data gives an empty list instead of
        /// null.
        /// </summary>
        private static Polygons GetLayerOutlines(List<SupportLayerData> layerData, int layerIdx, int targetIdx)
        {
            SupportLayerData layer = layerData[layerIdx];
            IReadOnlyList<Polygons> subLayerOutlines = layer?.SubLayerOutlines;

            if (subLayerOutlines != null && subLayerOutlines.Count > 0)
            {
                // With sub-layer outlines, targetIdx is clamped into their range. With 3
                // sub-layers, 5 maps to 2 and -1 maps to 0.
                int index = Math.Clamp(targetIdx, 0, subLayerOutlines.Count - 1);
                return subLayerOutlines[index] ?? new Polygons();
            }

            // Without sub-layers, targetIdx is read as an index into layerData, and any
            // out-of-range value yields an empty result.
            if (targetIdx < 0 || targetIdx >= layerData.Count)
            {
                return new Polygons();
            }

            return layerData[targetIdx].Outlines ?? new Polygons();
        }
    }
}
