/*
 * Builds the wall track spans for a skeletal graph. Each edge first gets item-length spans, either
 * directly or by following its transition plan. Connecting spans are then added at junction nodes
 * between adjacent half-edges (medial) and across bounded node sectors (boundary), followed by
 * forward-only active-segment spans. The medial and boundary passes each index the list as it
 * stands when they start, so they depend on the per-edge spans being appended first. The boundary
 * pass also writes its same-edge sector count back onto the graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
	/// <summary>
	/// Canonical medial-graph track generator for adaptive wall planning.
	/// </summary>
	public static partial class AdaptiveWallMedialGraphTrackGenerator
	{
		/// <summary>
		/// Generates wall track spans from a deterministic medial graph.
		/// </summary>
		public static List<AdaptiveWallTrackSpan> GenerateWallSpans(
			AdaptiveWallSkeletalGraph graph,
			AdaptiveWallTrackLayoutStrategy strategy,
			AdaptiveWallPlannerOptions options)
		{
			if (graph == null) throw new ArgumentNullException(nameof(graph));
			if (strategy == null) throw new ArgumentNullException(nameof(strategy));
			if (options == null) throw new ArgumentNullException(nameof(options));
			// Options are validated before the planner or the generation state reads them.
			options.Validate();
			var spans = new List<AdaptiveWallTrackSpan>();
			// Plans are keyed by edge index, and an edge without an entry takes the plain
			// item-length path below.
			var transitionPlans = AdaptiveEdgeTransitionPlanner.Plan(graph, strategy, options);
			// One generation state is built up front and shared by every edge, so edges are
			// handled in graph.Edges order against the same state.
			GenerationState2 generationState = BuildGenerationState(graph, strategy, options);
			foreach (AdaptiveWallSkeletalEdge edge in graph.Edges)
			{
				if (!transitionPlans.TryGetValue(edge.EdgeIndex, out AdaptiveWallEdgeTransitionPlan transitionPlan))
				{
					// Edges with no transition plan are laid out with plain item-length spans.
					AppendItemLengthWallSpans(
						spans,
						graph,
						edge,
						strategy,
						options,
						generationState,
						ConstantProvider.NumericConstants(7),
						ConstantProvider.NumericConstants(2),
						null);
					continue;
				}

				AppendTransitionPlannedWallSpans(spans, graph, edge, strategy, options, generationState, transitionPlan);
			}

			// Order matters here: the medial pass indexes only per-edge spans, while the boundary
			// pass indexes the list after the medial spans have been appended.
			AppendMedialSpans(spans, graph, options);
			AppendBoundarySpans(spans, graph, options);
			AppendForwardOnlyActiveSegmentSpans(spans, graph);
			// This runs after every pass, so a span from any pass whose alpha and signed-distance
			// deltas are both zero is dropped.
			spans.RemoveAll(span => span.DeltaAlpha == 0 && span.SignedDistanceDelta == 0);
			return spans;
		}

		/// <summary>
		/// Links the spans that meet at a junction node from both half-edges of a pair,
		/// emitting at most one connecting span per preferred-edge pair and wall slot.
		/// </summary>
		private static void AppendMedialSpans(
			List<AdaptiveWallTrackSpan> spans,
			AdaptiveWallSkeletalGraph graph,
			AdaptiveWallPlannerOptions options)
		{
			// The index is built once before the loop, so medial spans added in this pass never
			// become samples for later half-edges.
			Dictionary<(int nodeIndex, int halfEdgeIndex, int wallSlotIndex), List<MedialPoint>> samplesByKey =
				IndexSpansByKey(spans);
			HashSet<(int edgeA, int edgeB, int wallSlotIndex)> appendedPairs = new HashSet<(int edgeA, int edgeB, int wallSlotIndex)>();
			// Only active half-edges are used, and they are ordered by index, which makes the
			// order of output spans and the first-wins pair deduplication deterministic.
			List<AdaptiveWallSkeletalHalfEdge> sortedHalfEdges = graph.HalfEdges.Where(halfEdge =>
			{
				return halfEdge.IsActive;
			}).OrderBy(halfEdge => halfEdge.HalfEdgeIndex).ToList();

			foreach (AdaptiveWallSkeletalHalfEdge halfEdge in sortedHalfEdges)
			{
				AdaptiveWallSkeletalHalfEdge adjacentHalfEdge = graph.HalfEdges[halfEdge.AdjacentHalfEdgeIndex];
				int nodeIndex = FindSharedNodeIndex(halfEdge, adjacentHalfEdge);
				if (nodeIndex < 0)
				{
					continue;
				}

				AdaptiveWallSkeletalNode node = graph.Nodes[nodeIndex];
				// Only junction nodes outside the graph's excluded set get medial links.
				if (!node.IsJunction || graph.ExcludedNodeIdentities.Contains(node.NodeIdentity))
				{
					continue;
				}

				for (int wallSlotIndex = 0; wallSlotIndex < options.WallCount; wallSlotIndex++)
				{
					// Both sides must resolve to exactly one preferred edge in this slot, and an
					// ambiguous or missing side skips the slot.
					if (!TryFindUniqueSample(samplesByKey, nodeIndex, halfEdge.HalfEdgeIndex, wallSlotIndex, out MedialPoint startSample)
						|| !TryFindUniqueSample(samplesByKey, nodeIndex, adjacentHalfEdge.HalfEdgeIndex, wallSlotIndex, out MedialPoint endSample))
					{
						continue;
					}

					// A link is only made between different preferred edges that lie in the same
					// cell and screen.
					if (startSample.PreferredEdgeId == endSample.PreferredEdgeId
						|| startSample.Placement.CellIdentity != endSample.Placement.CellIdentity
						|| startSample.Placement.ScreenIndex != endSample.Placement.ScreenIndex)
					{
						continue;
					}

					(int edgeA, int edgeB, int wallSlotIndex) edgePairKey = (
						Math.Min(startSample.PreferredEdgeId, endSample.PreferredEdgeId),
						Math.Max(startSample.PreferredEdgeId, endSample.PreferredEdgeId),
						wallSlotIndex);
					// The key is ordered by min and max, so preferred edges 7 and 3 in slot 1 both
					// give (3, 7, 1), whatever the visiting side, and a second sighting is
					// skipped.
					if (!appendedPairs.Add(edgePairKey))
					{
						continue;
					}

					AdaptiveWallTrackSpan span = new AdaptiveWallTrackSpan();
					span.Start = startSample.Site;
					span.End = endSample.Site;
					span.WallSlotIndex = wallSlotIndex;
					span.UseDualProgressPolyline = false;
					span.CellIdentity = startSample.Placement.CellIdentity;
					span.ScreenIndex = startSample.Placement.ScreenIndex;
					span.StartNodeIndex = nodeIndex;
					span.EndNodeIndex = nodeIndex;
					span.StartPreferredEdgeId = startSample.PreferredEdgeId;
					span.EndPreferredEdgeId = endSample.PreferredEdgeId;
					span.SitePairKey = BuildSitePairKey(halfEdge.Site.Id, adjacentHalfEdge.Site.Id);
					span.HalfEdgeIndex = halfEdge.HalfEdgeIndex;
					span.ConnectionKind = ConnectionKind.Medial;
					spans.Add(span);
				}
			}
		}

		/// <summary>
		/// Indexes only complete wall lines, filing each span's start sample under its start node
		/// and its end sample under its end node; AddSpanSamples fills the list for each key.
		/// </summary>
		private static Dictionary<(int nodeIndex, int halfEdgeIndex, int wallSlotIndex), List<MedialPoint>> IndexSpansByKey(
			IEnumerable<AdaptiveWallTrackSpan> spans)
		{
			var samplesByKey =
				new Dictionary<(int nodeIndex, int halfEdgeIndex, int wallSlotIndex), List<MedialPoint>>();

			foreach (AdaptiveWallTrackSpan span in spans.Where(candidate => candidate.IsCompleteWallLine()))
			{
				AddSpanSamples(span, true, span.StartNodeIndex, samplesByKey);
				AddSpanSamples(span, false, span.EndNodeIndex, samplesByKey);
			}

			return samplesByKey;
		}

		private static bool TryFindUniqueSample(
			IReadOnlyDictionary<(int nodeIndex, int halfEdgeIndex, int wallSlotIndex), List<MedialPoint>> samplesByKey,
			int nodeIndex,
			int halfEdgeIndex,
			int wallSlotIndex,
			out MedialPoint sample)
		{
			// The out value is left at its default whenever false is returned.
			sample = default(MedialPoint);
			if (!samplesByKey.TryGetValue((nodeIndex, halfEdgeIndex, wallSlotIndex), out List<MedialPoint> samples))
			{
				return false;
			}

			// Samples sharing a preferred edge collapse to the first one, so preferred edges [4,
			// 4] count as unique but [4, 6] fail.
			List<MedialPoint> deduplicated = samples
				.GroupBy(candidate => candidate.PreferredEdgeId)
				.Select(group => group.First())
				.ToList();
			if (deduplicated.Count != 1)
			{
				return false;
			}

			sample = deduplicated[0];
			return true;
		}

		/// <summary>
		/// Links the spans on the two half-edges that bound a node sector into one
		/// connecting span per wall slot.
		/// </summary>
		private static void AppendBoundarySpans(
			List<AdaptiveWallTrackSpan> spans,
			AdaptiveWallSkeletalGraph graph,
			AdaptiveWallPlannerOptions options)
		{
			// Counts sectors whose two sides share a preferred edge, and this count replaces the
			// graph's value at the end.
			int sameEdgeSectorCount = 0;
			Dictionary<(int nodeIndex, int halfEdgeIndex, int wallSlotIndex), List<MedialPoint>> samplesByKey =
				IndexSpansByKey(spans);
			// Only valid sectors are used, and they are taken in sector-index order so the output
			// is deterministic.
			IEnumerable<AdaptiveWallSkeletalNodeSector> sortedSectors = graph.NodeSectors
				.Where(sector => sector.IsValid)
				.OrderBy(sector => sector.SectorIndex);

			foreach (AdaptiveWallSkeletalNodeSector sector in sortedSectors)
			{
				AdaptiveWallSkeletalNode node = graph.Nodes[sector.NodeIndex];
				if (!node.IsJunction || graph.ExcludedNodeIdentities.Contains(node.NodeIdentity))
				{
					continue;
				}

				// Structural and site-reach checks run once per sector, before any wall slot is
				// tried.
				if (!IsSectorBoundaryValid(graph, sector))
				{
					continue;
				}

				for (int wallSlotIndex = 0; wallSlotIndex < options.WallCount; wallSlotIndex++)
				{
					// The end of the sector is the half-edge after the outgoing one, while the
					// start is the sector's outgoing half-edge.
					int nextHalfEdgeIndex = graph.HalfEdges[sector.OutgoingHalfEdgeIndex].NextHalfEdgeIndex;
					if (!TryFindUniqueSample(samplesByKey, node.NodeIndex, sector.OutgoingHalfEdgeIndex, wallSlotIndex, out MedialPoint startSample))
					{
						continue;
					}

					if (!TryFindUniqueSample(samplesByKey, node.NodeIndex, nextHalfEdgeIndex, wallSlotIndex, out MedialPoint endSample))
					{
						continue;
					}

					// Both sides on the same preferred edge need no connecting span, so they are
					// only counted.
					if (startSample.PreferredEdgeId == endSample.PreferredEdgeId)
					{
						sameEdgeSectorCount++;
						continue;
					}

					// As in the medial pass, a boundary span never crosses a cell or screen.
					if (startSample.Placement.CellIdentity != endSample.Placement.CellIdentity
						|| startSample.Placement.ScreenIndex != endSample.Placement.ScreenIndex)
					{
						continue;
					}

					AdaptiveWallTrackSpan span = new AdaptiveWallTrackSpan();
					span.Start = startSample.Site;
					span.End = endSample.Site;
					span.WallSlotIndex = wallSlotIndex;
					span.UseDualProgressPolyline = false;
					span.CellIdentity = startSample.Placement.CellIdentity;
					span.ScreenIndex = startSample.Placement.ScreenIndex;
					span.StartNodeIndex = node.NodeIndex;
					span.EndNodeIndex = node.NodeIndex;
					span.Direction = DirectionKind.None;
					span.StartPreferredEdgeId = startSample.PreferredEdgeId;
					span.EndPreferredEdgeId = endSample.PreferredEdgeId;
					span.SitePairKey = BuildSitePairKey(
						graph.HalfEdges[sector.OutgoingHalfEdgeIndex].Site.Id,
						graph.HalfEdges[nextHalfEdgeIndex].Site.Id);
					span.SectorIndex = sector.SectorIndex;
					span.ConnectionKind = ConnectionKind.Boundary;
					spans.Add(span);
				}
			}

			// This is written even when zero, overwriting whatever the graph held before.
			graph.SameEdgeSectorCount = sameEdgeSectorCount;
		}

		private static bool IsSectorBoundaryValid(
			AdaptiveWallSkeletalGraph graph,
			AdaptiveWallSkeletalNodeSector sector)
		{
			// The sector must be bounded and its outgoing half-edge index must fall inside the
			// half-edge list.
			if (!sector.IsBounded
				|| sector.OutgoingHalfEdgeIndex < 0
				|| sector.OutgoingHalfEdgeIndex >= graph.HalfEdges.Count)
			{
				return false;
			}

			AdaptiveWallSkeletalHalfEdge halfEdge = graph.HalfEdges[sector.OutgoingHalfEdgeIndex];
			// The next half-edge must also exist, because its site is the sector's end.
			if (halfEdge.NextHalfEdgeIndex < 0 || halfEdge.NextHalfEdgeIndex >= graph.HalfEdges.Count)
			{
				return false;
			}

			AdaptiveWallBoundarySite startSite = halfEdge.Site;
			AdaptiveWallBoundarySite endSite = graph.HalfEdges[halfEdge.NextHalfEdgeIndex].Site;
			// Both half-edges must sit on one shared, non-negative site id, and both positions
			// must be non-negative.
			if (startSite.Id < 0
				|| startSite.Id != endSite.Id
				|| startSite.Position < 0
				|| endSite.Position < 0)
			{
				return false;
			}

			// A site with no recorded depth, or a depth of 1 or less, is rejected.
			if (!graph.SiteDepthById.TryGetValue(startSite.Id, out int siteDepth) || siteDepth <= 1)
			{
				return false;
			}

			IEnumerable<int> startNeighborIds = startSite.NeighborSiteIds;
			IEnumerable<int> endNeighborIds = endSite.NeighborSiteIds;
			// The sector is valid if any start-side neighbour is within reach of the end-side
			// neighbours at the site's depth; an empty start neighbour list gives false.
			return startNeighborIds.Any(siteId => IsWithinReach(siteId, endNeighborIds, siteDepth));
		}
	}
}
