/*
 * Propagates top and bottom shell regions between a stack of per-layer 2D surfaces using Clipper2
 * boolean operations, offsets and openings. Each public builder takes lists indexed by layer and
 * walks a limited number of neighbouring layers. Bottom-type regions move toward higher indices
 * and top-type regions toward lower ones. Results are merged into per-layer arrays through Add.
 * BuildBottomCandidates keeps claim and shadow arrays that its local ComputePromotion updates, and
 * BuildExpandedShellCandidates rewrites a copied partition array as it goes, so earlier results
 * change what later steps can take. Normalize and the opening helpers remove or widen regions
 * narrower than given widths.
 */
using Clipper2Lib;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class SurfaceShellPropagationD
    {
        /// <summary>
        /// Extra distance added to the outward offset in Open and OpenDirect, so the grow-back step
        /// goes slightly further than the shrink.
        /// </summary>
        private static readonly double OpeningEpsilon = ConstantProvider.NumericConstants(10);
        /// <summary>
        /// Miter limit passed to every offset made in OffsetCleaned and OpenDirect.
        /// </summary>
        private static readonly double CleanMiterLimit = ConstantProvider.NumericConstants(23);
        /// <summary>
        /// Multiplied by the absolute offset distance in OffsetCleaned to get the radius within
        /// which consecutive path points are merged, so larger offsets merge points more coarsely.
        /// </summary>
        private static readonly double PointMergeFactor = ConstantProvider.NumericConstants(80);

        public static ExternalBottomCandidates BuildExternalBottomCandidates(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfaceGeometryD> fillSurfaces,
            int layerCount,
            CancellationToken cancellationToken)
        {
            // Throws for a null list or mismatched counts before the arrays sized by layers.Count
            // are filled.
            RequireAlgorithmBoundary(layers, fillSurfaces);

            SurfaceGeometryD[] bottomMostSurfaces = EmptySurfaces(layers.Count);
            SurfaceGeometryD[] suspendedBottomMost = EmptySurfaces(layers.Count);
            for (int i = 0; i < layers.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // A non-positive layerCount leaves both results empty, but the loop still runs so
                // cancellation is checked once per layer.
                if (layerCount <= 0)
                    continue;

                Layer layer = layers[i];
                switch (i == 0 ? 0 : 1)
                {
                case 0:
                    // On layer 0 only the part of Bottom inside that layer's fill surface becomes
                    // bottom-most; BottomBridge is not read here.
                    Add(bottomMostSurfaces, i, layer.Bottom.Intersect(fillSurfaces[i]));
                    break;
                default:
                    // Higher layers fall back to BottomBridge when Bottom is empty; if both are
                    // empty the inner switch has no matching case and the layer adds nothing.
                    SurfaceGeometryD bottom = layer.Bottom.IsEmpty ? layer.BottomBridge : layer.Bottom;
                    switch (bottom.IsEmpty ? 0 : 1)
                    {
                    case 1:
                        // The bridge part inside the fill surface is added whichever source was
                        // chosen.
                        Add(suspendedBottomMost, i, layer.BottomBridge.Intersect(fillSurfaces[i]));
                        // Each disjoint piece of the source is clipped to Internal, not to the
                        // fill surface, and merged into the same suspended slot.
                        foreach (SurfaceGeometryD item in bottom.EnumerateDisjointComponents())
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            Add(suspendedBottomMost, i, item.Intersect(layer.Internal));
                        }
                        break;
                    }
                    break;
                }
            }

            return new ExternalBottomCandidates(bottomMostSurfaces, suspendedBottomMost);
        }

        public static ExpandedTopCandidates BuildExpandedTopCandidates(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfacePartitionD.Result> expandedPartitions,
            IReadOnlyList<double> externalWidthsMM,
            int layerCount,
            bool hasSparseInfill,
            CancellationToken cancellationToken)
        {
            // A bottomLayerCount of 0 makes the shared builder skip the Secondary and Tertiary
            // directions, so only top regions propagate and the bottom-intermediate result, left
            // all empty, is dropped.
            ExpandedShellCandidates candidates = BuildExpandedShellCandidates(
                layers,
                expandedPartitions,
                externalWidthsMM,
                layerCount,
                bottomLayerCount: 0,
                hasSparseInfill,
                cancellationToken);

            return new ExpandedTopCandidates(candidates.Partitions, candidates.TopIntermediate);
        }

        public static ExpandedShellCandidates BuildExpandedShellCandidates(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfacePartitionD.Result> expandedPartitions,
            IReadOnlyList<double> externalWidthsMM,
            int topLayerCount,
            int bottomLayerCount,
            bool hasSparseInfill,
            CancellationToken cancellationToken)
        {
            // There is no null check here. The three lists must have equal counts, and
            // topLayerCount and bottomLayerCount set how far each search reaches.
            if (expandedPartitions.Count != layers.Count || externalWidthsMM.Count != layers.Count)
                throw new ArgumentException("Shell candidate construction requires one layer, partition, and external width per layer.");

            // Entries in this copy are replaced as neighbours are rewritten. Layers are processed
            // from index 0 upward, so when a layer becomes a source, its partition may already
            // have been rewritten by bottom searches from lower layers.
            SurfacePartitionD.Result[] partitions = expandedPartitions.ToArray();
            SurfaceGeometryD[] bottomCandidates = EmptySurfaces(layers.Count);
            SurfaceGeometryD[] topCandidates = EmptySurfaces(layers.Count);

            for (int i = 0; i < layers.Count; i++)
            {
                // Primary sources search toward lower indices using topLayerCount; Secondary and
                // Tertiary sources search toward higher indices using bottomLayerCount.
                foreach (LayerKind direction in new[] { LayerKind.Primary, LayerKind.Secondary, LayerKind.Tertiary })
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    bool isTop = direction == LayerKind.Primary;
                    int searchLayerCount = isTop ? topLayerCount : bottomLayerCount;
                    if (searchLayerCount <= 0)
                        continue;

                    // The source joins the layer's own surface with the same kind of region in its
                    // current partition entry.
                    SurfaceGeometryD solidHusk = direction switch
                    {
                        LayerKind.Primary => layers[i].Top.Union(partitions[i].Top),
                        LayerKind.Secondary => layers[i].Bottom.Union(partitions[i].Bottom),
                        LayerKind.Tertiary => layers[i].BottomBridge.Union(partitions[i].BottomBridge),
                        _ => throw new ArgumentOutOfRangeException(nameof(direction))
                    };

                    if (solidHusk.IsEmpty)
                        continue;

                    // distance starts at 1 and stops before the count. A count of 3 visits two
                    // neighbours (i-1 and i-2 for a top source), and a count of 1 visits none; the
                    // search also ends at either end of the array.
                    for (int distance = 1; distance < searchLayerCount; distance++)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        int adjacentIndex = isTop ? i - distance : i + distance;
                        if (adjacentIndex < 0 || adjacentIndex >= layers.Count)
                            break;

                        SurfacePartitionD.Result adjacentPartition = partitions[adjacentIndex];

                        SurfaceGeometryD support = adjacentPartition.SupportingInfill
                            .Union(adjacentPartition.SupportingSolidInfill);
                        // Only the part of the source lying over the neighbour's sparse or solid
                        // supporting infill is carried. When that part is empty the search stops,
                        // so an unsupported layer ends propagation.
                        SurfaceGeometryD visitor = solidHusk.Intersect(support, 2.0);
                        if (visitor.IsEmpty)
                            break;

                        // Without sparse infill, parts narrower than about twice the neighbour's
                        // external width are cut away. The source is then narrowed to what
                        // remains, so deeper layers receive only the trimmed area. With sparse
                        // infill the source stays the same at every distance.
                        if (!hasSparseInfill)
                        {
                            SurfaceGeometryD annulusArtifacts = visitor.Subtract(Open(visitor, externalWidthsMM[adjacentIndex]));
                            if (!annulusArtifacts.IsEmpty)
                            {
                                visitor = visitor.Subtract(annulusArtifacts);
                                solidHusk = visitor;
                            }
                        }

                        // The margin is twice the source layer's solid width, e.g. 0.45 mm gives
                        // 0.9 mm. Regions the opening removes at that margin (roughly under 1.8 mm
                        // wide) are grown by 0.9 mm, clipped to the neighbour's support and merged
                        // back, so the result can extend beyond the source.
                        double roofMarginMM = 2.0 * layers[i].SolidWidthMM;

                        SurfaceGeometryD retainableSpan = visitor.Subtract(Open(visitor, roofMarginMM));
                        if (!retainableSpan.IsEmpty)
                        {
                            SurfaceGeometryD widened = retainableSpan
                                .Offset(roofMarginMM, JoinType.Miter, 2.0, 0.0)
                                .Intersect(support);
                            visitor = visitor.Union(widened);
                        }

                        // The visitor, including any widening, becomes this neighbour's top or
                        // bottom candidate.
                        Add(isTop ? topCandidates : bottomCandidates, adjacentIndex, visitor);

                        // The neighbour's entry is rebuilt: the visitor joins its solid infill,
                        // sparse infill loses what is now solid, and its bridge, bottom and top
                        // regions lose all infill, so later searches do not treat that area as a
                        // shell source again.
                        SurfaceGeometryD solidInfill = adjacentPartition.SupportingSolidInfill.Union(visitor);
                        SurfaceGeometryD sparseInfill = adjacentPartition.SupportingInfill.Subtract(solidInfill, 2.0);
                        SurfaceGeometryD infill = solidInfill.Union(sparseInfill);
                        partitions[adjacentIndex] = new SurfacePartitionD.Result(
                            adjacentPartition.BottomBridge.Subtract(infill),
                            adjacentPartition.Bottom.Subtract(infill),
                            adjacentPartition.Top.Subtract(infill),
                            solidInfill,
                            sparseInfill);
                    }
                }
            }

            return new ExpandedShellCandidates(partitions, topCandidates, bottomCandidates);
        }

        public static IReadOnlyList<SurfaceGeometryD> BuildTopReservations(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfaceGeometryD> classificationSurfaces,
            int layerCount)
        {
            RequireAlgorithmBoundary(layers, classificationSurfaces);

            SurfaceGeometryD[] topSurfaces = EmptySurfaces(layers.Count);
            // A non-positive layerCount returns a list with an empty reservation for every layer.
            if (layerCount <= 0)
                return topSurfaces;

            for (int i = 0; i < layers.Count; i++)
            {
                IReadOnlyList<SurfaceGeometryD> components = layers[i].TopFamilies;
                if (components.Count == 0)
                    continue;

                // The union of the layer's top families is reserved at its own index before
                // walking toward lower indices.
                Add(topSurfaces, i, SurfaceGeometryD.Union(components));
                for (int distance = 1; distance < layerCount; distance++)
                {
                    int lowerIndex = i - distance;
                    if (lowerIndex < 0)
                        break;

                    // A lower layer can only take area that lies both in its Complete surface and
                    // in its classification surface.
                    SurfaceGeometryD claim = layers[lowerIndex].Complete.Intersect(classificationSurfaces[lowerIndex]);

                    var admittedComponents = new List<SurfaceGeometryD>();
                    var visible = new List<SurfaceGeometryD>();
                    // Each component is clipped on its own, and its disjoint pieces become the
                    // components tested at the next lower layer, so area lost at one layer is not
                    // regained further down.
                    foreach (SurfaceGeometryD component in components)
                    {
                        SurfaceGeometryD visibleComponent = component.Intersect(claim);
                        if (visibleComponent.IsEmpty)
                            continue;

                        visible.AddRange(visibleComponent.EnumerateDisjointComponents());
                        admittedComponents.Add(visibleComponent);
                    }

                    // Stops once no component reaches this layer; with layerCount 3, a source at
                    // layer 5 reserves at most layers 5, 4 and 3.
                    if (visible.Count == 0)
                        break;

                    Add(topSurfaces, lowerIndex, SurfaceGeometryD.Union(admittedComponents));
                    components = visible;
                }
            }

            return topSurfaces;
        }

        public static BottomCandidates BuildBottomCandidates(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfaceGeometryD> fillSurfaces,
            int layerCount,
            bool preserveSourceShadow)
        {
            RequireAlgorithmBoundary(layers, fillSurfaces);

            int count = layers.Count;
            SurfaceGeometryD[] bottomMostSurfaces = EmptySurfaces(count);
            SurfaceGeometryD[] bottomIntermediateSurfaces = EmptySurfaces(count);
            SurfaceGeometryD[] suspendedBottomMost = EmptySurfaces(count);
            SurfaceGeometryD[] suspendedIntermediateSurfaces = EmptySurfaces(count);
            // Area already claimed at each layer by suspended propagation, subtracted from that
            // layer's own led pieces before they propagate.
            SurfaceGeometryD[] suspendedClaimed = EmptySurfaces(count);
            // claims holds each layer's area still free for promotion and shadows holds the area
            // already promoted into it; ComputePromotion updates both.
            SurfaceGeometryD[] claims = EmptySurfaces(count);
            SurfaceGeometryD[] shadows = EmptySurfaces(count);
            // Per-layer suspended pieces lying inside Internal, propagated upward in the final
            // pass.
            List<SurfaceGeometryD>[] ledIntermediateSurfaces = Enumerable.Range(0, count)
                .Select(_ => new List<SurfaceGeometryD>())
                .ToArray();
            SurfaceGeometryD[] contactingShadows = EmptySurfaces(count);
            SurfaceGeometryD[] suspendedShadows = EmptySurfaces(count);

            for (int i = 0; i < count; i++)
            {
                // Contacting and suspended shadows are the Bottom and BottomBridge parts inside
                // the fill surface.
                contactingShadows[i] = layers[i].Bottom.Intersect(fillSurfaces[i]);
                suspendedShadows[i] = layers[i].BottomBridge.Intersect(fillSurfaces[i]);
                SurfaceGeometryD occupied = SurfaceGeometryD.Union(new[]
                {
                    suspendedShadows[i],
                    contactingShadows[i],
                    layers[i].Top
                });
                // The free area is the fill surface minus both shadows and Top, subtracted with
                // the even-odd fill rule.
                claims[i] = fillSurfaces[i].Subtract(occupied, FillRule.EvenOdd);
            }

            for (int layerIndex = 0; layerIndex < count; layerIndex++)
            {
                Layer layer = layers[layerIndex];
                // Bottom is the propagation source, falling back to BottomBridge; the source
                // itself is not clipped to the fill surface.
                SurfaceGeometryD source = layer.Bottom.IsEmpty ? layer.BottomBridge : layer.Bottom;
                if (layerIndex == 0)
                {
                    if (layerCount <= 0)
                        continue;

                    // On layer 0 the contacting shadow is bottom-most, and the source is offered
                    // to up to layerCount - 1 higher layers, stopping at the first promotion that
                    // claims nothing.
                    Add(bottomMostSurfaces, layerIndex, contactingShadows[layerIndex]);
                    SurfaceGeometryD propagated = source;
                    for (int distance = 1; distance < layerCount && !propagated.IsEmpty; distance++)
                    {
                        int exposed = layerIndex + distance;
                        if (exposed >= count)
                            break;

                        Promotion promotion = ComputePromotion(exposed, propagated);
                        if (promotion.CurrentClaim.IsEmpty)
                            break;

                        Add(bottomIntermediateSurfaces, exposed, promotion.CurrentClaim);
                        // With preserveSourceShadow the whole source is offered to each higher
                        // layer. Otherwise each layer offers only its unpadded claim, which lies
                        // inside what it was offered, so the propagated area never grows.
                        if (!preserveSourceShadow)
                            propagated = promotion.PropagationShadow;
                    }
                }
                else if (layerCount > 0)
                {
                    if (source.IsEmpty)
                        continue;

                    // Each higher layer with a source records its bridge shadow as suspended
                    // bottom-most, even when Bottom was chosen as the source.
                    Add(suspendedBottomMost, layerIndex, suspendedShadows[layerIndex]);
                    foreach (SurfaceGeometryD component in source.EnumerateDisjointComponents())
                    {
                        // Source pieces clipped to Internal are also suspended bottom-most and
                        // queued for propagation; pieces wholly outside Internal are not
                        // propagated.
                        SurfaceGeometryD supported = component.Intersect(layer.Internal);
                        if (supported.IsEmpty)
                            continue;

                        Add(suspendedBottomMost, layerIndex, supported);
                        ledIntermediateSurfaces[layerIndex].Add(supported);
                    }
                }
            }

            // This pass runs only after every layer's led pieces are collected, and it walks
            // upward. Area claimed at a layer by propagation from below is therefore removed
            // before that layer's own pieces propagate.
            for (int layerIndex = 1; layerIndex < count; layerIndex++)
            {
                foreach (SurfaceGeometryD led in ledIntermediateSurfaces[layerIndex])
                {
                    foreach (SurfaceGeometryD component in led.Subtract(suspendedClaimed[layerIndex]).EnumerateDisjointComponents())
                    {
                        SurfaceGeometryD propagated = component;
                        for (int distance = 1; distance < layerCount && !propagated.IsEmpty; distance++)
                        {
                            int exposed = layerIndex + distance;
                            if (exposed >= count)
                                break;

                            // A higher layer's own suspended bottom-most area is not offered to
                            // propagation from below.
                            SurfaceGeometryD remaining = propagated.Subtract(suspendedBottomMost[exposed]);
                            Promotion promotion = ComputePromotion(exposed, remaining);
                            if (promotion.CurrentClaim.IsEmpty)
                                break;

                            Add(suspendedClaimed, exposed, promotion.CurrentClaim);
                            Add(suspendedIntermediateSurfaces, exposed, promotion.CurrentClaim);
                            if (!preserveSourceShadow)
                                propagated = promotion.PropagationShadow;
                        }
                    }
                }
            }

            return new BottomCandidates(
                bottomMostSurfaces,
                bottomIntermediateSurfaces,
                suspendedBottomMost,
                suspendedIntermediateSurfaces);

            // Offers propagated area to the layer at index, which may take what is still free
            // there or what earlier promotions already placed there. The result is cleaned by
            // Normalize with that layer's widths. A non-empty claim, padding included, moves from
            // claims to shadows, so later promotions at that layer can still overlap it.
            Promotion ComputePromotion(int index, SurfaceGeometryD propagated)
            {
                SurfaceGeometryD permitted = SurfaceGeometryD.Union(new[] { claims[index], shadows[index] });
                SurfaceGeometryD candidate = propagated.Intersect(permitted);
                if (candidate.IsEmpty)
                    return new Promotion(SurfaceGeometryD.EMPTY, SurfaceGeometryD.EMPTY);

                Layer target = layers[index];
                Promotion promotion = Normalize(candidate, permitted, target.NarrowFilterMarginMM, target.SolidWidthMM);
                if (!promotion.CurrentClaim.IsEmpty)
                {
                    claims[index] = claims[index].Subtract(promotion.CurrentClaim);
                    Add(shadows, index, promotion.CurrentClaim);
                }

                return promotion;
            }
        }

        /// <summary>
        /// Returns the cleaned claim plus padding as the first item and the cleaned claim without
        /// padding as the second; an empty input gives two empty results.
        /// </summary>
        public static Promotion Normalize(
            SurfaceGeometryD propagated,
            SurfaceGeometryD permitted,
            double filterMarginMM,
            double solidWidthMM)
        {
            SurfaceGeometryD claim = propagated;
            if (claim.IsEmpty)
                return new Promotion(claim, claim);

            // A positive filter margin removes regions narrower than about twice the margin; a
            // zero or negative margin skips this step.
            if (filterMarginMM > 0.0)
            {
                // OpenDirect grows back slightly further than it shrinks, so subtracting the
                // leftover from claim keeps the result inside the input.
                SurfaceGeometryD keptWidthFloor = OpenDirect(claim, filterMarginMM);
                SurfaceGeometryD narrowSlivers = claim.Subtract(keptWidthFloor);
                if (!narrowSlivers.IsEmpty)
                    claim = claim.Subtract(narrowSlivers);
            }

            if (claim.IsEmpty)
                return new Promotion(claim, claim);

            // Thin regions are those an opening at the solid width removes; if there are none, the
            // claim is returned unpadded as both items.
            SurfaceGeometryD thinParts = claim.Subtract(OpenDirect(claim, solidWidthMM));
            if (thinParts.IsEmpty)
                return new Promotion(claim, claim);

            // Thin regions are grown by the solid width, e.g. 0.4 mm on each side of a region
            // under about 0.8 mm wide, and clipped to permitted so the padding stays within the
            // area the caller allows.
            SurfaceGeometryD padding = thinParts
                .Offset(solidWidthMM, JoinType.Miter, 2.0, 0.0)
                .Intersect(permitted);
            return new Promotion(claim.Union(padding), claim);
        }

        /// <summary>
        /// Opening: shrinks by margin, then grows by margin plus OpeningEpsilon, merging
        /// near-duplicate points before each offset; regions narrower than about twice the margin
        /// disappear.
        /// </summary>
        private static SurfaceGeometryD Open(SurfaceGeometryD area, double margin)
            => OffsetCleaned(OffsetCleaned(area, -margin), margin + OpeningEpsilon);

        private static SurfaceGeometryD OffsetCleaned(SurfaceGeometryD area, double delta)
        {
            // The merge radius scales with the offset size, e.g. a delta of -0.5 gives 0.5 ×
            // PointMergeFactor; a zero delta gives zero, and then only identical points merge.
            double tolerance = Math.Abs(delta * PointMergeFactor);
            var cleaned = new PathsD();
            double toleranceSquared = tolerance * tolerance;

            foreach (PathD path in area.Paths)
            {
                if (path.Count == 0)
                    continue;

                int last = path.Count - 1;
                // Trailing points near the first point are dropped so a repeated closing point is
                // not kept; if every point is near the first, only the first remains.
                while (last > 0 && IsNearPoint(path[last], path[0]))
                    last--;

                var simplified = new PathD();
                simplified.Add(path[0]);
                // Each point is compared with the last kept point, not the previous input point,
                // so a run of small steps is thinned until the gap reaches the radius.
                for (int k = 1; k <= last; k++)
                {
                    if (!IsNearPoint(simplified[simplified.Count - 1], path[k]))
                        simplified.Add(path[k]);
                }

                // Paths left with fewer than three points are discarded before the offset.
                if (simplified.Count >= 3)
                    cleaned.Add(simplified);
            }

            return new SurfaceGeometryD(cleaned).Offset(delta, JoinType.Miter, CleanMiterLimit, 0.0);

            bool IsNearPoint(PointD a, PointD b)
            {
                if (tolerance <= 0.0)
                    return a.x == b.x && a.y == b.y;

                double dx = a.x - b.x;
                double dy = a.y - b.y;
                return dx * dx + dy * dy < toleranceSquared;
            }
        }

        /// <summary>
        /// The same opening as Open, but the geometry is offset as given, without merging points.
        /// </summary>
        private static SurfaceGeometryD OpenDirect(SurfaceGeometryD area, double margin)
            => area.Offset(-margin, JoinType.Miter, CleanMiterLimit, 0.0)
                .Offset(margin + OpeningEpsilon, JoinType.Miter, CleanMiterLimit, 0.0);

        /// <summary>
        /// Every slot starts as EMPTY; Add later replaces slots instead of changing them in place.
        /// </summary>
        private static SurfaceGeometryD[] EmptySurfaces(int count)
            => Enumerable.Repeat(SurfaceGeometryD.EMPTY, count).ToArray();

        /// <summary>
        /// Ignores empty areas. An empty slot takes the area directly; otherwise the slot becomes
        /// the union, so repeated adds accumulate.
        /// </summary>
        private static void Add(
            SurfaceGeometryD[] destination,
            int index,
            SurfaceGeometryD area)
        {
            switch (area.IsEmpty ? 0 : 1)
            {
            case 0:
                return;
            }

            destination[index] = destination[index].IsEmpty
                ? area
                : destination[index].Union(area);
        }

        /// <summary>
        /// Throws ArgumentNullException for either null list and ArgumentException when the counts
        /// differ, since each caller indexes both lists with the same layer index.
        /// </summary>
        private static void RequireAlgorithmBoundary(
            IReadOnlyList<Layer> layers,
            IReadOnlyList<SurfaceGeometryD> fillSurfaces)
        {
            ArgumentNullException.ThrowIfNull(layers);
            ArgumentNullException.ThrowIfNull(fillSurfaces);

            if (layers.Count == fillSurfaces.Count)
                return;

            throw new ArgumentException(
                "The number of layers must be equal to the number of fill surfaces",
                nameof(fillSurfaces));
        }

        /// <summary>
        /// Per-layer input to every builder. The two widths feed Normalize and the widening step,
        /// and TopFamilies are the separate top components reserved by BuildTopReservations.
        /// </summary>
        public sealed record Layer(
            SurfaceGeometryD Complete,
            SurfaceGeometryD Top,
            SurfaceGeometryD Bottom,
            SurfaceGeometryD BottomBridge,
            SurfaceGeometryD Internal,
            double NarrowFilterMarginMM,
            double SolidWidthMM,
            IReadOnlyList<SurfaceGeometryD> TopFamilies);

        /// <summary>
        /// CurrentClaim is the area taken at a layer, padding included; PropagationShadow is the
        /// unpadded claim offered to the next layer.
        /// </summary>
        public sealed record Promotion(
            SurfaceGeometryD CurrentClaim,
            SurfaceGeometryD PropagationShadow);

        /// <summary>
        /// The four per-layer result lists of BuildBottomCandidates, each indexed like the input
        /// layers.
        /// </summary>
        public sealed record BottomCandidates(
            IReadOnlyList<SurfaceGeometryD> BottomMost,
            IReadOnlyList<SurfaceGeometryD> BottomIntermediate,
            IReadOnlyList<SurfaceGeometryD> SuspendedBottomMost,
            IReadOnlyList<SurfaceGeometryD> SuspendedBottomIntermediate);

        public sealed record ExternalBottomCandidates(
            IReadOnlyList<SurfaceGeometryD> BottomMost,
            IReadOnlyList<SurfaceGeometryD> SuspendedBottomMost);

        public sealed record ExpandedTopCandidates(
            IReadOnlyList<SurfacePartitionD.Result> Partitions,
            IReadOnlyList<SurfaceGeometryD> TopIntermediate);

        /// <summary>
        /// Rewritten partitions plus the top and bottom candidates collected at each neighbour
        /// layer.
        /// </summary>
        public sealed record ExpandedShellCandidates(
            IReadOnlyList<SurfacePartitionD.Result> Partitions,
            IReadOnlyList<SurfaceGeometryD> TopIntermediate,
            IReadOnlyList<SurfaceGeometryD> BottomIntermediate);

        /// <summary>
        /// Chooses the source surface and search direction in BuildExpandedShellCandidates: Top for
        /// Primary, Bottom for Secondary, BottomBridge for Tertiary.
        /// </summary>
        private enum LayerKind
        {
            Primary = 0,
            Secondary = 1,
            Tertiary = 2,
        }
    }
}
