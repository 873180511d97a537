/*
 * Builds a table for each fill region, layer by layer, that holds the best-ranked candidate for
 * each cell and links each candidate back to where it came from. BuildLayers carries each
 * candidate from the previous layer up to the same cell or to a neighbour and adds seed cells.
 * PropagateCosts then spreads candidates sideways within the layer in priority order, and
 * MatchNodes maps the region's own cells to nearby candidate cells. Every choice between two
 * candidates for one cell goes through TryUpdateCandidate and CompareCandidates, so that ranking
 * decides every kept entry. Layers must be built in index order, because each layer reads the one
 * before it from the FillIndex.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Returns a FillIndex where Layers[i] maps cells to the best Candidate for layers[i], and
        /// Ancestors[i] maps that region's cells to candidate cells. Only cells contained in
        /// generated are ever kept. Cancellation is checked throughout and throws
        /// OperationCanceledException.
        /// </summary>
        private static FillIndex BuildLayers(
            IReadOnlyList<FillRegion> layers, GridSettings settings,
            AreaLayerSnapshot snapshot, HashSet<Cell2> generated,
            bool isUseTempUnit, CancellationToken ct)
        {
            var index = new FillIndex();

            for (var layerIndex = 0; layerIndex < layers.Count; layerIndex++)
            {
                ct.ThrowIfCancellationRequested();

                var currentLayer = layers[layerIndex];
                var nextLayer = new Dictionary<Cell2, Candidate>();

                if (layerIndex > 0)
                {
                    // The previous layer's graph is already finished here, because graphs are
                    // appended in layer order.
                    var previousGraph = index.Layers[layerIndex - 1];

                    foreach (var (parentUnitId, parentNodeData) in previousGraph)
                    {
                        ct.ThrowIfCancellationRequested();

                        // A parent may move straight up to its own cell or sideways to one of its
                        // neighbours. A sideways move costs one Lateral.
                        foreach (var childUnitId in new[] { parentUnitId }.Concat(parentUnitId.GetNeighbors()))
                        {
                            if (!generated.Contains(childUnitId))
                                continue;

                            var childConnectors = currentLayer.GetConnectors(childUnitId, settings, snapshot, ct);
                            if (childConnectors == null)
                                continue;

                            if (!AngleHelper.IsLowerThanAngle(parentNodeData.MaxExtendedDepth.GetAngle(), childConnectors.GetAngle()))
                                continue;

                            FillNode? parentConnector = null;
                            // A sideways move also needs connectors at the target cell in the
                            // previous layer. The angle chain from parent to previous-layer target
                            // to current target must pass each IsLowerThanAngle check.
                            if (childUnitId != parentUnitId)
                            {
                                parentConnector = layers[layerIndex - 1].GetConnectors(childUnitId, settings, snapshot, ct);
                                if (parentConnector == null || !AngleHelper.IsLowerThanAngle(parentNodeData.MaxExtendedDepth.GetAngle(), parentConnector.GetAngle()))
                                    continue;
                                if (!AngleHelper.IsLowerThanAngle(parentConnector.GetAngle(), childConnectors.GetAngle()))
                                    continue;
                            }

                            // Dist and IsUseTempUnit are inherited, so a candidate keeps the
                            // values of the seed it descends from. Anchor points back to the
                            // parent cell in the previous layer.
                            var childNodeData = new Candidate
                            {
                                MaxExtendedDepth = childConnectors,
                                FromParent = parentConnector,
                                Costs = AddCosts(parentNodeData.Costs, currentLayer, childUnitId, childUnitId != parentUnitId),
                                Anchor = new Anchor(layerIndex - 1, parentUnitId),
                                Dist = parentNodeData.Dist,
                                IsUseTempUnit = parentNodeData.IsUseTempUnit
                            };

                            TryUpdateCandidate(nextLayer, childUnitId, childNodeData);
                        }
                    }
                }

                var seeds = new List<(Cell2, bool)>();
                // Layer 0 is seeded with every generated cell that has connectors. Later layers
                // get seeds only when isUseTempUnit is set, and then only for cells that are new
                // in this layer. Those seeds are flagged true, which makes them outrank inherited
                // candidates.
                if (layerIndex == 0)
                {
                    seeds.AddRange(FilterResolvable(currentLayer, generated, settings, snapshot, ct).Select(x => (x, false)));
                }
                else if (isUseTempUnit)
                {
                    var previousCells = layers[layerIndex - 1].Cells;
                    seeds.AddRange(currentLayer.Cells.Where(x => !previousCells.Contains(x)).Select(x => (x, true)));
                }

                foreach (var (seedId, isSeedNew) in seeds)
                {
                    ct.ThrowIfCancellationRequested();

                    if (!generated.Contains(seedId))
                        continue;

                    var seedConnectors = currentLayer.GetConnectors(seedId, settings, snapshot, ct);
                    if (seedConnectors == null)
                        continue;

                    // Seeds have no Anchor, and their Dist is the layer they start on. Outside can
                    // be 1 only for a layer 0 seed, because later-layer seeds come from the
                    // region's own cells.
                    var seedNodeData = new Candidate
                    {
                        MaxExtendedDepth = seedConnectors,
                        Costs = new CostPair(currentLayer.Cells.Contains(seedId) ? 0 : 1, 0),
                        Dist = layerIndex,
                        IsUseTempUnit = isSeedNew
                    };

                    // A seed replaces a carried candidate only if it ranks strictly ahead of it.
                    TryUpdateCandidate(nextLayer, seedId, seedNodeData);
                }

                // Spreading runs after both carried and seeded candidates are in place, so it can
                // start from all of them.
                PropagateCosts(nextLayer, currentLayer, layerIndex, settings, snapshot, generated, ct);

                index.Layers.Add(nextLayer);
                index.Ancestors.Add(MatchNodes(nextLayer, generated, currentLayer.Cells, ct));
            }

            return index;
        }
        /// <summary>
        /// Spreads candidates to neighbouring cells within one layer with a best-first search over
        /// a priority queue. Each improvement is written back into graph in place. An empty graph
        /// returns at once.
        /// </summary>
        private static void PropagateCosts(Dictionary<Cell2, Candidate> graph, FillRegion region, int layerIndex, GridSettings settings, AreaLayerSnapshot snapshot, IReadOnlySet<Cell2> generated, CancellationToken ct)
        {
            if (graph.Count == 0)
                return;

            var queue = new PriorityQueue<Cell2, (int, int, int, int, long, long)>();

            foreach (var (unitId, node) in graph)
            {
                queue.Enqueue(unitId, GetQueueKey(unitId, node));
            }

            var visited = new HashSet<Cell2>();

            while (queue.TryDequeue(out var unitId, out _))
            {
                ct.ThrowIfCancellationRequested();

                // A cell can be queued more than once after it improves. Only its first dequeue
                // expands it, and later entries are skipped by visited.
                if (!visited.Add(unitId))
                    continue;
                if (!graph.TryGetValue(unitId, out var currentMaxDepth))
                    continue;

                foreach (var adjacentId in unitId.GetNeighbors())
                {
                    ct.ThrowIfCancellationRequested();

                    // Once a cell has been expanded, it is never replaced.
                    if (visited.Contains(adjacentId))
                        continue;

                    if (!generated.Contains(adjacentId))
                        continue;

                    var childConnectors = region.GetConnectors(adjacentId, settings, snapshot, ct);

                    if (childConnectors == null)
                        continue;

                    if (!AngleHelper.IsLowerThanAngle(currentMaxDepth.MaxExtendedDepth.GetAngle(), childConnectors.GetAngle()))
                        continue;

                    // Each step within the layer adds one Lateral, plus one Outside if the
                    // neighbour is not in region.Cells. Anchor points to the expanded cell in this
                    // same layer.
                    var adjacentNode = new Candidate()
                    {
                        MaxExtendedDepth = childConnectors,
                        Costs = AddCosts(currentMaxDepth.Costs, region, adjacentId, true),
                        Anchor = new Anchor(layerIndex, unitId),
                        Dist = currentMaxDepth.Dist,
                        IsUseTempUnit = currentMaxDepth.IsUseTempUnit
                    };

                    // Only strict improvements are enqueued, so ties do not grow the queue.
                    if (!TryUpdateCandidate(graph, adjacentId, adjacentNode))
                        continue;

                    queue.Enqueue(adjacentId, GetQueueKey(adjacentId, adjacentNode));
                }
            }
        }
        /// <summary>
        /// Returns the generated cells that have connectors in region, sorted by Y and then X so
        /// the seed order is repeatable.
        /// </summary>
        private static List<Cell2> FilterResolvable(FillRegion region, IReadOnlySet<Cell2> generated, GridSettings settings, AreaLayerSnapshot snapshot, CancellationToken ct)
        {
            var candidates = new List<Cell2>();

            var orderedIndexes = generated.OrderBy(x => x.Y).ThenBy(x => x.X);
            foreach (var unitId in orderedIndexes)
            {
                ct.ThrowIfCancellationRequested();

                if (region.GetConnectors(unitId, settings, snapshot, ct) == null)
                    continue;
                candidates.Add(unitId);
            }

            return candidates;
        }
        /// <summary>
        /// Maps each cell found in both prevGenerated and generated to a graph cell. It runs a
        /// breadth-first search over generated neighbours, starting from all graph cells at once,
        /// so each cell gets a source the fewest steps away. Returns an empty map if either side is
        /// empty.
        /// </summary>
        private static Dictionary<Cell2, Cell2> MatchNodes(IReadOnlyDictionary<Cell2, Candidate> graph, IReadOnlySet<Cell2> generated, IReadOnlySet<Cell2> prevGenerated, CancellationToken ct)
        {
            var ancestor = new Dictionary<Cell2, Cell2>();

            var q = new HashSet<Cell2>(prevGenerated.Where(generated.Contains));
            if (q.Count == 0 || graph.Count == 0)
            {
                return ancestor;
            }

            var entries = graph.ToList();
            ct.ThrowIfCancellationRequested();
            // Sorting best first makes the better candidates expand first among the sources.
            entries.Sort((l, r) => CompareCandidates(l.Value, r.Value));
            ct.ThrowIfCancellationRequested();

            var todo = new Dictionary<Cell2, Cell2>();
            var work = new Queue<Cell2>();
            foreach (var (id, _) in entries)
            {
                ct.ThrowIfCancellationRequested();

                if (todo.TryAdd(id, id))
                {
                    if (q.Remove(id))
                        ancestor.Add(id, id);
                    work.Enqueue(id);
                }
            }

            // The search stops early once every wanted cell has an ancestor. Cells that cannot be
            // reached through generated stay unmapped.
            while (work.Count > 0 && q.Count > 0)
            {
                ct.ThrowIfCancellationRequested();

                var target = work.Dequeue();
                var from = todo[target];

                foreach (var next in target.GetNeighbors())
                {
                    if (generated.Contains(next))
                    {
                        if (todo.TryAdd(next, from))
                        {
                            if (q.Remove(next))
                                ancestor.Add(next, from);
                            work.Enqueue(next);
                        }
                    }
                }
            }

            return ancestor;
        }
        /// <summary>
        /// checked makes an overflowing count throw OverflowException. For example, costs (2, 3)
        /// with id outside the region and isLateral true give (3, 4).
        /// </summary>
        private static CostPair AddCosts(CostPair costs, FillRegion region, Cell2 id, bool isLateral)
        {
            return checked(new CostPair(
                costs.Outside + (region.Cells.Contains(id) ? 0 : 1),
                costs.Lateral + (isLateral ? 1 : 0)));
        }
        /// <summary>
        /// Stores the candidate only if the key is absent or the new candidate ranks strictly ahead
        /// of the stored one. A tie keeps the existing entry. Returns whether the dictionary
        /// changed.
        /// </summary>
        private static bool TryUpdateCandidate(Dictionary<Cell2, Candidate> adjacent, Cell2 key, Candidate adjacentData)
        {
            if (adjacent.TryGetValue(key, out var currentAdjacentData) && CompareCandidates(adjacentData, currentAdjacentData) >= 0)
                return false;

            adjacent[key] = adjacentData;
            return true;
        }
        /// <summary>
        /// A negative result means x ranks ahead. The order is: IsUseTempUnit true first, then
        /// lower Outside, lower Lateral and lower Dist, then anchored before unanchored, then
        /// smaller anchor Y and X. The anchor's layer is not compared.
        /// </summary>
        private static int CompareCandidates(Candidate x, Candidate y)
        {
            // The operands are swapped because false sorts before true, so an x that is true gives
            // -1.
            var tempUnit = y.IsUseTempUnit.CompareTo(x.IsUseTempUnit);
            if (tempUnit != 0)
                return tempUnit;

            // For example, x with costs (0, 5) against y with (1, 0) gives -1, because Outside is
            // decided before Lateral.
            var outside = x.Costs.Outside.CompareTo(y.Costs.Outside);
            if (outside != 0)
                return outside;

            var lateral = x.Costs.Lateral.CompareTo(y.Costs.Lateral);
            if (lateral != 0)
                return lateral;

            var dist = x.Dist.CompareTo(y.Dist);
            if (dist != 0)
                return dist;

            if (x.Anchor is not { } xAnchor)
                return y.Anchor.HasValue ? 1 : 0;
            if (y.Anchor is not { } yAnchor)
                return -1;

            var anchorY = xAnchor.Cell.Y.CompareTo(yAnchor.Cell.Y);
            if (anchorY != 0)
                return anchorY;

            return xAnchor.Cell.X.CompareTo(yAnchor.Cell.X);
        }
    }
}
