/*
 * Picks, for each contact slice and cell, the best candidate in a per-layer candidate table and
 * walks its chain of previous anchors into a route of per-layer entries. It also builds and caches
 * fillable nodes per grid cell, merges routes into one shell and hole set per region layer, and
 * flags routes whose layers stop overlapping. BuildRegion writes into the region's node map and
 * rejected set, so later calls for the same cell return the cached node or null. BuildParts and
 * CollectFlaggedIds use each entry's layer as an index into the region and part lists, so those
 * layers must lie within those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
public static partial class SupportHelper
{
	/// <summary>
	/// Returns null when the slice is not anchored and the cell has no link, or when no searched
	/// cell has a candidate; otherwise the route runs from the start of the chain up to the chosen
	/// candidate.
	/// </summary>
	private static SupportHelper.KeyedRegionGroup BuildRoute(SupportHelper.ContactSliceInfo slice, SupportHelper.Cell2 cell, SupportHelper.FillIndex index, System.Threading.CancellationToken cancellationToken)
	{
			// The best cell, its candidate and its measured distance so far; a new candidate
			// replaces them only when IsBetter returns true.
			SupportHelper.Cell2 result = default(SupportHelper.Cell2);
			SupportHelper.Candidate best = null;
			long num = 0L;
			System.Collections.Generic.Dictionary<SupportHelper.Cell2, SupportHelper.Candidate> dictionary = SingletonHolder0377.GetCandidateLayers(index)[SingletonHolder0188.GetLayerIndex(slice)];
			IEnumerable<SupportHelper.Cell2> enumerable;
			if (SingletonHolder0138.IsAnchored(slice))
			{
				// Anchored slices search the cell itself plus its neighbours, with duplicates
				// removed, ordered by two stamps; this order decides which candidate is met first
				// and so kept when IsBetter does not prefer a later one.
				enumerable = System.Linq.Enumerable.ThenBy<SupportHelper.Cell2, long>(System.Linq.Enumerable.OrderBy<SupportHelper.Cell2, long>(System.Linq.Enumerable.Distinct<SupportHelper.Cell2>(System.Linq.Enumerable.Concat<SupportHelper.Cell2>(new SupportHelper.Cell2[]
				{
					cell
				}, SingletonHolder0357.GetNeighbours(cell))), SupportHelper.DelegateCache2.NodeKeyCost15 ??= new System.Func<SupportHelper.Cell2, long>(SupportHelper.DelegateCache2.Instance.ReadWuPrimaryStamp)), SupportHelper.DelegateCache2.SecondaryStampKey ??= new System.Func<SupportHelper.Cell2, long>(SupportHelper.DelegateCache2.Instance.ReadWuSecondaryStamp));
			}
			else
			{
				SupportHelper.Cell2 value;
				// A non-anchored slice without an entry in the link table for its layer has
				// nothing to search.
				if (!SingletonHolder0587.GetLinkLayers(index)[SingletonHolder0188.GetLayerIndex(slice)].TryGetValue(cell, out value))
				{
					return null;
				}
				enumerable = SingletonHolder0667.GetLinkedCells(value);
			}
			foreach (SupportHelper.Cell2 candidateCell in enumerable)
			{
				cancellationToken.ThrowIfCancellationRequested();
				SupportHelper.Candidate candidate;
				if (dictionary.TryGetValue(candidateCell, out candidate))
				{
					// For anchored slices, a candidate is usable only if its node's area overlaps
					// the slice's contact area.
					if (SingletonHolder0138.IsAnchored(slice) && !SingletonHolder0417.Overlaps(SingletonHolder0407.GetArea(SingletonHolder0397.GetNode(candidate)), SingletonHolder0198.GetContactArea(slice)))
					{
						continue;
					}
					long num2 = SingletonHolder0677.Measure(cell, candidateCell);
					// The first usable candidate is taken without comparison, because there is
					// nothing to compare it against yet.
					if (best == null || SingletonHolder0687.IsBetter(candidateCell, candidate, num2, result, best, num))
					{
						result = candidateCell;
						best = candidate;
						num = num2;
					}
				}
			}
			if (best == null)
			{
				return null;
			}
			// Entries are gathered from the chosen candidate backwards along its previous anchors.
			List<SupportHelper.RegionEntry> list = new List<SupportHelper.RegionEntry>();
			SupportHelper.Anchor value2 = new SupportHelper.Anchor(SingletonHolder0188.GetLayerIndex(slice), result);
			HashSet<SupportHelper.Anchor> hashSet = new HashSet<SupportHelper.Anchor>();
			for (;;)
			{
				cancellationToken.ThrowIfCancellationRequested();
				// A repeated anchor means the previous links form a cycle; without this check the
				// loop would never end.
				if (!hashSet.Add(value2))
				{
					throw new System.InvalidOperationException("CIRCULAR LINKS");
				}
				// The anchor's layer and cell must exist in the candidate tables, or the
				// dictionary indexer throws.
				SupportHelper.Candidate current = SingletonHolder0377.GetCandidateLayers(index)[SingletonHolder0697.GetLayer(ref value2)][SingletonHolder0657.GetCell(ref value2)];
				SupportHelper.RegionEntry entry = SingletonHolder0707.Create();
				SingletonHolder0717.SetLayer(entry, SingletonHolder0697.GetLayer(ref value2));
				SingletonHolder0727.SetNode(entry, SingletonHolder0397.GetNode(current));
				list.Add(entry);
				// A lower node adds a second entry one layer below the current anchor's layer.
				if (SingletonHolder0737.GetLowerNode(current) != null)
				{
					SupportHelper.RegionEntry lowerEntry = SingletonHolder0707.Create();
					SingletonHolder0717.SetLayer(lowerEntry, SingletonHolder0697.GetLayer(ref value2) - 1);
					SingletonHolder0727.SetNode(lowerEntry, SingletonHolder0737.GetLowerNode(current));
					list.Add(lowerEntry);
				}
				SupportHelper.Anchor? previous = SingletonHolder0647.GetPrevious(current);
				if (previous == null)
				{
					break;
				}
				value2 = previous.Value;
			}
			// Reversing puts the chain's start first: anchors on layers 5 then 4, with a lower
			// node on layer 5, give 5, 4 (lower), 4, which becomes 4, 4 (lower), 5.
			list.Reverse();
			SupportHelper.KeyedRegionGroup route = SingletonHolder0747.Create();
			SingletonHolder0757.SetKey(route, SingletonHolder0148.GetKey(slice));
			// The route keeps the requested cell, not the cell of the chosen candidate.
			SingletonHolder0767.SetCell(route, cell);
			SingletonHolder0777.SetEntries(route, list);
			return route;
	}

	/// <summary>
	/// Returns true when candidate1 ranks before candidate2 by Compare; on a tie, when its distance
	/// is smaller; then when its end coordinate is smaller; then when its start coordinate is
	/// smaller. With equal rank, distances 3 and 3, and ends 2 and 2, starts 1 and 4 give true.
	/// Fully equal inputs give false.
	/// </summary>
	private static bool IsBetterCandidate(SupportHelper.Cell2 cell1, SupportHelper.Candidate candidate1, long num, SupportHelper.Cell2 cell2, SupportHelper.Candidate candidate2, long num2)
	{
			int num3 = SingletonHolder0637.Compare(candidate1, candidate2);
			int result;
			if (num3 != 0)
			{
				result = ((num3 < 0) ? 1 : 0);
			}
			else
			{
				int num4 = num.CompareTo(num2);
				if (num4 != 0)
				{
					result = ((num4 < 0) ? 1 : 0);
				}
				else
				{
					int num5 = RangeEndReader.Read(ref cell1).CompareTo(RangeEndReader.Read(ref cell2));
					result = ((num5 == 0) ? ((RangeStartReader.Read(ref cell1) < RangeStartReader.Read(ref cell2)) ? 1 : 0) : ((num5 < 0) ? 1 : 0));
				}
			}
			return result != 0;
	}

	/// <summary>
	/// Returns null for a cell outside the snapshot or one already rejected. Otherwise it returns
	/// the region's cached node, or builds, caches and returns a new node for that cell.
	/// </summary>
	private static SupportHelper.FillNode BuildRegion(SupportHelper.FillRegion region, SupportHelper.Cell2 cell, GridSettings grid, SupportHelper.AreaLayerSnapshot snapshot, System.Threading.CancellationToken cancellationToken)
	{
			cancellationToken.ThrowIfCancellationRequested();
			if (!SingletonHolder0337.Contains(snapshot, cell))
			{
				return null;
			}
			SupportHelper.FillNode node;
			if (SingletonHolder0787.GetNodes(region).TryGetValue(cell, out node))
			{
				return node;
			}
			// The rejected set keeps a cell that failed once from being rebuilt on every call.
			if (SingletonHolder0797.GetRejected(region).Contains(cell))
			{
				return null;
			}
			List<List<List<ScaledPoint>>> list = SingletonHolder0807.BuildCellArea(cell, grid);
			// The cell area is combined with the snapshot clip when one exists, then offset by the
			// region's offset.
			if (SingletonHolder0068.HasClip(snapshot))
			{
				list = LayerListCombiner.Combine(list, SingletonHolder0078.GetClip(snapshot));
			}
			list = Holder1952.ApplyBooleanArea(list, SingletonHolder0347.GetOffset(region), ConstantProvider.GetConstant(2), false, false);
			List<List<List<ScaledPoint>>> list2 = new List<List<List<ScaledPoint>>>();
			List<List<List<ScaledPoint>>> list3 = new List<List<List<ScaledPoint>>>();
			// Each piece is kept as a shell only when its segment buckets are valid and yield at
			// least one hole; the holes of all kept pieces are unioned.
			foreach (List<List<ScaledPoint>> current in list)
			{
				cancellationToken.ThrowIfCancellationRequested();
				SegmentGroups.SegmentBuckets buckets = SingletonHolder0847.Create(current, SliceStepReader.Read(ref grid), SingletonHolder0817.GetSpacing(ref grid), SliceLimitReader.Read(ref grid), SingletonHolder0827.GetWidth(region), SingletonHolder0837.GetTolerance(ref grid), cancellationToken);
				if (SingletonHolder0857.IsValid(buckets, SliceStepReader.Read(ref grid), cancellationToken))
				{
					List<List<List<ScaledPoint>>> list4 = SingletonHolder0867.GetHoles(buckets, SliceStepReader.Read(ref grid), cancellationToken);
					cancellationToken.ThrowIfCancellationRequested();
					if (list4.TrueAny<List<List<ScaledPoint>>>())
					{
						list2.Add(current);
						list3 = Holder1632.Union(list3, list4, false);
					}
				}
			}
			// A cell with no kept shell or no hole is recorded as rejected.
			if (!list2.TrueAny<List<List<ScaledPoint>>>() || !list3.TrueAny<List<List<ScaledPoint>>>())
			{
				SingletonHolder0797.GetRejected(region).Add(cell);
				return null;
			}
			SupportHelper.FillNode result = SingletonHolder0877.Create();
			SingletonHolder0887.SetCell(result, cell);
			SingletonHolder0897.SetShells(result, list2);
			SingletonHolder0907.SetHoles(result, list3);
			// Caching the node makes later calls for this cell return this same instance.
			SingletonHolder0787.GetNodes(region)[cell] = result;
			return result;
	}

	/// <summary>
	/// Produces one part per region, in region order, so part i belongs to list[i].
	/// </summary>
	private static List<SupportHelper.PairedAreaLayers> BuildParts(IReadOnlyList<SupportHelper.FillRegion> list, IReadOnlyCollection<SupportHelper.KeyedRegionGroup> enumerable, GridSettings grid, SupportHelper.AreaLayerSnapshot snapshot, System.Threading.CancellationToken cancellationToken)
	{
			var enumerable2 = System.Linq.Enumerable.Range(0, list.Count);
			// One node map per region index, filled from every route entry on that layer.
			List<Dictionary<SupportHelper.Cell2, SupportHelper.FillNode>> dictionaryList = System.Linq.Enumerable.ToList<Dictionary<SupportHelper.Cell2, SupportHelper.FillNode>>(System.Linq.Enumerable.Select<int, Dictionary<SupportHelper.Cell2, SupportHelper.FillNode>>(enumerable2, SupportHelper.DelegateCache2.NodeBucketMap ??= new Func<int, Dictionary<SupportHelper.Cell2, SupportHelper.FillNode>>(SupportHelper.DelegateCache2.Instance.CreateWuNodeMap)));
			foreach (SupportHelper.KeyedRegionGroup current in enumerable)
			{
				cancellationToken.ThrowIfCancellationRequested();
				using (List<SupportHelper.RegionEntry>.Enumerator enumerator2 = SingletonHolder0917.GetEntries(current).GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						SupportHelper.RegionEntry current2 = enumerator2.Current;
						// Keying by the node's cell means routes that share a cell on a layer
						// contribute it once, the last written node winning.
						dictionaryList[SingletonHolder0927.GetLayer(current2)][SingletonHolder0947.GetCell(SingletonHolder0937.GetNode(current2))] = SingletonHolder0937.GetNode(current2);
					}
				}
			}
			List<SupportHelper.PairedAreaLayers> list2 = new List<SupportHelper.PairedAreaLayers>(list.Count);
			int num = 0;
			while (num < list.Count)
			{
				cancellationToken.ThrowIfCancellationRequested();
				List<List<List<ScaledPoint>>> list3 = new List<List<List<ScaledPoint>>>();
				// Each node's shells get the same clip and offset as in BuildRegion before being
				// unioned into the layer's shell area.
				foreach (SupportHelper.FillNode current3 in dictionaryList[num].Values)
				{
					List<List<List<ScaledPoint>>> list4 = SingletonHolder0957.GetShells(current3);
					if (SingletonHolder0068.HasClip(snapshot))
					{
						list4 = LayerListCombiner.Combine(list4, SingletonHolder0078.GetClip(snapshot));
					}
					list4 = Holder1952.ApplyBooleanArea(list4, SingletonHolder0347.GetOffset(list[num]), ConstantProvider.GetConstant(2), false, false);
					list3 = Holder1632.Union(list3, list4, false);
				}
				List<List<List<ScaledPoint>>> list5 = new List<List<List<ScaledPoint>>>();
				// Base area pieces are added only when there are shells, and only the pieces that
				// overlap them.
				if (list3.TrueAny<List<List<ScaledPoint>>>())
				{
					List<List<List<ScaledPoint>>> list6 = SingletonHolder0967.GetBaseArea(list[num]);
					if (SingletonHolder0068.HasClip(snapshot))
					{
						list6 = LayerListCombiner.Combine(list6, SingletonHolder0078.GetClip(snapshot));
					}
					list6 = Holder1952.ApplyBooleanArea(list6, SingletonHolder0347.GetOffset(list[num]), ConstantProvider.GetConstant(2), false, false);
					foreach (List<List<ScaledPoint>> current4 in list6)
					{
						cancellationToken.ThrowIfCancellationRequested();
						// Wrapping one piece in its own list tests that piece alone for overlap.
						List<List<List<ScaledPoint>>> list7 = new List<List<List<ScaledPoint>>> { current4 };
						if (SingletonHolder0417.Overlaps(list7, list3))
						{
							list5.Add(current4);
						}
					}
				}
				List<List<List<ScaledPoint>>> merged = Holder1632.Union(list3, list5, false);
				List<List<List<ScaledPoint>>> list8 = new List<List<List<ScaledPoint>>>();
				List<List<List<ScaledPoint>>> list9 = new List<List<List<ScaledPoint>>>();
				foreach (List<List<ScaledPoint>> current5 in merged)
				{
					cancellationToken.ThrowIfCancellationRequested();
					SegmentGroups.SegmentBuckets buckets = SingletonHolder0847.Create(current5, SliceStepReader.Read(ref grid), SingletonHolder0817.GetSpacing(ref grid), SliceLimitReader.Read(ref grid), SingletonHolder0827.GetWidth(list[num]), SingletonHolder0837.GetTolerance(ref grid), cancellationToken);
					// Unlike BuildRegion, a piece must also not be empty by its buckets to be
					// kept.
					if (SingletonHolder0857.IsValid(buckets, SliceStepReader.Read(ref grid), cancellationToken) && !SingletonHolder0977.IsEmpty(buckets, SliceStepReader.Read(ref grid), cancellationToken))
					{
						List<List<List<ScaledPoint>>> list10 = SingletonHolder0867.GetHoles(buckets, SliceStepReader.Read(ref grid), cancellationToken);
						cancellationToken.ThrowIfCancellationRequested();
						if (list10.TrueAny<List<List<ScaledPoint>>>())
						{
							list8.Add(current5);
							list9 = Holder1632.Union(list9, list10, false);
						}
					}
				}
				// A part is added even when it has no shells or holes, which keeps part indexes
				// aligned with the region list.
				SupportHelper.PairedAreaLayers part = SingletonHolder0987.Create();
				SingletonHolder0997.SetShells(part, list8);
				SingletonHolder1007.SetHoles(part, list9);
				list2.Add(part);
				num++;
			}
			return list2;
	}

	/// <summary>
	/// Returns the ids of routes that break: an entry whose combined area is empty or misses the
	/// previous entry's, or an anchored route whose last matching entry misses the contact area.
	/// </summary>
	private static HashSet<int> CollectFlaggedIds(IReadOnlyCollection<SupportHelper.KeyedRegionGroup> enumerable, IReadOnlyDictionary<int, SupportHelper.ContactSliceInfo> dictionary, IReadOnlyList<SupportHelper.PairedAreaLayers> list, System.Threading.CancellationToken cancellationToken)
	{
			HashSet<int> hashSet = new HashSet<int>();
			foreach (SupportHelper.KeyedRegionGroup current in enumerable)
			{
				// The previous area is reset per route, so the first entry only has to be
				// non-empty.
				List<List<List<ScaledPoint>>> previous = null;
				cancellationToken.ThrowIfCancellationRequested();
				SupportHelper.Selection selection = SingletonHolder1017.Create();
				using (IEnumerator<SupportHelper.RegionEntry> enumerator2 = SingletonHolder0917.GetEntries(current).OrderBy(SupportHelper.DelegateCache2.QueueItemKey ??= new System.Func<SupportHelper.RegionEntry, int>(SupportHelper.DelegateCache2.Instance.GetXqValue)).GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						SupportHelper.RegionEntry current2 = enumerator2.Current;
						// Each entry's node shells are combined with the union of the part on the
						// entry's layer.
						List<List<List<ScaledPoint>>> list2 = LayerListCombiner.Combine(SingletonHolder1027.GetUnion(list[SingletonHolder0927.GetLayer(current2)]), SingletonHolder0957.GetShells(SingletonHolder0937.GetNode(current2)));
						if (list2.TrueAny<List<List<ScaledPoint>>>() && (previous == null || SingletonHolder0417.Overlaps(list2, previous)))
						{
							previous = list2;
						}
						else
						{
							hashSet.Add(SingletonHolder1037.GetId(current));
							// The first break flags the route, and the rest of its entries are
							// skipped.
							break;
						}
					}
				}
				// The slice is written into the selection before Last calls its Matches; only
				// unflagged routes with an anchored slice are checked here.
				if (!hashSet.Contains(SingletonHolder1037.GetId(current)) && dictionary.TryGetValue(SingletonHolder1037.GetId(current), out selection.Slice) && SingletonHolder0138.IsAnchored(selection.Slice))
				{
					// Last throws InvalidOperationException when no entry matches.
					SupportHelper.RegionEntry last = SingletonHolder0917.GetEntries(current).Last(new System.Func<SupportHelper.RegionEntry, bool>(selection.Matches));
					if (!SingletonHolder0417.Overlaps(LayerListCombiner.Combine(SingletonHolder1027.GetUnion(list[SingletonHolder0927.GetLayer(last)]), SingletonHolder0957.GetShells(SingletonHolder0937.GetNode(last))), SingletonHolder0198.GetContactArea(selection.Slice)))
					{
						hashSet.Add(SingletonHolder1037.GetId(current));
					}
				}
			}
			return hashSet;
	}

	private static long ManhattanDistance(SupportHelper.Cell2 p1, SupportHelper.Cell2 p2)
	{
			// Sums the absolute differences of start and end coordinates: (3,5) and (4,3) give 1 +
			// 2 = 3; checked makes an overflowing sum throw OverflowException instead of wrapping.
			return checked(Math.Abs(RangeStartReader.Read(ref p1) - RangeStartReader.Read(ref p2)) + Math.Abs(RangeEndReader.Read(ref p1) - RangeEndReader.Read(ref p2)));
	}
}
}
