/*
 * Moves one support node toward its position on the next layer and records the result as a child
 * node. UpdateNodePosition first asks ShouldNodeSurvive whether the node continues. It then builds
 * NodeParameters, gets an obstacle-driven movement from ComputeNodeMovement and, in some cases, a
 * neighbour-driven offset from ComputeWeightedCentroid. ComputeTargetPoint merges these offsets
 * and limits them to parameters.right through ClampToLength or ScaleToLength. The new radius
 * either grows the current one or comes from ComputeClampedRadius, and ChildNodeAdder.Add receives
 * the target, the radius and the shared list and counter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Support structure generation helpers
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// Handles one node of the current layer and returns early, adding no child, when
        /// ShouldNodeSurvive gives false. layerNr goes to the survival and movement tests, while
        /// usedInLayerNr selects the storage and cache data, so passing them swapped changes which
        /// layer's data is read.
        /// </summary>
        private static void UpdateNodePosition(
            SupportNode node,
            MinimumSpanningTree mst,
            Dictionary<Point2D, SupportNode> contourPointDistances,
            List<SupportNode> nextMstNodes,
            int layerNr,
            int usedInLayerNr,
            List<SupportLayerData> supportLayerStorage,
            TreeSupportConfig config,
            int statsNrPolygonsInWhichAvoidanceWasRequired,
            object timeKeeper,
            ref int counterOptimizationRelevant,
            List<List<ScaledPoint>> costAccuracyAvoidance,
			ConcurrentDictionary<(Point2D, Point2D), bool> CachedDirectionFits,
            AvoidanceCache cache,
            List<List<ScaledPoint>> costCrossAreaMBAvoidance,
            List<List<ScaledPoint>> costHoleBaseAvoidance,
            Dictionary<double, List<List<List<ScaledPoint>>>> precalculatedSampledPaths)
        {
            // Survival is decided before anything else because ShouldNodeSurvive can write flags
            // through NodeFlagSetter and NodeVolumeFlagSetter, and NodeFlagReader reads the node
            // further down.
            if (!ShouldNodeSurvive(node, costCrossAreaMBAvoidance, layerNr, statsNrPolygonsInWhichAvoidanceWasRequired, costAccuracyAvoidance, config))
                return;

            // The neighbours are the points adjacent to this node's position in the spanning tree.
            // They feed both the distance test below and ComputeWeightedCentroid.
            List<Point2D> neighbours = MinimumSpanningTreeQuery.GetAdjacentPoints(mst, SingletonHolder5466.GetPosition(node));

            // Parameters are built for the layer indexed by usedInLayerNr, so the collision
            // radius, move limits and clearance all come from that layer's data.
            NodeParameters parameters = BuildNodeParameters(node, supportLayerStorage, usedInLayerNr, config);
            // The obstacle movement is computed even when it is later overwritten, because its
            // Offset and Angle are passed to ComputeTargetPoint on every path.
            ContourNode movement = ComputeNodeMovement(node, supportLayerStorage, config, layerNr, usedInLayerNr, parameters,
                costAccuracyAvoidance, cache, costHoleBaseAvoidance, precalculatedSampledPaths);
            // Stays the zero vector unless a branch below assigns it. Zero then adds nothing to
            // the sums in ComputeTargetPoint and counts as no proposal there.
            Point2D proposedNewPosition = Point2DFactory.CreateZero();

            double neighbourDistance;
            if (neighbours.Count == ConstantProvider.GetConstant(0))
            {
                Point2D position = SingletonHolder5466.GetPosition(node);
                Point2D neighbour = neighbours[ConstantProvider.GetConstant(3)];
                double deltaX = (double)(neighbour.X - position.X);
                double deltaY = (double)(neighbour.Y - position.Y);
                // The squared offset to the neighbour is divided by the same NumericConstants(71)
                // divisor used for Angle values. It is later compared with parameters.offsetX,
                // which is also a squared value.
                neighbourDistance = (deltaX * deltaX + deltaY * deltaY) / ConstantProvider.NumericConstants(71);
            }
            else
            {
                // Falls back to NumericConstants(7), the value this file also uses as the starting
                // sum and as the lower bound for lengths.
                neighbourDistance = ConstantProvider.NumericConstants(7);
            }

            // The nested conditional yields an int that the final != 0 turns into a bool. Only the
            // innermost case compares neighbourDistance with parameters.offsetX, so the neighbour
            // count decides first whether the distance matters at all.
            bool shouldCentre = (neighbours.Count > ConstantProvider.GetConstant(0)
                ? ConstantProvider.GetConstant(0)
                : neighbours.Count != ConstantProvider.GetConstant(0)
                    ? ConstantProvider.GetConstant(3)
                    : (!(neighbourDistance >= parameters.offsetX) ? 1 : 0) == ConstantProvider.GetConstant(3) ? 1 : 0) != 0;

            // A node with its flag set, a nonzero stored movement and a radius below
            // NumericConstants(17) keeps its previous direction instead of being centred.
            // ComputeTargetPoint repeats this same three-part test on the same values.
            if (NodeFlagReader.Read(node)
                && PointComparer.NotEqual(NodeMovementReader.Read(node), Point2DFactory.CreateZero())
                && NodeRadiusReader.Read(node) < ConstantProvider.NumericConstants(17))
            {
                Point2D previousMovement = NodeMovementReader.Read(node);
                // The previous movement is normalised by this length, and the guard below keeps a
                // zero length out of the division.
                double previousLength = Math.Sqrt((double)previousMovement.X * (double)previousMovement.X + (double)previousMovement.Y * (double)previousMovement.Y);
                if (previousLength > ConstantProvider.NumericConstants(7))
                {
                    // The step is the configured distance converted by
                    // SingletonHolder2087.ToMicrons. For a previous movement of (3, 4), the length
                    // is 5, and a step of 200 gives a proposed position of (120, 160).
                    long stepLength = SingletonHolder2087.ToMicrons(ConfigDistanceReader.Read(config));
                    proposedNewPosition = new Point2D(
                        (long)Math.Round(previousMovement.X / previousLength * stepLength),
                        (long)Math.Round(previousMovement.Y / previousLength * stepLength));
                    // Radius and Angle are overwritten to describe this straight step: Radius
                    // holds the squared length and Angle that value over NumericConstants(71), the
                    // same pairing ComputeNodeMovement produces.
                    movement.Radius = (double)proposedNewPosition.X * (double)proposedNewPosition.X + (double)proposedNewPosition.Y * (double)proposedNewPosition.Y;
                    movement.Angle = movement.Radius / ConstantProvider.NumericConstants(71);
                    movement.Offset = proposedNewPosition;
                }
            }
            else if (NodeCountReader.Read(node) > parameters.clearance & shouldCentre)
            {
                // Reached only when the node count exceeds parameters.clearance and shouldCentre
                // holds. The non-short-circuit & evaluates both operands, and the centroid becomes
                // the proposed offset.
                proposedNewPosition = ComputeWeightedCentroid(node, neighbours, contourPointDistances, supportLayerStorage,
                    config, costAccuracyAvoidance, CachedDirectionFits, parameters);
            }

            // All offsets meet here. ComputeTargetPoint receives the node's flag, radius and
            // stored movement again so it can repeat the keep-direction test, and it receives
            // parameters.right as the length limit.
            Point2D targetPosition = ComputeTargetPoint(NodeFlagReader.Read(node), NodeRadiusReader.Read(node), NodeMovementReader.Read(node),
                proposedNewPosition, movement.Offset, movement.Angle, SingletonHolder1927.GetFlag(config), ConfigBoolReader.Read(config), parameters.right);

            // The layer value for usedInLayerNr, together with the config flag, decides whether
            // the radius simply grows or is recomputed against the hole-base avoidance.
            double layerValue = SingletonHolder4057.GetValue(supportLayerStorage, usedInLayerNr);
            int inflateRadius = ConfigFlagReader.Read(config) && layerValue < ConstantProvider.NumericConstants(3)
                ? (NodeRadiusReader.Read(node) > ConstantProvider.NumericConstants(3) ? 1 : 0)
                : ConstantProvider.GetConstant(3);
            // Growing adds SingletonHolder2077.GetValue(config) over NumericConstants(3) to the
            // current radius. The other path passes the relative target, and ComputeClampedRadius
            // adds it to the node position itself.
            double newRadius = inflateRadius != 0
                ? NodeRadius.Get(node) + SingletonHolder2077.GetValue(config) / ConstantProvider.NumericConstants(3)
                : ComputeClampedRadius(node, targetPosition, parameters, costHoleBaseAvoidance);

            // The child is added with the next layer's node list, the time keeper and the counter
            // by ref, so the caller sees the results through those arguments.
            ChildNodeAdder.Add(node, targetPosition, newRadius, nextMstNodes, usedInLayerNr,
                supportLayerStorage, timeKeeper, ref counterOptimizationRelevant);
        }

        /// <summary>
        /// Decides whether the node continues and, when it does, sets one of two flags on it. The
        /// parameter named volumesInWhichAvoidanceIsRequired receives costCrossAreaMBAvoidance from
        /// UpdateNodePosition.
        /// </summary>
        private static bool ShouldNodeSurvive(
            SupportNode node, List<List<ScaledPoint>> volumesInWhichAvoidanceIsRequired, int layerNr,
            int statsNrPolygonsInWhichAvoidanceWasRequired, List<List<ScaledPoint>> costAccuracyAvoidance,
            TreeSupportConfig config)
        {
            // When the polygon count is at or below GetConstant(3), the node gets the
            // GetConstant(0) != 0 result without any geometry test.
            if (statsNrPolygonsInWhichAvoidanceWasRequired <= ConstantProvider.GetConstant(3))
            {
                return ConstantProvider.GetConstant(0) != 0;
            }

            // A node outside the volumes returns the same result as the previous check, and no
            // flag is changed.
            if (!OutlineCollisionCheck.IsInside(SingletonHolder5466.GetPosition(node), volumesInWhichAvoidanceIsRequired))
            {
                return ConstantProvider.GetConstant(0) != 0;
            }

            // SingletonHolder4277.GetClosestPoint gives the nearest outline point to the node. If
            // that point is at least one node radius away, the node survives right away.
            Point2D closestOut = SingletonHolder4277.GetClosestPoint(volumesInWhichAvoidanceIsRequired, SingletonHolder5466.GetPosition(node));

            if (PointDistance.Between(SingletonHolder5466.GetPosition(node), closestOut) >= NodeRadius.Get(node))
            {
                // Which flag is written depends on SingletonHolder1927.GetFlag(config), the same
                // value UpdateNodePosition later passes to ComputeTargetPoint as directMove.
                if (SingletonHolder1927.GetFlag(config))
                {
                    NodeVolumeFlagSetter.Set(node, ConstantProvider.GetConstant(0) != 0);
                }
                else
                {
                    NodeFlagSetter.Set(node, ConstantProvider.GetConstant(3) != 0);
                }
                return ConstantProvider.GetConstant(3) != 0;
            }

            // A node without a child counts as able to reach it, so only nodes that have a child
            // need the visibility test against costAccuracyAvoidance.
            bool canReachChild = ConstantProvider.GetConstant(3) != 0;
            if (ChildNodeGetter.Get(node) != null)
            {
                canReachChild = VisibilityChecker.CanSee(SingletonHolder5466.GetPosition(node),
                    SingletonHolder5466.GetPosition(ChildNodeGetter.Get(node)), costAccuracyAvoidance);
            }

            // Reaching the child always writes the node flag, whatever the config flag says,
            // unlike the clear-distance case above.
            if (canReachChild)
            {
                NodeFlagSetter.Set(node, ConstantProvider.GetConstant(3) != 0);
                return ConstantProvider.GetConstant(3) != 0;
            }

            return ConstantProvider.GetConstant(0) != 0;
        }

        /// <summary>
        /// Packs per-node values into NodeParameters, used as follows: right is the move limit,
        /// offsetX a squared form of it, offsetY the squared configured distance and timestamp the
        /// distance given to PathClipper2.TryMove. scaleX is the height that keys the avoidance
        /// paths, scaleY the upper bound in ComputeClampedRadius, tolerance a slope and clearance a
        /// node-count threshold.
        /// </summary>
        private static NodeParameters BuildNodeParameters(SupportNode node, List<SupportLayerData> supportLayerStorage,
            int layerNr, TreeSupportConfig config)
        {
            NodeParameters ret = new NodeParameters();
            ret.left = SingletonHolder2597.GetValue(supportLayerStorage, layerNr);

            // The collision radius comes from the node, the config and the layer value in
            // ret.left. right is its ToMicrons form and bottom that value passed through
            // DeltaConverter, so offsetX is squared like the neighbour distances it is compared
            // with.
            ret.top = CollisionRadiusCalculator.Calculate(node, config, ret.left, ConstantProvider.GetConstant(0));
            ret.right = SingletonHolder2087.ToMicrons(ret.top);
            ret.bottom = DeltaConverter.Convert(ret.right);
            ret.offsetX = ret.bottom * ret.bottom;

            double distance = ConfigDistanceReader.Read(config);
            ret.offsetY = distance * distance;
            // Each distance is converted by ToMicrons on its own before the two are summed with
            // GetConstant(0).
            ret.timestamp = SingletonHolder2087.ToMicrons(distance) + SingletonHolder2087.ToMicrons(ConfigStepReader.Read(config)) + ConstantProvider.GetConstant(0);

            ret.scaleX = CalculateNodeHeight(node, supportLayerStorage, layerNr, config);
            ret.scaleY = NodeScaleCalculator.Calculate(node, config);

            // The configured angle is scaled by NumericConstants(38) over NumericConstants(58)
            // before Math.Tan, which expects radians. ComputeWeightedCentroid multiplies the
            // resulting slope by the node's layers above clearance.
            double angle = ConfigAngleReader.Read(config) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
            ret.tolerance = Math.Tan(angle);
            ret.clearance = ConfigClearanceReader.Read(config);

            return ret;
        }

        /// <summary>
        /// Returns the node radius after AdjustHeightForLayer.
        /// </summary>
        private static double CalculateNodeRadius2(SupportNode node, TreeSupportConfig config)
        {
            return AdjustHeightForLayer(node, NodeRadius.Get(node), config);
        }

        /// <summary>
        /// A null node or config yields NumericConstants(7). Spacing comes from layer storage only
        /// when layerNr is within its range, otherwise from the node itself, and it is floored at
        /// NumericConstants(7) before being added to the node radius.
        /// </summary>
        private static double CalculateNodeHeight(SupportNode node, List<SupportLayerData> supportLayerStorage, int layerNr, TreeSupportConfig config)
        {
            if (node == null || config == null)
            {
                return ConstantProvider.NumericConstants(7);
            }

            double spacing = supportLayerStorage != null && layerNr >= ConstantProvider.GetConstant(3) && layerNr < supportLayerStorage.Count
                ? SingletonHolder2597.GetValue(supportLayerStorage, layerNr)
                : NodeSpacingReader.Read(node);
            return LayerValueCalculator.Calculate(NodeRadiusReader.Read(node) + Math.Max(ConstantProvider.NumericConstants(7), spacing), config, supportLayerStorage);
        }

        /// <summary>
        /// A height at or below NumericConstants(7) is rebuilt from radius plus spacing, with no
        /// layer storage. A larger height grows by spacing times the value ConfigValueReader
        /// returns.
        /// </summary>
        private static double AdjustHeightForLayer(SupportNode node, double height, TreeSupportConfig config)
        {
            if (height <= ConstantProvider.NumericConstants(7))
            {
                return LayerValueCalculator.Calculate(NodeRadiusReader.Read(node) + NodeSpacingReader.Read(node), config, null);
            }
            return height + NodeSpacingReader.Read(node) * ConfigValueReader.Read(config);
        }

        /// <summary>
        /// The radius is taken from the parent, while the collision distance is taken from the node
        /// at layerNr.
        /// </summary>
        private static (double, double) GetRadiusAndCollisionDistance(SupportNode node, SupportNode parent,
            List<SupportLayerData> supportLayerStorage, int layerNr, TreeSupportConfig config)
        {
            double radius = AdjustHeightForLayer(parent, NodeRadius.Get(parent), config);
            double collisionDistance = CalculateNodeHeight(node, supportLayerStorage, layerNr, config);
            return (radius, collisionDistance);
        }

        /// <summary>
        /// Finds an obstacle-driven movement. If the node is inside the obstacle paths for
        /// usedInLayerNr and scaleX, and the closest point is acceptable, it moves straight to that
        /// point. Otherwise it tries PathClipper2.TryMove on sampled avoidance paths. On failure
        /// the result keeps a zero Offset and NumericConstants(7) for Radius and Angle.
        /// </summary>
        private static ContourNode ComputeNodeMovement(SupportNode node, List<SupportLayerData> supportLayerStorage,
            TreeSupportConfig config, int layerNr, int usedInLayerNr, NodeParameters parameters,
            List<List<ScaledPoint>> costAccuracyAvoidance, AvoidanceCache cache,
            List<List<ScaledPoint>> costHoleBaseAvoidance,
            Dictionary<double, List<List<List<ScaledPoint>>>> precalculatedSampledPaths)
        {
            ContourNode result = new ContourNode();
            result.Offset = Point2DFactory.CreateZero();
            result.Radius = ConstantProvider.NumericConstants(7);
            result.Angle = ConstantProvider.NumericConstants(7);

            Point2D position = SingletonHolder5466.GetPosition(node);
            TreeGeometry.PathsD obstacles = PathGenerator.Generate(cache, usedInLayerNr, parameters.scaleX);
            // Index records the obstacle count whether or not a move is found.
            result.Index = SingletonHolder2167.Count(obstacles);

            if (SingletonHolder2167.Count(obstacles) > ConstantProvider.GetConstant(3))
            {
                List<List<ScaledPoint>> obstaclePaths = SingletonHolder2387.ToPaths(obstacles);
                Point2D closest = SingletonHolder4277.GetClosestPoint(obstaclePaths, position);
                Point2D toClosest = new Point2D(closest.X - position.X, closest.Y - position.Y);
                // Radius and Angle are always set as a pair: the squared distance and that value
                // over NumericConstants(71). For an offset of (300, 400), the squared distance is
                // 250000.
                double distanceSquared = (double)toClosest.X * (double)toClosest.X + (double)toClosest.Y * (double)toClosest.Y;
                double distanceSquaredMm = distanceSquared / ConstantProvider.NumericConstants(71);

                bool visible = VisibilityChecker.CanSee(position, closest, costAccuracyAvoidance);
                bool inside = OutlineCollisionCheck.IsInside(position, obstaclePaths);
                result.IsLeaf2 = inside;
                // layerFactor is read at index layerNr, not usedInLayerNr, and Math.Max floors it
                // at GetConstant(3). The allowed distance grows with its square.
                int layerFactor = Math.Max(ConstantProvider.GetConstant(3), LayerDataReader.Read(supportLayerStorage[layerNr]));

                // A visible closest point is accepted outright. An invisible one is accepted or
                // not by comparing its squared distance with offsetY times layerFactor squared,
                // using the same int-to-bool pattern as UpdateNodePosition.
                int acceptClosest = visible
                    ? ConstantProvider.GetConstant(3)
                    : (!(distanceSquaredMm <= parameters.offsetY * layerFactor * layerFactor) ? 1 : 0) == ConstantProvider.GetConstant(3) ? 1 : 0;
                // The bitwise & on ints means the jump to the closest point needs both acceptance
                // and the node being inside the obstacles.
                if ((acceptClosest & (inside ? 1 : 0)) != 0)
                {
                    result.IsVisited = ConstantProvider.GetConstant(0) != 0;
                    result.Offset = toClosest;
                    result.Radius = distanceSquared;
                    result.Angle = distanceSquaredMm;
                    return result;
                }
            }

            List<List<List<ScaledPoint>>> samples;
            // Sampled paths are reused when scaleX is already a key, which requires an exact match
            // of the double. Otherwise they are rebuilt from the cache.
            if (precalculatedSampledPaths.TryGetValue(parameters.scaleX, out List<List<List<ScaledPoint>>> precalculatedSample))
            {
                samples = precalculatedSample;
            }
            else
            {
                samples = PathArrayConverter.Convert(AvoidancePathSource.Get(cache, usedInLayerNr, parameters.scaleX));
            }

            Point2D movedPosition = SingletonHolder5466.GetPosition(node);
            // TryMove changes movedPosition through ref, with parameters.timestamp passed twice.
            // On failure the default result is returned.
            if (!PathClipper2.TryMove(samples, ref movedPosition, parameters.timestamp, parameters.timestamp))
            {
                return result;
            }

            result.IsPinned = ConstantProvider.GetConstant(0) != 0;
            // The displacement is measured from the position read before TryMove. Offset rounds it
            // to whole units, while Radius keeps the unrounded squared length.
            double deltaX = movedPosition.X - position.X;
            double deltaY = movedPosition.Y - position.Y;
            result.Radius = deltaX * deltaX + deltaY * deltaY;
            result.Angle = result.Radius / ConstantProvider.NumericConstants(71);
            result.Offset = new Point2D((long)Math.Round(deltaX), (long)Math.Round(deltaY));
            return result;
        }

        /// <summary>
        /// Sums direction vectors from the node to its usable neighbours. A neighbour is skipped
        /// when it has no entry in contourPointDistances, fails NodeValidator, lies beyond reach,
        /// or DirectionFitChecker.Check returns true. Without clampToRange each vector is weighted
        /// by NumericConstants(2) over its scaled squared length; with it the vectors are summed
        /// plainly and the sum is limited to parameters.right.
        /// </summary>
        private static Point2D ComputeWeightedCentroid(SupportNode node, List<Point2D> neighbours,
            Dictionary<Point2D, SupportNode> contourPointDistances, List<SupportLayerData> supportLayerStorage,
            TreeSupportConfig config, List<List<ScaledPoint>> costAccuracyAvoidance,
            ConcurrentDictionary<(Point2D, Point2D), bool> cachedDirectionFits, NodeParameters parameters)
        {
            bool clampToRange = ConfigBoolReader.Read(config);
            Point2D result = Point2DFactory.CreateZero();
            Point2D origin = SingletonHolder5466.GetPosition(node);
            double sumX = ConstantProvider.NumericConstants(7);
            double sumY = ConstantProvider.NumericConstants(7);
            int count = ConstantProvider.GetConstant(3);

            foreach (Point2D neighbour in neighbours)
            {
                if (!contourPointDistances.TryGetValue(neighbour, out SupportNode other))
                    continue;
                if (!NodeValidator.IsValid(other))
                    continue;

                Point2D direction;
                // For neighbours whose type equals GetConstant(5) and that carry a contour, the
                // direction points to the closest contour point rather than to the neighbour's
                // position.
                if ((int)NodeTypeReader.Read(other) == ConstantProvider.GetConstant(5) && NodeContourReader.Read(other) != null)
                {
                    Point2D closest = SingletonHolder4277.GetClosestPoint(NodeContourReader.Read(other), origin);
                    direction = new Point2D(closest.X - origin.X, closest.Y - origin.Y);
                }
                else
                {
                    direction = new Point2D(neighbour.X - origin.X, neighbour.Y - origin.Y);
                }

                double directionX = direction.X;
                double directionY = direction.Y;
                double distanceSquared = directionX * directionX + directionY * directionY;

                // reach grows with tolerance times the node's layers above clearance, plus the
                // larger of the two layer values. For tolerance 0.5, 10 layers and heights 3 and
                // 4, reach is 9.
                double distance = DeltaConverter.Convert(Math.Sqrt(distanceSquared));
                double nodeHeight = LayerValueCalculator.Calculate(NodeRadiusReader.Read(node) + NodeCountReader.Read(node), config, supportLayerStorage);
                double otherHeight = LayerValueCalculator.Calculate(NodeRadiusReader.Read(other) + NodeCountReader.Read(other), config, supportLayerStorage);
                double layersAboveClearance = NodeCountReader.Read(node) - parameters.clearance;
                double reach = parameters.tolerance * layersAboveClearance + Math.Max(nodeHeight, otherHeight);
                if (distance > reach)
                    continue;

                // The check uses the neighbour point even when the direction came from a contour,
                // and it shares the concurrent cache passed in by the caller.
                if (DirectionFitChecker.Check(SingletonHolder5466.GetPosition(node), neighbour, costAccuracyAvoidance, cachedDirectionFits))
                    continue;

                double distanceMm = distanceSquared / ConstantProvider.NumericConstants(71);
                if (!clampToRange)
                {
                    double weight = ConstantProvider.NumericConstants(2) / distanceMm;
                    sumY += directionY * weight;
                    sumX += directionX * weight;
                }
                else
                {
                    sumX += directionX;
                    sumY += directionY;
                }
                // count changes only for neighbours that passed every check, so skipped neighbours
                // never affect the early return below.
                count += ConstantProvider.GetConstant(0);
            }

            // Too few accepted neighbours gives the zero vector, which ComputeTargetPoint treats
            // as no proposal.
            if (count <= ConstantProvider.GetConstant(3))
            {
                return result;
            }

            double maxLength = parameters.right;
            // Weighted sums are returned without a length limit; only the plain sum is clamped.
            if (!clampToRange)
            {
                return new Point2D((long)Math.Round(sumX), (long)Math.Round(sumY));
            }

            double lengthSquared = sumX * sumX + sumY * sumY;
            double length = Math.Sqrt(lengthSquared);
            if (lengthSquared <= maxLength * maxLength)
            {
                return new Point2D((long)Math.Round(sumX), (long)Math.Round(sumY));
            }

            // A longer sum is scaled down: with maxLength 100 and a sum of (120, 160), the length
            // is 200, the factor is 0.5 and the result is (60, 80).
            double factor = maxLength / length;
            return new Point2D((long)Math.Round(sumX * factor), (long)Math.Round(sumY * factor));
        }

        /// <summary>
        /// Chooses the final offset. The keep-direction case scales the previous movement to
        /// exactly maxLength. The other cases build a target and shorten it only when it is longer
        /// than maxLength.
        /// </summary>
        private static Point2D ComputeTargetPoint(bool keepsDirection, double nodeRadius, Point2D previousMovement,
            Point2D proposedOffset, Point2D movementOffset, double movementDistance,
            bool directMove, bool combineDirections, double maxLength)
        {
            if (keepsDirection && nodeRadius < ConstantProvider.NumericConstants(17)
                && !(previousMovement.X == 0L && previousMovement.Y == 0L))
            {
                return ScaleToLength(previousMovement, maxLength);
            }

            Point2D target;
            // directMove adds the movement offset times GetConstant(5) to the proposed offset,
            // with no weights.
            if (directMove)
            {
                target = new Point2D(proposedOffset.X + movementOffset.X * ConstantProvider.GetConstant(5),
                    proposedOffset.Y + movementOffset.Y * ConstantProvider.GetConstant(5));
            }
            else if (!combineDirections)
            {
                // The weight is NumericConstants(2) over movementDistance, the Angle from
                // ComputeNodeMovement. A distance at or below NumericConstants(7) takes that value
                // as the weight instead, so no division by zero occurs.
                double weight = movementDistance > ConstantProvider.NumericConstants(7)
                    ? ConstantProvider.NumericConstants(2) / movementDistance
                    : ConstantProvider.NumericConstants(7);
                target = new Point2D(
                    (long)Math.Round(proposedOffset.X * ConstantProvider.NumericConstants(3) + movementOffset.X * weight),
                    (long)Math.Round(proposedOffset.Y * ConstantProvider.NumericConstants(3) + movementOffset.Y * weight));
            }
            else
            {
                bool hasProposedOffset = PointComparer.NotEqual(proposedOffset, Point2DFactory.CreateZero());
                bool hasMovementOffset = PointComparer.NotEqual(movementOffset, Point2DFactory.CreateZero());
                int combine;
                if (hasProposedOffset && hasMovementOffset)
                {
                    // Both offsets must be nonzero before their dot product is tested against
                    // NumericConstants(29). PointCombiner.Combine is used only when that test's
                    // int is nonzero; otherwise the proposed offset stands alone.
                    combine = (!(DotProduct2(movementOffset, proposedOffset) >= ConstantProvider.NumericConstants(29)) ? 1 : 0) == ConstantProvider.GetConstant(3) ? 1 : 0;
                }
                else
                {
                    combine = ConstantProvider.GetConstant(0);
                }
                target = combine != 0 ? PointCombiner.Combine(movementOffset, proposedOffset) : proposedOffset;
            }

            return ClampToLength(target, maxLength);
        }

        private static double DotProduct2(Point2D first, Point2D second)
        {
            return (double)first.X * (double)second.X + (double)first.Y * (double)second.Y;
        }

        /// <summary>
        /// Comparing squared lengths avoids a square root when the vector is already within the
        /// limit and is returned unchanged.
        /// </summary>
        private static Point2D ClampToLength(Point2D vector, double maxLength)
        {
            double lengthSquared = (double)vector.X * (double)vector.X + (double)vector.Y * (double)vector.Y;
            double maxLengthSquared = maxLength * maxLength;
            if (lengthSquared <= maxLengthSquared)
            {
                return vector;
            }
            return ScaleToLength(vector, maxLength);
        }

        /// <summary>
        /// A vector length or target length at or below NumericConstants(7) returns a point with
        /// GetConstant(3) in both coordinates instead of dividing. Otherwise both coordinates are
        /// scaled by targetLength over length and rounded.
        /// </summary>
        private static Point2D ScaleToLength(Point2D vector, double targetLength)
        {
            double length = Math.Sqrt((double)vector.X * (double)vector.X + (double)vector.Y * (double)vector.Y);
            if (length <= ConstantProvider.NumericConstants(7))
            {
                return new Point2D(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            }
            if (targetLength <= ConstantProvider.NumericConstants(7))
            {
                return new Point2D(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            }

            double factor = targetLength / length;
            return new Point2D((long)Math.Round(vector.X * factor), (long)Math.Round(vector.Y * factor));
        }

        /// <summary>
        /// The closest avoidance point is found for the absolute target, but the distance is
        /// measured from the node's current position. Math.Max is applied last, so for radius 2,
        /// scaleY 5 and distance 3 the result is 3, and a current radius above scaleY wins.
        /// </summary>
        private static double ComputeClampedRadius(SupportNode node, Point2D offset, NodeParameters parameters, List<List<ScaledPoint>> avoidance)
        {
            Point2D position = SingletonHolder5466.GetPosition(node);
            Point2D target = new Point2D(position.X + offset.X, position.Y + offset.Y);
            double maxRadius = parameters.scaleY;
            double radius = maxRadius;

            if (avoidance != null && avoidance.Count > ConstantProvider.GetConstant(3))
            {
                Point2D closest = SingletonHolder4277.GetClosestPoint(avoidance, target);
                double distance = PointDistance.Between(SingletonHolder5466.GetPosition(node), closest);
                radius = Math.Max(NodeRadius.Get(node), Math.Min(maxRadius, distance));
            }

            return radius;
        }

        /// <summary>
        /// Combines the node's layer and depth offset through LayerIndexCalculator.
        /// </summary>
        private static int GetSupportLayerIndex(SupportNode node)
        {
            return LayerIndexCalculator.Calculate(NodeLayerReader.Read(node), NodeDepthOffsetReader.Read(node));
        }
    }
}
