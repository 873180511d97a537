/*
 * Combines each layer's support regions with the contour areas of neighbouring layers that lie
 * within a top and a bottom vertical clearance. The async entry points run one calculation per
 * layer index through Parallel.For, store each result in an array slot, and write non-empty
 * results back into the shared RegionsSupport fields only after the loop ends. For every candidate
 * layer, CollectSupportPolygons decides whether it is in range and whether its Z span overlaps
 * directly, and picks split or plain contour areas to match. Index-search helpers find layers
 * below or above a Z clearance, and BuildDefaultSupportGeometry yields one rectangle covering the
 * bed.
 */
#pragma warning disable CS0219 // Variable is assigned but its value is never used

using Aura2.EntityFiller;
using Aura2.Geometry;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using g3;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        //trimming of supports:
        [ExcludeFromCodeCoverage]
        public static async Task TrimSupportsAsync(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microlayersData, SessionSet sessionSet, CancellationToken token)
        {

            // The same configured distance is passed as both the top and the bottom clearance, so
            // the search window is symmetric around the layer.
            await TrimSupportsBetweenLayersAsync(microlayersData, token, Settings.Default.SupportTrimMinimalDistanceUm, Settings.Default.SupportTrimMinimalDistanceUm);
        }

        internal static async Task TrimSupportsBetweenLayersAsync(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microLayersData, CancellationToken token, long topZDistanceUM, long bottomZDistanceUM)
        {
            // The whole parallel pass runs on a thread-pool thread, so the awaiting caller is not
            // blocked while every layer is processed.
            await Task.Run(() =>
            {
                (int consumedIndex, List<List<List<ScaledPoint>>> cumulativeLayerRegions)[] results = new (int, List<List<List<ScaledPoint>>>)[microLayersData.Count];
                // If the token is cancelled, Parallel.For throws OperationCanceledException before
                // the write-back loop runs, so no layer's RegionsSupport is changed.
                Parallel.For(0, microLayersData.Count, new ParallelOptions { CancellationToken = token }, i =>
                {
                    // Each iteration writes only its own slot, so no locking is needed; the shared
                    // layer data is only read here.
                    results[i] = TrimSupports(i, microLayersData, topZDistanceUM, bottomZDistanceUM);
                });

                // Write-back happens on one thread after every layer is computed, so no iteration
                // ever reads a RegionsSupport that another iteration has already replaced.
                foreach ((int consumedIndex, List<List<List<ScaledPoint>>> cumulativeLayerRegions) in results)
                {
                    // A null result fails the comparison because null > 0 is false, so the layer
                    // keeps its existing RegionsSupport, just as it does for an empty result.
                    if (cumulativeLayerRegions?.Count > 0)
                    {
                        microLayersData[consumedIndex].microLayerSet.RegionsSupport = cumulativeLayerRegions;
                    }
                }
            });
        }

        /// <summary>
        /// Mirrors TrimSupportsBetweenLayersAsync, but the neighbouring areas come from
        /// objectLayerAreas instead of from the support layers themselves.
        /// </summary>
        internal static async Task TrimSupportsForObjectLayersAsync(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microLayersData, IReadOnlyList<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> objectLayerAreas, CancellationToken token, long topZDistanceUM, long bottomZDistanceUM)
        {
            await Task.Run(() =>
            {
                (int consumedIndex, List<List<List<ScaledPoint>>> cumulativeLayerRegions)[] results = new (int, List<List<List<ScaledPoint>>>)[microLayersData.Count];
                Parallel.For(0, microLayersData.Count, new ParallelOptions { CancellationToken = token }, i =>
                {
                    // The object layer list replaces microLayersData only as the source of
                    // neighbour areas; the layer's own RegionsSupport and Z data still come from
                    // microLayersData[i].
                    results[i] = TrimSupports(i, microLayersData, topZDistanceUM, bottomZDistanceUM, objectLayerAreas);
                });

                foreach ((int consumedIndex, List<List<List<ScaledPoint>>> cumulativeLayerRegions) in results)
                {
                    if (cumulativeLayerRegions?.Count > 0)
                    {
                        microLayersData[consumedIndex].microLayerSet.RegionsSupport = cumulativeLayerRegions;
                    }
                }
            });
        }

        /// <summary>
        /// Accumulates the support regions of the given layer with the areas of the layers within the given vertical distances.
        /// </summary>
        /// <param name="index">Layer index.</param>
        /// <param name="microlayersData">Support micro layers.</param>
        /// <param name="topZDistanceUM">Support overhang sampling distance when there is model geometry above.</param>
        /// <param name="bottomZDistanceUM">Support overhang sampling distance when there is model geometry below.</param>
        /// <returns>The layer index together with its accumulated support regions.</returns>
        public static (int, List<List<List<ScaledPoint>>>) TrimSupports(int index, List<(SupportLayerData, SupportMicroLayerAreas)> microlayersData, long topZDistanceUM, long bottomZDistanceUM, IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> objectLayerAreas = null)
        {
            // A contour offset of 0 makes CollectSupportPolygons derive the layer's lower bound
            // from GetSupportKind.
            return (index, TrimSupportLayer(index, microlayersData[index].Item2.RegionsSupport, microlayersData, topZDistanceUM, bottomZDistanceUM, objectLayerAreas, 0));
        }

        private static List<List<List<ScaledPoint>>> TrimSupportLayer(int index, List<List<List<ScaledPoint>>> regions, List<(SupportLayerData, SupportMicroLayerAreas)> microlayersData, long topZDistanceUM, long bottomZDistanceUM, IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> objectLayerAreas = null, int contourOffsetUM = 0)
        {
            // A layer without support regions starts from an empty list, so the result holds only
            // the collected neighbour areas.
            regions ??= new List<List<List<ScaledPoint>>>();
            // When objectLayerAreas is null, the candidate list is microlayersData itself, which
            // includes the current layer, so the layer's own contours are combined too.
            return regions.Cumulate(CollectSupportPolygons(microlayersData[index].Item1, objectLayerAreas ?? microlayersData, topZDistanceUM, bottomZDistanceUM, contourOffsetUM));
        }

        private static List<List<List<ScaledPoint>>> CollectSupportPolygons(SupportLayerData layerData, IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> microlayersData, long topZDistanceUM, long bottomZDistanceUM, int contourOffsetUM = 0)
        {
            ArgumentNullException.ThrowIfNull(layerData, nameof(layerData));
            ArgumentNullException.ThrowIfNull(microlayersData, nameof(microlayersData));

            long layerZUpperBoundUM = layerData.Z;
            // Example: Z=1000 with no stack distance and a layer thickness of 50 gives a span of
            // 950..1000.
            long layerZLowerBoundUM = layerZUpperBoundUM - (contourOffsetUM > 0 ? contourOffsetUM : GetSupportKind(layerData)); //we take the lower boundary of the layer on which the trimming work (for a correct union)
            List<List<List<ScaledPoint>>> accumulatedLayersGeom = new List<List<List<ScaledPoint>>>();
            foreach ((SupportLayerData layerData, SupportMicroLayerAreas microLayerSet) layer in microlayersData)
            {
                long currentZUpperBoundUM = layer.layerData.Z;
                long currentZLowerBoundUM = currentZUpperBoundUM - layer.layerData.LayerThicknessUM;

                // Skips a candidate whose bottom is at least topZDistanceUM above this layer's
                // top, or whose top is at least bottomZDistanceUM below this layer's bottom. With
                // span 950..1000 and both distances at 100, a candidate spanning 1150..1200 is
                // skipped because 1000 <= 1050. A candidate spanning 1050..1100 is kept. An exact
                // gap of the distance counts as out of range.
                if (layerZUpperBoundUM <= currentZLowerBoundUM - topZDistanceUM || layerZLowerBoundUM >= currentZUpperBoundUM + bottomZDistanceUM)
                {
                    continue;
                }

                //add to the collection
                accumulatedLayersGeom = accumulatedLayersGeom.Cumulate((layerZUpperBoundUM > currentZLowerBoundUM && layerZLowerBoundUM < currentZUpperBoundUM)
                    ? GetLayerSupportAreasWithFallback(layer)
                    : GetLayerSupportAreas(layer), false);
            }

            return accumulatedLayersGeom;
        }

        /// <summary>
        /// Returns the stack Z distance when it is positive, otherwise the configured layer
        /// thickness, and 0 for null data. Example: stack distance 0 and thickness 50 give 50.
        /// </summary>
        private static int GetSupportKind(SupportLayerData layerData)
        {
            if (layerData != null && layerData.Settings.SupportStackZDistanceInUM > 0)
            {
                return layerData.Settings.SupportStackZDistanceInUM;
            }

            return layerData == null ? 0 : layerData.Settings.LayerThicknessInUM;
        }

        /// <summary>
        /// Prefers the stored contour regions and calls GetLayerPathsFunc on the layer data only
        /// when RegionsContour is null.
        /// </summary>
        private static List<List<List<ScaledPoint>>> GetLayerSupportAreas((SupportLayerData layerData, SupportMicroLayerAreas microLayerSet) layer)
        {
            if (layer.microLayerSet.RegionsContour is not null)
            {
                return layer.microLayerSet.RegionsContour.AsLayerRegions();
            }

            return GetLayerPathsFunc(layer.layerData).AsLayerRegions();
        }

        /// <summary>
        /// Lookup order is RegionsContourSplit, then RegionsContour, then GetLayerPathsFunc, taking
        /// the first one available.
        /// </summary>
        private static List<List<List<ScaledPoint>>> GetLayerSupportAreasWithFallback((SupportLayerData layerData, SupportMicroLayerAreas microLayerSet) layer)
        {
            if (layer.microLayerSet.RegionsContourSplit is not null)
            {
                return layer.microLayerSet.RegionsContourSplit.AsLayerRegions();
            }

            return layer.microLayerSet.RegionsContour is null
                ? GetLayerPathsFunc(layer.layerData).AsLayerRegions()
                : layer.microLayerSet.RegionsContour.AsLayerRegions();
        }

        internal static int FindPreviousSupportIndex(List<(SupportLayerData, SupportMicroLayerAreas)> microlayersData, int index, long topZDistanceUM)
        {
            // A negative distance is clamped to 0, so the scan can then return index itself.
            long TopZ = microlayersData[index].Item1.Z - Math.Max(0, topZDistanceUM);
            int k;
            // Scans downward from index, including index, and returns the first layer whose Z is
            // at or below the threshold. Example: Zs 50,100,150,200 with index 3 and distance 100
            // give threshold 100, so the result is 1. When nothing qualifies, the result is 0.
            for (k = index; k >= 0; k--)
            {
                if (microlayersData[k].Item1.Z <= TopZ)
                {
                    return k;
                }
            }
            return 0;
        }

        private static int FindPreviousSupportIndexChecked(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microlayersData, int index, long topZDistanceUM)
        {
            long topZ = microlayersData[index].Item1.Z - Math.Max(0, topZDistanceUM);
            // The flag from PreviousLayerPartial is computed once for the whole list and passed to
            // every PartialSupport check.
            bool engraving = PreviousLayerPartial(microlayersData);

            for (int k = index; k >= 0; k--)
            {
                if (microlayersData[k].layerData.Z <= topZ && PartialSupport(microlayersData[k].layerData, engraving))
                {
                    return k;
                }
            }

            // Fallback when no qualifying layer lies below the threshold: returns the
            // lowest-indexed layer up to index that passes PartialSupport, ignoring Z.
            for (int k = 0; k <= index; k++)
            {
                if (PartialSupport(microlayersData[k].layerData, engraving))
                {
                    return k;
                }
            }

            return 0;
        }

        internal static int FindNextSupportIndex(List<(SupportLayerData, SupportMicroLayerAreas)> microlayersData, int index, long topZDistanceUM)
        {
            // Reads index - 1, so index must be at least 1 or the indexer throws.
            long TopZ = microlayersData[index - 1].Item1.Z + Math.Max(0, topZDistanceUM); // always there is a previous layer when we need this
            for (int k = index; k < microlayersData.Count; k++)
            {
                // Compares each candidate's bottom (Z minus thickness) with the threshold.
                // Example: previous Z=100 and distance 50 give threshold 150, so a layer with
                // Z=200 and thickness 50 has bottom 150 and is selected.
                if (microlayersData[k].Item1.Z - microlayersData[k].Item1.LayerThicknessUM >= TopZ)
                {
                    return k;
                }
            }
            return -1; //all trimmed
        }

        private static int FindNearestSupportAbove(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microlayersData, int index, long topZDistanceUM)
        {
            // Also reads index - 1, so index 0 throws.
            long bottomZ = microlayersData[index - 1].layerData.Z + Math.Max(0, topZDistanceUM);
            bool engraving = PreviousLayerPartial(microlayersData);

            for (int k = index; k < microlayersData.Count; k++)
            {
                // The candidate's bottom comes from GetSupportKind rather than LayerThicknessUM,
                // so a positive stack distance moves the bottom lower.
                if (PartialSupport(microlayersData[k].layerData, engraving) && microlayersData[k].layerData.Z - GetSupportKind(microlayersData[k].layerData) >= bottomZ)
                {
                    return k;
                }
            }

            return -1; // all trimmed
        }

        internal static List<List<List<ScaledPoint>>> BuildDefaultSupportGeometry(SessionSet sessionSet)
        {
            ArgumentNullException.ThrowIfNull(sessionSet, nameof(sessionSet));

            // Rounding uses banker's rounding, so 120000.5 becomes 120000 and 120001.5 becomes
            // 120002. The checked cast throws OverflowException for values outside the long range
            // and for NaN.
            long bedSizeXUM = checked((long)Math.Round((double)sessionSet.Device.BedSizeXUM.Total, MidpointRounding.ToEven));
            long bedSizeYUM = checked((long)Math.Round((double)sessionSet.Device.BedSizeYUM.Total, MidpointRounding.ToEven));
            // A non-positive bed dimension yields no regions instead of a degenerate rectangle.
            if (bedSizeXUM <= 0 || bedSizeYUM <= 0)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            // Builds one region holding one polygon: the bed rectangle from the origin to (X, Y),
            // with every corner at height 0.
            return [[[new ScaledPoint(0, 0, 0), new ScaledPoint(bedSizeXUM, 0, 0), new ScaledPoint(bedSizeXUM, bedSizeYUM, 0), new ScaledPoint(0, bedSizeYUM, 0)]]];
        }

        internal static void ApplySupportTrimming(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microlayersData, GridSettings result, long topZDistanceUM, long bottomZDistanceUM)
        {
            // Forwards with the minimum-thickness flag fixed to false, a null argument and
            // CancellationToken.None, so this call cannot be cancelled.
            TrimSupports(microlayersData, result, topZDistanceUM, bottomZDistanceUM, false, null, CancellationToken.None);
        }

        internal static void ApplySupportTrimmingOptional(List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerSet)> microlayersData, GridSettings result, long topZDistanceUM, long bottomZDistanceUM, bool enforceMinimumThickness)
        {
            // Same as ApplySupportTrimming, except that the caller chooses whether minimum
            // thickness is enforced.
            TrimSupports(microlayersData, result, topZDistanceUM, bottomZDistanceUM, enforceMinimumThickness, null, CancellationToken.None);
        }
    }
}
