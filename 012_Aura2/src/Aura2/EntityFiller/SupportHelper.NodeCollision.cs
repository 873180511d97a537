/*
 * Fetches per-layer support and collision regions, links nearby support nodes together, and walks
 * node chains into paths for tree supports. GetCollision turns a millimetre radius into a grid
 * radius, then looks up a shared cache keyed by that radius and the layer index, computing and
 * storing the result on a miss. ConnectSupportNodes filters candidates without locking but changes
 * nodes only while holding syncRoot, so callers that touch the same nodes in parallel need to
 * share one syncRoot. IsPathCollisionFree memoizes visibility results so that both point orders
 * hit the same cached value.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Aura2.EntityFiller.TreeGeometry;

namespace Aura2.EntityFiller
{
	public static partial class SupportHelper
	{
		/// <summary>
		/// Returns an empty list for null layers or an out-of-range index. When the layer entry is
		/// null, its list position stands in for the index that LayerIndexReader would read.
		/// </summary>
		private static List<List<List<ScaledPoint>>> GetLayerSupportRegions(List<SupportLayerData> layers, int layerIndex)
		{
			if (layers == null || layerIndex < 0 || layerIndex >= layers.Count)
			{
				return new List<List<List<ScaledPoint>>>();
			}
			SupportLayerData layer = layers[layerIndex];
			return LayerRegionResolver.Invoke(layers, layerIndex, layer != null ? LayerIndexReader.Invoke(layer) : layerIndex);
		}

		/// <summary>
		/// Keeps the points in candidatePoints that are closer than the collision bound and map to
		/// a node whose type differs from ConstantProvider.GetConstant(5). Under the lock it
		/// inserts each accepted node at the front of node's children and adds the number linked to
		/// cell.Row. Because cell is passed by ref, the caller sees that count.
		/// </summary>
		private static void ConnectSupportNodes(SupportNode node, List<Point2D> candidatePoints, Dictionary<Point2D, SupportNode> nodeMap, int sourceLayer, int layerIndex, List<SupportLayerData> layers, TreeSupportConfig config, object syncRoot, ref GridCell cell, List<List<ScaledPoint>> collision)
		{
			List<(Point2D Pos, SupportNode Node, double DistSq)> candidates = new List<(Point2D, SupportNode, double)>();
			double layerHeight = SingletonHolder2597.Invoke(layers, layerIndex);
			double maxDistSq = SingletonHolder3287.Invoke(CollisionRadiusCalculator.Invoke(node, config, layerHeight, ConstantProvider.GetConstant(5)));
			foreach (Point2D point in candidatePoints)
			{
				long distance = PointDistanceCalculator3.Invoke(SingletonHolder5466.Invoke(node), point);
				// The distance is squared in long arithmetic and then widened, so a distance of 30
				// gives 900. The test is ">=", so a point exactly on the bound is rejected.
				double distSq = distance * distance;
				if (distSq >= maxDistSq)
				{
					continue;
				}
				SupportNode other;
				if (nodeMap.TryGetValue(point, out other) && (int)NodeTypeReader.Invoke(other) != ConstantProvider.GetConstant(5))
				{
					candidates.Add((point, other, distSq));
				}
			}
			// Returning here means the lock is never taken when nothing lies near the node.
			if (candidates.Count == 0)
			{
				return;
			}
			lock (syncRoot)
			{
				// The validity checks run inside the lock, so the decision to link and the
				// insertion happen together with respect to other holders of syncRoot.
				if (!NodeValidator.Invoke(node))
				{
					return;
				}
				int linked = 0;
				foreach ((Point2D Pos, SupportNode Node, double DistSq) candidate in candidates)
				{
					SupportNode other = candidate.Node;
					if (!NodeValidator.Invoke(other) || !AncestorChecker.Invoke(node, other))
					{
						continue;
					}
					// The linked node goes to the front of the child list, bringing its own children
					// under it, before it is marked through NodeFlagSetter.
					ChildrenAccessor2.Invoke(node).Insert(0, other);
					NodeFlagSetter.Invoke(other, false);
					linked++;
				}
				// Only candidates that pass both checks count. For example, if 3 candidates are
				// found and 1 fails AncestorChecker, Row grows by 2.
				if (linked > 0)
				{
					cell.Row += linked;
				}
			}
		}

		/// <summary>
		/// Flattens the layer's region list into one list of polygons. It skips null regions, null
		/// polygons and polygons with fewer points than ConstantProvider.GetConstant(8). The
		/// polygons are added by reference, and a null region list yields an empty result.
		/// </summary>
		private static List<List<ScaledPoint>> FilterValidPolygons2(SupportLayerData layer)
		{
			List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();
			List<List<List<ScaledPoint>>> regions = SingletonHolder3867.Invoke(layer);
			if (regions == null)
			{
				return result;
			}
			foreach (List<List<ScaledPoint>> region in regions)
			{
				if (region == null)
				{
					continue;
				}
				foreach (List<ScaledPoint> polygon in region)
				{
					if (polygon != null && polygon.Count >= ConstantProvider.GetConstant(8))
					{
						result.Add(polygon);
					}
				}
			}
			return result;
		}

		private static bool IsPathCollisionFree(Point2D start, Point2D end, List<List<ScaledPoint>> obstacles, ConcurrentDictionary<(Point2D, Point2D), bool> cache)
		{
			(Point2D A, Point2D B) key = ((start.X < end.X || start.X == end.X && start.Y < end.Y) ? (start, end) : (end, start));
			bool value;
			if (cache.TryGetValue(key, out value))
			{
				return value;
			}
			bool visible = VisibilityChecker.Invoke(start, end, obstacles);
			// TryAdd leaves any value another thread stored first in place. This call still
			// returns its own computed result.
			cache.TryAdd(key, visible);
			cache.TryAdd((end, start), visible);
			return visible;
		}

		/// <summary>
		/// Returns an empty list when the index is out of range. Otherwise it hands the layer's
		/// regions, the radius and the config to LayerRegionBuilder.
		/// </summary>
		private static List<List<List<ScaledPoint>>> GetLayerCollision(List<SupportLayerData> layers, long radius, int layerIndex, TreeSupportConfig config)
		{
			if (layerIndex < 0 || layerIndex >= layers.Count)
			{
				return new List<List<List<ScaledPoint>>>();
			}
			return LayerRegionBuilder.Invoke(SingletonHolder3867.Invoke(layers[layerIndex]), radius, config);
		}

		private static List<List<List<ScaledPoint>>> InflateRegions(List<List<List<ScaledPoint>>> regions, long inflation, TreeSupportConfig config)
		{
			if (regions == null || !regions.Any())
			{
				return new List<List<List<ScaledPoint>>>();
			}
			// The config value is raised to at least NumericConstants(7) before
			// SingletonHolder2087 is applied, and inflation is then added to the result.
			long offset = SingletonHolder2087.Invoke(Math.Max(ConstantProvider.NumericConstants(7), SingletonHolder4297.Invoke(config))) + inflation;
			// The regions pass through SingletonHolder2397, then SingletonHolder2317 with the
			// offset, then SingletonHolder2397 again with the same clamped step. Finally
			// SingletonHolder2187 runs under the NonZero fill rule.
			ClosedRegionsD inflated = SingletonHolder2187.Invoke(
				SingletonHolder2397.Invoke(
					SingletonHolder2317.Invoke(
						SingletonHolder2397.Invoke(SingletonHolder2277.Invoke(regions), Math.Max(ConstantProvider.NumericConstants(7), ConfigStepReader.Invoke(config)), false, ConstantProvider.NumericConstants(7)),
						DeltaConverter.Invoke(offset),
						(TreeJoinType)ConstantProvider.GetConstant(5),
						ConstantProvider.NumericConstants(7),
						ConstantProvider.NumericConstants(17),
						ConstantProvider.NumericConstants(7),
						ConstantProvider.GetConstant(18)),
					Math.Max(ConstantProvider.NumericConstants(7), ConfigStepReader.Invoke(config)),
					false,
					ConstantProvider.NumericConstants(7)),
				TreeFillRule.NonZero,
				ConstantProvider.NumericConstants(7),
				ConstantProvider.GetConstant(18));
			List<List<List<ScaledPoint>>> result = inflated.Select(DelegateCache2.Instance.ConvertRegionToPolygons).ToList();
			// An empty input and an empty result both come back as a fresh empty list.
			if (!result.Any())
			{
				return new List<List<List<ScaledPoint>>>();
			}
			return result;
		}

		public static List<List<List<ScaledPoint>>> GetCollision(List<SupportLayerData> layers, double radiusMM, int layerIndex, TreeSupportConfig? config)
		{
			if (layerIndex < 0 || layerIndex >= layers.Count)
			{
				return new List<List<List<ScaledPoint>>>();
			}
			// A missing config, or a step at or below NumericConstants(48), falls back to
			// NumericConstants(76).
			double stepSize = config != null ? ConfigRadiusProvider.Invoke(config) : ConstantProvider.NumericConstants(76);
			if (stepSize <= ConstantProvider.NumericConstants(48))
			{
				stepSize = ConstantProvider.NumericConstants(76);
			}
			long radius = RadiusToGridConverter.Invoke(radiusMM, stepSize);
			// The key holds only the grid radius and the layer index. Two millimetre radii that
			// convert to the same grid radius therefore share one cache entry.
			PathCacheKey key = new PathCacheKey(radius, layerIndex);
			List<PathsD> cached;
			if (SingletonHolder3847.Invoke().TryGetValue(key, out cached))
			{
				// A cache hit rebuilds fresh island lists from the stored PathsD, so callers never
				// share lists with the cache.
				return cached.Select(TreeGeometryConversion.ToIsland).ToList();
			}
			List<List<List<ScaledPoint>>> island = CollisionComputer.Invoke(layers, radius, layerIndex, config);
			// Assigning through the indexer replaces any entry stored in the meantime. The freshly
			// computed island is returned, not the stored copy.
			SingletonHolder3847.Invoke()[key] = island.Select(TreeGeometryConversion.FromIsland).ToList();
			return island;
		}

		private static long SnapToGrid(double value, double step = 0.1)
		{
			long scaledValue = SingletonHolder2087.Invoke(value);
			long scaledStep = SingletonHolder2087.Invoke(step);
			// For non-negative inputs this rounds up to the next multiple of the step. For
			// example, a scaled value of 25 with a scaled step of 10 gives (25 + 9) / 10 * 10 =
			// 30, while 30 stays at 30.
			return (scaledValue + scaledStep - 1) / scaledStep * scaledStep;
		}

		private static LayerCollection CreateOffsetSettings(SupportConfig config)
		{
			LayerCollection settings = OffsetSettingsFactory.Invoke();
			// The value from SupportConfigReader is divided by DoubleConstants(1) and passed
			// through MicronConverter before being narrowed to float.
			OffsetWidthSetter.Invoke(settings, (float)global::MicronConverter.Invoke(SupportConfigReader.Invoke(config) / ConstantProvider.DoubleConstants(1)));
			OffsetDeltaSetter.Invoke(settings, ConstantProvider.DoubleConstants(5));
			OffsetMiterSetter.Invoke(settings, ConstantProvider.DoubleConstants(10));
			OffsetArcToleranceSetter.Invoke(settings, ConstantProvider.GetConstant(45));
			return settings;
		}

		/// <summary>
		/// Checks for cancellation before each node and runs NodeProcessor only on nodes that are
		/// not leaves. If cancelled midway, the earlier nodes stay processed. The method returns a
		/// new list holding the same nodes.
		/// </summary>
		private static List<SupportNode> ProcessNodeList(List<SupportNode> nodes, LayerCollection settings, CancellationToken token)
		{
			foreach (SupportNode node in nodes)
			{
				token.ThrowIfCancellationRequested();
				if (!NodeIsLeafChecker.Invoke(node))
				{
					NodeProcessor.Invoke(node, settings, token);
				}
			}
			return new List<SupportNode>(nodes);
		}

		private static List<SupportNode> BuildNodePath(SupportNode node, LayerCollection settings, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			NodeChain chain = NodePathCreator.Invoke(node, token);
			// Collision resolution and emitting happen only once the chain has at least
			// ConstantProvider.GetConstant(8) points. Shorter chains come back with their items
			// untouched.
			if (PathCountGetter.Invoke(PathPointsAccessor.Invoke(chain)) >= ConstantProvider.GetConstant(8))
			{
				CollisionInfo collision = PathResolver.Invoke(chain, settings, token);
				PathApplier.Invoke(chain, collision, settings, token);
				PathEmitter2.Invoke(PathItemsAccessor.Invoke(chain));
			}
			return PathItemsAccessor.Invoke(chain);
		}

		private static NodeChain FlattenNodeChain(SupportNode node, CancellationToken token)
		{
			NodeChain chain = PathFactory5.Invoke();
			SupportNode current = node;
			SupportNode parent = ParentNodeGetter.Invoke(node);
			// When the parent exists and its type differs from GetConstant(5), it goes in first,
			// so the chain starts one node above the given node.
			if (parent != null && (int)NodeTypeReader.Invoke(parent) != ConstantProvider.GetConstant(5))
			{
				PathSegmentAdder.Invoke(PathPointsAccessor.Invoke(chain), PathPointConverter.Invoke(SingletonHolder5466.Invoke(parent)));
				NodeListAccessor.Invoke(chain).Add(NodeRadius.Invoke(parent));
				PathItemsAccessor.Invoke(chain).Add(parent);
				PathWidthSetter.Invoke(chain, PathWidthGetter.Invoke(chain) + (float)NodeSpacingReader.Invoke(parent));
			}
			// The starting node is always added, because the leaf test runs only after each step.
			// When a child reports as a leaf, its spacing has already been added to the width, but
			// its radius, point and item are not appended. For example, with A whose child B is a
			// leaf, the chain holds A, and the width includes B's spacing.
			do
			{
				token.ThrowIfCancellationRequested();
				NodeListAccessor.Invoke(chain).Add(NodeRadius.Invoke(current));
				PathSegmentAdder.Invoke(PathPointsAccessor.Invoke(chain), PathPointConverter.Invoke(SingletonHolder5466.Invoke(current)));
				PathItemsAccessor.Invoke(chain).Add(current);
				if (current == null)
				{
					break;
				}
				current = ChildNodeGetter.Invoke(current);
				PathWidthSetter.Invoke(chain, PathWidthGetter.Invoke(chain) + (float)NodeSpacingReader.Invoke(current));
			}
			while (!NodeIsLeafChecker.Invoke(current));
			return chain;
		}
	}
}
