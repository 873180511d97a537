/*
 * Builds support island data for each layer that has none yet, working from per-layer microlayer
 * areas and walking the layers from lowest height upward. Layers whose mirror Z id is 0 get a
 * single general island set, made from their expanded, base and dist-to-people areas merged
 * together and clipped to the layer. Other layers get general, base, supported and dist-to-people
 * islands built separately. A static helper rewraps range-check failures with the layer's height,
 * and a public overload forwards to the cancellable GenerateSupportIslands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller
{
    public partial class SlicedModelsCollection
    {
        /// <summary>
        /// Fills islands only on layers whose islands are still null. A layer that ends up with no
        /// islands set stays eligible on a later call, while its base and dist-to-people lists are
        /// appended to each time.
        /// </summary>
        private void FillSupportIslandsPerLayer(
        List<SupportLayerData> layers,
        Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> expanded, List<List<List<ScaledPoint>>> @base)> microlayerSupportData,
        BoundingBox globalBoundingBox)
        {
            // ------------------------------   Create Islands  -----------------------------
            foreach (var layer in layers.Where(x => x.islands == null).OrderBy(x => x.height))
            {
                // Layers missing from microlayerSupportData are skipped and keep null islands.
                if (microlayerSupportData.TryGetValue(layer, out (List<List<List<ScaledPoint>>> expanded, List<List<List<ScaledPoint>>> @base) microlayerData))
                {
                    if (layer.GetMirrorZId() == 0)
                    {
                        // A null expanded area becomes an empty list so there is a receiver for
                        // Combine; the base and dist-to-people areas are passed on as they are.
                        var expandedArea = microlayerData.expanded ?? new List<List<List<ScaledPoint>>>();

                        var combinedArea = expandedArea.Combine(microlayerData.@base, true).Combine(layer.GetDistToPeopleOpt(), true);
                        combinedArea = combinedArea.ClipToLayer(layer, 1);

                        var newIslandData = SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, combinedArea,
                            layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.GeneralIsland, globalBoundingBox, layer.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId());

                        // SetIslands replaces the layer's islands, whereas the other branch
                        // appends to the base and dist-to-people lists.
                        layer.SetIslands(newIslandData);
                    }
                    else
                    {
                        // SetIslands is only reached when the expanded area has content; otherwise
                        // the layer's islands stay unset.
                        if (microlayerData.expanded.TrueAny())
                        {
                            layer.SetIslands(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, microlayerData.expanded,
                                layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.GeneralIsland, globalBoundingBox, layer.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));
                        }

                        if (microlayerData.@base.TrueAny())
                        {
                            // searchArea is the base area intersected with the extend-search area;
                            // a missing extend-search area is replaced by an empty list.
                            var searchArea = Holder1972.IntersectArea(microlayerData.@base, layer.GetExtendSearchAreaOpt() ?? new List<List<List<ScaledPoint>>>());
                            var undercutArea = Holder1972.IntersectArea(microlayerData.@base, layer.GetExtendUndercutAreaOpt() ?? new List<List<List<ScaledPoint>>>());
                            // baseArea is the part of undercutArea that also lies within the total
                            // support area.
                            var baseArea = Holder1972.IntersectArea(undercutArea, layer.GetTotalSupportAreaOpt() ?? new List<List<List<ScaledPoint>>>());
                            // remainingArea is derived from undercutArea and baseArea through
                            // ApplyBooleanArea, with the given operation arguments passed through
                            // unchanged.
                            var remainingArea = Holder1952.ApplyBooleanArea(undercutArea, baseArea, 2, false, true);

                            // Both the remaining-area base islands and the supported islands
                            // depend on baseArea having content, so neither is built when baseArea
                            // is empty.
                            if (baseArea.TrueAny())
                            {
                                // Islands from remainingArea go onto the base island list before
                                // any islands built from baseArea or from path layouts.
                                layer.GetBaseIslands().AddRange(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, remainingArea,
                                    layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.BaseIsland, globalBoundingBox, layer.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));

                                layer.SetSupportedIslands(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, searchArea,
                                    layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.SupportedIsland, globalBoundingBox, layer.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));

                                // Path layouts whose area is empty are dropped before the count
                                // check.
                                var pathLayouts = (layer.GetPathLayoutsOpt() ?? new List<PathLayout>()).Where(x => x.GetAreaOpt().TrueAny()).ToList();

                                if (pathLayouts.Count == 0)
                                {
                                    // The min print time replaces the print time only when it
                                    // exceeds 1. For example, a min of 0.5 with a print time of 3
                                    // gives 3, while a min of 4 gives 4.
                                    var printTime = layer.GetMinPrintTimeOpt() > 1 ? layer.GetMinPrintTimeOpt() : layer.GetPrintTimeOpt();

                                    layer.GetBaseIslands().AddRange(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, baseArea,
                                        layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.BaseIsland, globalBoundingBox, printTime, UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));
                                }
                                else
                                {
                                    // With path layouts present, baseArea itself is not turned
                                    // into islands. Each layout's area becomes base islands using
                                    // that layout's own print time.
                                    foreach (var pathLayout in pathLayouts)
                                    {
                                        layer.GetBaseIslands().AddRange(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, pathLayout.GetAreaOpt(),
                                            layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.BaseIsland, globalBoundingBox, pathLayout.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));
                                    }
                                }
                            }
                        }

                        // Dist-to-people islands are appended whether or not any base islands were
                        // built.
                        if (layer.GetDistToPeopleOpt().TrueAny())
                        {
                            layer.GetDistToPeopleIslands().AddRange(SupportIslandFactory.CreateSupportIslandData(entityFillerHelper, sessionSet, layer.GetDistToPeopleOpt(),
                                layer.GetHeightOpt(), layer.GetThicknessOpt(), SupportIslandType.DistToPeopleIsland, globalBoundingBox, layer.GetPrintTimeOpt(), UseMask: true, ExtendEdges: null, mirrorZId: layer.GetMirrorZId()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns normally when layerIndex passes the range check against the layer count. On an
        /// ArgumentException it throws a new one whose message adds the layer height in front of
        /// the original message, keeping ParamName and the inner exception.
        /// </summary>
        private static void RethrowWithLayerDetails(SupportLayerData layer, int layerIndex, string message)
        {
            try
            {
                ArgumentGuard.CheckRange(layerIndex, layer.GetLayerCountOpt(), StringTable.GetFormatString(43563), message);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException($"{StringTable.GetFormatString(43557)}{layer.GetHeightOpt()}{StringTable.GetFormatString(43628)}{ex.Message}", ex.ParamName, ex);
            }
        }

        public void GenerateSupportIslands(
        List<SupportLayerData> layers,
        List<List<List<ScaledPoint>>> thickSupportArea,
        Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> expanded, List<List<List<ScaledPoint>>> @base)> microlayerSupportData,
        BoundingBox globalBoundingBox)
        {
            // Passes CancellationToken.None, so callers of this overload cannot cancel the work.
            GenerateSupportIslands(layers, thickSupportArea, microlayerSupportData, globalBoundingBox, CancellationToken.None);
        }
    }
}
