/*
 * Builds support fill areas for each support layer and writes them back onto that layer's
 * micro-layer area object. BuildSupportEntities filters and orders the layers and builds one
 * shared snapshot from the turbo extrusions. It then creates two FillRegion entries per layer, a
 * "first" and an "other" group, through CreateLayerSupportPart, which expands outlines with
 * ExpandSupportOutlines and clips them. ComputeSupportResult processes each group list: it accepts
 * contact slices whose cells all find a region group, then re-pairs regions until no keys are
 * rejected. Results are indexed by position in the sorted list, so the write-back loop must walk
 * that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading;
using Aura2;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        internal static void BuildSupportEntities(
            List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas)> supportAreasForPrinting,
            GridSettings args,
            long totalSlices,
            long start,
            bool isTurbo,
            List<List<List<ScaledPoint>>> supportExtrusionsTurbo,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The flag object gets its Layers set from the collected layer data further down and
            // then serves as the Where predicate that filters layers.
            CancellationFlag layerFilter = new CancellationFlag();
            cancellationToken.ThrowIfCancellationRequested();

            // When TrueAny reports nothing, the method returns before any filtering, and no
            // micro-layer area is written.
            if (!supportAreasForPrinting.TrueAny())
            {
                return;
            }

            layerFilter.Layers = LayerDataCollector.Collect(supportAreasForPrinting);

            // Each tuple carries its index from the unfiltered list, but later loops discard it,
            // so every output is addressed by position in this sorted list, not by that index.
            var sortedSupports = supportAreasForPrinting
                .Select((s, i) => (s.layerData, s.microLayerAreas, i))
                .Where(layerFilter.IsIncluded)
                .OrderBy(DelegateCache2.Instance.GetIndexedLayerDepth).ToList();

            // If the filter removes every layer, the method returns before the snapshot is built.
            if (sortedSupports.Count == 0)
            {
                return;
            }

            // Built once and shared by every CreateLayerSupportPart call and both
            // ComputeSupportResult calls. A null turbo list yields a bare snapshot.
            AreaLayerSnapshot baseSso = CreateSupportStructure(supportExtrusionsTurbo, args);

            List<FillRegion> firstLayerGroups = new List<FillRegion>();
            List<FillRegion> otherLayerGroups = new List<FillRegion>();

            for (int i = 0; i < sortedSupports.Count; ++i)
            {
                cancellationToken.ThrowIfCancellationRequested();

                (SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas, int _) = sortedSupports[i];
                // extractedToolpaths is kept unchanged for the "other" group, while
                // supportExtrusionToolpaths may gain micro areas for the "first" group.
                List<List<List<ScaledPoint>>> extractedToolpaths =
                    ExtractExtrusionToolpath(layerData, supportAreasForPrinting, totalSlices, start, 0);
                List<List<List<ScaledPoint>>> supportExtrusionToolpaths = extractedToolpaths;

                // Micro areas are combined into the toolpaths only outside turbo mode.
                if (!isTurbo)
                {
                    if (MicroAreaSource.GetAreas(microLayerAreas).TrueAny())
                    {
                        supportExtrusionToolpaths = Holder1632.Merge(supportExtrusionToolpaths,
                            MicroAreaSource.GetAreas(microLayerAreas), false);
                    }
                }

                // AreaSource4 is a fallback used only when both AreaSource5 and AreaSource6 are
                // null. If only AreaSource6 exists, this stays null.
                List<List<List<ScaledPoint>>> firstLayerExtrusions = AreaSource5.GetArea(microLayerAreas);
                if (firstLayerExtrusions == null && AreaSource6.GetArea(microLayerAreas) == null)
                {
                    firstLayerExtrusions = AreaSource4.GetArea(microLayerAreas);
                }
                
                // Null areas are replaced with empty lists so later calls get a list.
                List<List<List<ScaledPoint>>> support = QuaternaryAreaGetter.GetArea(microLayerAreas);
                if (support == null)
                {
                    support = new List<List<List<ScaledPoint>>>();
                }
                
                List<List<List<ScaledPoint>>> mergedOverhangLayers = TertiaryAreaGetter.GetArea(microLayerAreas);
                if (mergedOverhangLayers == null)
                {
                    mergedOverhangLayers = new List<List<List<ScaledPoint>>>();
                }
                
                // When both the quaternary and tertiary areas are missing, support is replaced by
                // the AreaCache area, or an empty list, while mergedOverhangLayers stays empty.
                if (QuaternaryAreaGetter.GetArea(microLayerAreas) == null &&
                    TertiaryAreaGetter.GetArea(microLayerAreas) == null)
                {
                    List<List<List<ScaledPoint>>> avoidCross = AreaCache.GetArea(microLayerAreas);
                    if (avoidCross == null)
                    {
                        avoidCross = new List<List<List<ScaledPoint>>>();
                    }

                    support = avoidCross;
                }

                // The layer number is LayerExtrusionLimit's index when it is non-negative, else
                // the sorted position. For example, index -1 at position 3 gives 3, and index 7
                // gives 7.
                firstLayerGroups.Add(
                    CreateLayerSupportPart(AreaPathSource.GetArea(microLayerAreas), firstLayerExtrusions, support,
                        supportExtrusionToolpaths, baseSso, args,
                        (LayerExtrusionLimit.GetLayerIndex(layerData) >= 0 ? LayerExtrusionLimit.GetLayerIndex(layerData) : i),
                        cancellationToken));

                // The "other" group uses the offset-source and AreaSource6 areas, the overhang
                // areas, and the raw toolpaths without micro areas.
                otherLayerGroups.Add(
                    CreateLayerSupportPart(AreaOffsetSource.GetArea(microLayerAreas), AreaSource6.GetArea(microLayerAreas),
                        mergedOverhangLayers, extractedToolpaths, baseSso, args,
                        (LayerExtrusionLimit.GetLayerIndex(layerData) >= 0 ? LayerExtrusionLimit.GetLayerIndex(layerData) : i),
                        cancellationToken));
            }
            
            // isFirstLayerGroup is true only for the first group and only outside turbo mode. The
            // other group always passes false.
            DualAreaLayers firstSs = ComputeSupportResult(firstLayerGroups, args, baseSso,
                (!isTurbo), cancellationToken);

            DualAreaLayers otherSs = ComputeSupportResult(otherLayerGroups, args, baseSso,
                false, cancellationToken);

            // This loop reads PrimaryAreas and SecondaryAreas by sorted position i, so both
            // results must hold an entry for every sorted layer in the same order.
            for (int i = 0; i < sortedSupports.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                (SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas, int _) = sortedSupports[i];

                List<List<List<ScaledPoint>>> firstAreas = firstSs.PrimaryAreas[i];
                List<List<List<ScaledPoint>>> otherAreas = otherSs.PrimaryAreas[i];

                AreaFiller.SetArea(microLayerAreas, Holder1632.Merge(firstSs.SecondaryAreas[i], firstAreas, false));
                AreaOffsetSetter.SetArea(microLayerAreas, Holder1632.Merge(otherSs.SecondaryAreas[i], otherAreas, false));
                AreaExtender.SetArea(microLayerAreas, firstAreas);
                AreaTrimmer.SetArea(microLayerAreas, otherAreas);
                // Combines the primary areas of both groups for this layer.
                AreaFiller2.SetArea(microLayerAreas, Holder1632.Merge(firstAreas, otherAreas, false));
                // Built from the layer's own path and offset source areas, independent of the
                // computed support results.
                AreaSetter9.SetArea(microLayerAreas, Holder1632.Merge(AreaPathSource.GetArea(microLayerAreas),
                    AreaOffsetSource.GetArea(microLayerAreas), false));
                AreaSetter8.SetArea(microLayerAreas, AreaOuterSource.GetArea(microLayerAreas));
            }
        }

        /// <summary>
        /// Three outcomes: a null input gives a default snapshot with no Areas set; a failed
        /// cell-range lookup keeps the areas with HasRange false; success also stores the min and
        /// max bounds.
        /// </summary>
        private static AreaLayerSnapshot CreateSupportStructure(
            List<List<List<ScaledPoint>>> areas,
            GridSettings args)
        {
            if (areas == null) return new AreaLayerSnapshot();

            CellRange range = default(CellRange);
            if (!TryGetCellRange(areas, args, ref range))
            {
                AreaLayerSnapshot emptySnapshot = new AreaLayerSnapshot();
                emptySnapshot.Areas = areas;
                emptySnapshot.HasRange = false;

                return emptySnapshot;
            }

            AreaLayerSnapshot snapshot = new AreaLayerSnapshot();
            snapshot.Areas = areas;
            snapshot.HasRange = true;
            snapshot.MinX = range.MinX;
            snapshot.MaxX = range.MaxX;
            snapshot.MinY = range.MinY;
            snapshot.MaxY = range.MaxY;

            return snapshot;
        }
        
        /// <summary>
        /// The primary extrusions fall back to the alternate ones when null. Each area set is
        /// expanded by the snapshot range and then clipped against toGenerateWithin before being
        /// stored on a new FillRegion.
        /// </summary>
        private static FillRegion CreateLayerSupportPart(List<List<List<ScaledPoint>>> extrusions1,
            List<List<List<ScaledPoint>>> alternateExtrusions, List<List<List<ScaledPoint>>> areaToAvoid,
            List<List<List<ScaledPoint>>> toGenerateWithin, AreaLayerSnapshot baseSso, GridSettings args,
            int layerNumber, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<List<List<ScaledPoint>>> extrusions = extrusions1;
            if (extrusions1 == null)
                extrusions = alternateExtrusions;
            
            List<List<List<ScaledPoint>>> extrusionsOffset = ExpandSupportOutlines(extrusions, baseSso);

            List<List<List<ScaledPoint>>> avoidCross = toGenerateWithin;
            if (toGenerateWithin == null)
                avoidCross = new List<List<List<ScaledPoint>>>();

            // Despite its name, avoidCross holds toGenerateWithin here. The expanded extrusions go
            // through ApplyBooleanArea with it, and an empty list when it is null.
            List<List<List<ScaledPoint>>> extrusionsClipped = Holder1952.ApplyBooleanArea(
                extrusionsOffset, avoidCross, 2, false, false);

            // Alternate extrusions are expanded separately even when they already served as the
            // primary extrusions above.
            List<List<List<ScaledPoint>>> alternateOffset = ExpandSupportOutlines(alternateExtrusions, baseSso);

            List<List<List<ScaledPoint>>> areaToAvoidOffset = ExpandSupportOutlines(areaToAvoid, baseSso);

            List<List<List<ScaledPoint>>> generateWithinForAvoid = toGenerateWithin;
            if (toGenerateWithin == null)
                generateWithinForAvoid = new List<List<List<ScaledPoint>>>();

            List<List<List<ScaledPoint>>> areaToAvoidInflated = Holder1952.ApplyBooleanArea(
                areaToAvoidOffset, generateWithinForAvoid, 2, false, false);

            FillRegion cachedSupportData = new FillRegion();
            cachedSupportData.LayerNumber = layerNumber;

            // A null toGenerateWithin is stored as an empty list, so the region never carries null
            // here.
            List<List<List<ScaledPoint>>> tgw = toGenerateWithin;
            if (toGenerateWithin == null)
                tgw = new List<List<List<ScaledPoint>>>();

            cachedSupportData.ToGenerateWithin = tgw;

            SingletonHolder0018.SetExtrusions(cachedSupportData, extrusionsClipped);

            SingletonHolder0028.SetAlternateExtrusions(cachedSupportData, alternateOffset);

            SingletonHolder0038.SetAvoidCross(cachedSupportData, areaToAvoidInflated);

            // The considerable area is derived from the expanded alternate extrusions, not from
            // the clipped primary ones.
            SingletonHolder0058.SetConsiderableArea(cachedSupportData,
                SingletonHolder0048.GetConsiderableAreaForPlanarApprox(alternateOffset, args, cancellationToken));

            return cachedSupportData;
        }

        /// <summary>
        /// A null input becomes an empty list. Without a range in the snapshot, the input list
        /// itself is returned uncombined.
        /// </summary>
        private static List<List<List<ScaledPoint>>> ExpandSupportOutlines(
            List<List<List<ScaledPoint>>> areas, AreaLayerSnapshot snapshot)
        {
            List<List<List<ScaledPoint>>> source = areas;
            if (areas == null)
                source = new List<List<List<ScaledPoint>>>();

            if (!SingletonHolder0068.HasRange(snapshot)) return source;

            return LayerListCombiner.Combine(source, SingletonHolder0078.GetRangeOutline(snapshot));
        }

        /// <summary>
        /// Runs one group list through slice acceptance and iterative pairing. It returns paired
        /// areas plus contact areas, with one contact entry per region position.
        /// </summary>
        private static DualAreaLayers ComputeSupportResult(IReadOnlyList<FillRegion> regions, GridSettings args,
            AreaLayerSnapshot snapshot, bool isFirstLayerGroup, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Order matters: occupied cells depend on the contact slices, and the fill index
            // depends on the occupied cells.
            List<ContactSliceInfo> contactSlices =
                SingletonHolder0088.CollectContactSlices(regions, args, cancellationToken);
            HashSet<Cell2> occupiedCells =
                SingletonHolder0098.CollectOccupiedCells(regions, contactSlices, args, snapshot, cancellationToken);
            FillIndex fillIndex = SingletonHolder0108.BuildFillIndex(regions, args, snapshot, occupiedCells,
                isFirstLayerGroup, cancellationToken);
            Dictionary<int, ContactSliceInfo> acceptedSlices = new Dictionary<int, ContactSliceInfo>();
            List<KeyedRegionGroup> regionGroups = new List<KeyedRegionGroup>();

            foreach (ContactSliceInfo contactSlice in contactSlices)
            {
                cancellationToken.ThrowIfCancellationRequested();

                List<KeyedRegionGroup> sliceGroups = new List<KeyedRegionGroup>();
                // A slice is kept only if every non-optional cell finds a region group. With three
                // cells where the second finds none and is not optional, the loop breaks and none
                // of that slice's groups are kept.
                bool isSupported = true;

                foreach (Cell2 cell in SingletonHolder0118.GetCells(contactSlice))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    KeyedRegionGroup group =
                        SingletonHolder0128.FindRegionGroup(contactSlice, cell, fillIndex, cancellationToken);
                    if (group == null)
                    {
                        if (SingletonHolder0138.IsOptional(contactSlice))
                        {
                            continue;
                        }

                        isSupported = false;
                        break;
                    }

                    sliceGroups.Add(group);
                }

                // A slice whose cells all went unmatched but were optional has no groups and is
                // dropped as well.
                if (isSupported && sliceGroups.Count > 0)
                {
                    // Slices sharing a key overwrite each other in the dictionary, but the groups
                    // of both remain in regionGroups.
                    acceptedSlices[SingletonHolder0148.GetKey(contactSlice)] = contactSlice;
                    regionGroups.AddRange(sliceGroups);
                }
            }

            List<PairedAreaLayers> pairedLayers;
            // Re-pairs the remaining groups each pass and stops on the first pass with no rejected
            // keys. pairedLayers then holds the pairing from that final pass.
            while (true)
            {
                SupportCollection rejected = SingletonHolder0158.Create();
                pairedLayers = SingletonHolder0168.PairRegions(regions, regionGroups, args, snapshot, cancellationToken);
                rejected.RejectedKeys =
                    SingletonHolder0178.FindRejectedKeys(regionGroups, acceptedSlices, pairedLayers, cancellationToken);

                if (rejected.RejectedKeys.Count == 0)
                {
                    break;
                }

                // Rejected keys are removed from both collections, so those slices neither join
                // the next pairing nor add contact areas.
                regionGroups.RemoveAll(rejected.IsRejected);
                foreach (int key in rejected.RejectedKeys)
                {
                    acceptedSlices.Remove(key);
                }
            }

            // Pre-fills one empty entry per region, so the layer indexes used below address
            // entries aligned with the regions' order.
            List<List<List<List<ScaledPoint>>>> contactAreas = Enumerable.Range(0, regions.Count)
                .Select(DelegateCache2.Instance.CreateEmptyPathGroups).ToList();

            // Only accepted slices passing IsXpValid contribute. Several slices on the same layer
            // index accumulate into one entry.
            foreach (ContactSliceInfo contactSlice in acceptedSlices.Values.Where(DelegateCache2.Instance.IsXpValid))
            {
                contactAreas[SingletonHolder0188.GetLayerIndex(contactSlice)] = Holder1632.Merge(
                    contactAreas[SingletonHolder0188.GetLayerIndex(contactSlice)],
                    SingletonHolder0198.GetContactArea(contactSlice), false);
            }

            DualAreaLayers result = SingletonHolder0208.Create();
            SingletonHolder0218.SetPairedAreas(result,
                pairedLayers.Select(DelegateCache2.Instance.ExpandXtToPaths).ToList());
            SingletonHolder0228.SetContactAreas(result, contactAreas);

            return result;
        }
    }
}
