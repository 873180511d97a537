/*
 * Turns per-slice fill regions into contact groups and picks a connected set of cells to keep
 * around them. BuildFillGroups makes one group per polygon of each region, then adds a one-cell
 * group for each remaining unclaimed cell that passes a filter against the next slice's cells.
 * FindMinimumCut collects region and group cells that pass cuza on the snapshot, layers a
 * reachable area breadth-first from its edge, follows parent links back out from the collected
 * cells, and keeps the parts connected to them.
 */
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Groups come out in build order: polygon groups slice by slice, then single-cell groups; the
    /// index in regions is stored as the slice index.
    /// </summary>
    private static List<ContactSliceInfo> BuildFillGroups(IReadOnlyList<FillRegion> regions, GridSettings settings, CancellationToken ct)
    {
        var state = new FillState();
        var groups = new List<ContactSliceInfo>();
        // Slice index and cell pairs already used by a polygon group, so the second pass makes no
        // single-cell group for them.
        var claimed = new HashSet<(int SliceIdx, Cell2 Cell)>();
        // One counter for both passes keeps ids unique and consecutive; e.g. three polygon groups
        // take 0 to 2 and the first single-cell group gets 3.
        var nextId = 0;
        state.baot = regions;
        for (state.baou = 0; state.baou < state.baot.Count; state.baou++)
        {
            ct.ThrowIfCancellationRequested();
            foreach (var polygon in SingletonHolder0248.cuyi(state.baot[state.baou]))
            {
                ct.ThrowIfCancellationRequested();
                var cells = SingletonHolder0048.cuwu(new List<List<List<ScaledPoint>>>(1) { polygon }, settings, ct);
                var candidates = cells.Where(state.baov ??= state.baow)
                    .OrderBy(DelegateCache2.NodeKeyCost1 ??= DelegateCache2.Instance.ReadWuPrimaryOrder)
                    .ThenBy(DelegateCache2.NodeKeyCost2 ??= DelegateCache2.Instance.ReadWuSecondaryOrder)
                    .ToList();
                // If the filter leaves nothing, all cells are used instead; only a polygon with no
                // cells is skipped below, and it takes no id.
                if (candidates.Count == 0)
                {
                    candidates = cells
                        .OrderBy(DelegateCache2.NodeKeyCost3 ??= DelegateCache2.Instance.ReadWuPrimaryRank)
                        .ThenBy(DelegateCache2.NodeKeyCost4 ??= DelegateCache2.Instance.ReadWuSecondaryRank)
                        .ToList();
                }
                if (candidates.Count == 0)
                {
                    continue;
                }
                var group = new ContactSliceInfo();
                SingletonHolder0268.cuym(group, nextId++);
                SingletonHolder0278.cuyo(group, state.baou);
                SingletonHolder0288.cuyq(group, candidates);
                SingletonHolder0298.cuys(group, new List<List<List<ScaledPoint>>>(1) { polygon });
                groups.Add(group);
                foreach (var item in candidates)
                {
                    claimed.Add((state.baou, item));
                }
            }
        }
        for (var j = 0; j < state.baot.Count; j++)
        {
            var seen = new SeenFilterContext();
            ct.ThrowIfCancellationRequested();
            // Cells are compared with the next slice's cells; the last slice has no next one, so
            // it gets an empty set.
            seen.Seen = (j + 1 < state.baot.Count) ? SingletonHolder0317.cuyw(state.baot[j + 1]) : new HashSet<Cell2>();
            var sliceCells = SingletonHolder0317.cuyw(state.baot[j]);
            var ordered = sliceCells.Where(seen.baoy ??= seen.baoz)
                .OrderBy(DelegateCache2.NodeKeyCost5 ??= DelegateCache2.Instance.ReadWuPrimaryIndex)
                .ThenBy(DelegateCache2.NodeKeyCost6 ??= DelegateCache2.Instance.ReadWuSecondaryIndex);
            foreach (var current in ordered)
            {
                // A cell claimed in another slice still counts as free here.
                if (claimed.Contains((j, current)))
                {
                    continue;
                }
                var group = new ContactSliceInfo();
                SingletonHolder0268.cuym(group, nextId++);
                SingletonHolder0278.cuyo(group, j);
                SingletonHolder0288.cuyq(group, new List<Cell2>(1) { current });
                groups.Add(group);
            }
        }
        return groups;
    }

    /// <summary>
    /// Returns an empty set when no region or group cell passes cuza; otherwise each returned cell
    /// is connected, through cuze neighbours, to one of those cells.
    /// </summary>
    private static HashSet<Cell2> FindMinimumCut(IReadOnlyList<FillRegion> regions, IReadOnlyCollection<ContactSliceInfo> groups, GridSettings settings, AreaLayerSnapshot snapshot, CancellationToken ct)
    {
        var cutState = new CutState();
        cutState.bapa = snapshot;
        var set = new HashSet<Cell2>();
        foreach (var region in regions)
        {
            ct.ThrowIfCancellationRequested();
            foreach (var current in SingletonHolder0317.cuyw(region))
            {
                if (SingletonHolder0337.cuza(cutState.bapa, current))
                {
                    set.Add(current);
                }
            }
        }
        foreach (var group in groups)
        {
            ct.ThrowIfCancellationRequested();
            foreach (var current2 in SingletonHolder0118.cuxi(group))
            {
                if (SingletonHolder0337.cuza(cutState.bapa, current2))
                {
                    set.Add(current2);
                }
            }
        }
        if (set.Count == 0)
        {
            return set;
        }
        var reachable = new HashSet<Cell2>();
        foreach (var region in regions)
        {
            ct.ThrowIfCancellationRequested();
            reachable.UnionWith(SingletonHolder0048.cuwu(SingletonHolder0347.cuzc(region), settings, ct));
        }
        // reachable is the union of cuwu cells for all regions, less those matched by bapb; the
        // layering walks only inside it.
        reachable.RemoveWhere(cutState.bapb);
        var pillarChildren = new Dictionary<Cell2, HashSet<Cell2>>();
        var pointHeights = new Dictionary<Cell2, int>();
        var pointsToVisit = new Queue<Cell2>();
        var boundary = reachable
            .OrderBy(DelegateCache2.NodeKeyCost7 ??= DelegateCache2.Instance.ReadWuPrimaryWeight)
            .ThenBy(DelegateCache2.NodeKeyCost8 ??= DelegateCache2.Instance.ReadWuSecondaryWeight);
        // Seeds are reachable cells with a neighbour outside reachable that passes cuza; they get
        // height 1 and link to those neighbours. The sort fixes the seed order, so queue order and
        // links are deterministic.
        foreach (var point in boundary)
        {
            ct.ThrowIfCancellationRequested();
            foreach (var neighbour in SingletonHolder0357.cuze(point))
            {
                if (reachable.Contains(neighbour) || !SingletonHolder0337.cuza(cutState.bapa, neighbour))
                {
                    continue;
                }
                if (!pillarChildren.TryGetValue(point, out var children))
                {
                    children = new HashSet<Cell2>();
                    pillarChildren.Add(point, children);
                }
                children.Add(neighbour);
                if (pointHeights.TryAdd(point, 1))
                {
                    pointsToVisit.Enqueue(point);
                }
            }
        }
        // Targets are collected cells inside reachable that are not already seeds.
        var pointsToSupport = new HashSet<Cell2>(set.Where(reachable.Contains));
        pointsToSupport.ExceptWith(pointHeights.Keys);
        // With no targets, a limit of 1 stops the loop at the first dequeued seed, so only seed
        // links exist.
        var heightLimit = pointsToSupport.Count == 0 ? 1 : int.MaxValue;
        while (pointsToVisit.Count > 0)
        {
            ct.ThrowIfCancellationRequested();
            var point = pointsToVisit.Dequeue();
            var height = pointHeights[point];
            // After the last target is found at height h, all points below h are still expanded,
            // so every equal-length parent of height-h cells is recorded; the loop ends at the
            // first height-h point. If a target is never reached, it runs until the queue empties.
            if (pointsToSupport.Count == 0 && height >= heightLimit)
            {
                break;
            }
            foreach (var current5 in SingletonHolder0357.cuze(point))
            {
                if (!reachable.Contains(current5) || !SingletonHolder0337.cuza(cutState.bapa, current5))
                {
                    continue;
                }
                // An overflowing height throws OverflowException rather than wrapping.
                var num = checked(height + 1);
                if (pointHeights.TryGetValue(current5, out var value))
                {
                    // A cell reached again at the same height gains another parent; it already has
                    // a pillarChildren entry, since every key added to pointHeights gets one.
                    // Longer paths are ignored.
                    if (value == num)
                    {
                        pillarChildren[current5].Add(point);
                    }
                }
                else
                {
                    pointHeights.Add(current5, num);
                    pillarChildren.Add(current5, new HashSet<Cell2> { point });
                    // Example: seed A has height 1; neighbour B gets height 2 and links to A; if B
                    // was the last target, heightLimit becomes 2.
                    if (pointsToSupport.Remove(current5) && pointsToSupport.Count == 0)
                    {
                        heightLimit = num;
                    }
                    pointsToVisit.Enqueue(current5);
                }
            }
        }
        // hashSet gains every cell reached by following links from the collected cells: down the
        // layers to a seed, then to the seed's outside neighbours.
        var hashSet = new HashSet<Cell2>(set);
        var hashSet2 = new HashSet<Cell2>();
        var values = set
            .OrderBy(DelegateCache2.NodeKeyCost9 ??= DelegateCache2.Instance.ReadWuPrimaryTime)
            .ThenBy(DelegateCache2.NodeKeyCost10 ??= DelegateCache2.Instance.ReadWuSecondaryTime);
        var result = new Queue<Cell2>(values);
        while (result.Count > 0)
        {
            ct.ThrowIfCancellationRequested();
            var point2 = result.Dequeue();
            // hashSet2 marks expanded cells, so a cell shared by several paths is followed once.
            if (hashSet2.Add(point2) && pillarChildren.TryGetValue(point2, out var value2))
            {
                var value3 = value2
                    .OrderBy(DelegateCache2.azys ??= DelegateCache2.Instance.ReadWuPrimarySpan)
                    .ThenBy(DelegateCache2.NodeKeyCost12 ??= DelegateCache2.Instance.ReadWuSecondarySpan);
                foreach (var item in value3)
                {
                    ct.ThrowIfCancellationRequested();
                    hashSet.Add(item);
                    result.Enqueue(item);
                }
            }
        }
        var result2 = new HashSet<Cell2>();
        var result3 = new Queue<Cell2>();
        // Flood fill over cuze neighbours from the collected cells, kept inside hashSet; parts of
        // hashSet not connected to a collected cell are dropped.
        foreach (var current6 in set)
        {
            if (hashSet.Contains(current6) && result2.Add(current6))
            {
                result3.Enqueue(current6);
            }
        }
        while (result3.Count > 0)
        {
            ct.ThrowIfCancellationRequested();
            foreach (var current7 in SingletonHolder0357.cuze(result3.Dequeue()))
            {
                if (hashSet.Contains(current7) && result2.Add(current7))
                {
                    result3.Enqueue(current7);
                }
            }
        }
        return result2;
    }
}
