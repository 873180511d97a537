/*
 * Computes per-layer support geometry as Clipper2 integer polygons. ComputeSupportRegions sorts
 * layers by top support elevation and collects cached areas from neighbouring layers above and
 * below, splitting them into near and far groups. It passes these groups to
 * _JoinSupportLayerWithInnerModel for the exterior wall and the inner model, then resolves
 * overlaps between support, overhang, bridge and base regions and writes the results onto each
 * SupportLayerData in place. OffsetMicroLayers clips each layer's micro-layer areas to the cached
 * areas whose elevation span contains that layer. Two helpers build cell squares and do floor and
 * ceiling integer division.
 */
using Clipper2Lib;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using System.Threading;
using System.Runtime.CompilerServices;
using Aura2.SettingsDB.Models;
using Aura2.PostProcessors.Blocks;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Builds the closed square of a grid cell: cell (2,-1) with size 100 gives corners from
        /// (200,-100) to (300,0). Checked arithmetic throws OverflowException instead of wrapping
        /// for huge coordinates.
        /// </summary>
        private static Path64 BuildRectanglePath(Cell2 cell, long cellSize)
        {
            long minX = checked(cell.X * cellSize);
            long maxX = checked(minX + cellSize);
            long minY = checked(cell.Y * cellSize);
            long maxY = checked(minY + cellSize);

            return new Path64{
                new Point64(minX, minY),
                new Point64(maxX, minY),
                new Point64(maxX, maxY),
                new Point64(minX, maxY),
            };
        }

        /// <summary>
        /// Floor division. C# '/' truncates toward zero and '%' takes the sign of the dividend, so
        /// a negative remainder means the quotient was rounded up and one is subtracted. For
        /// example, -7 by 2 gives -3 remainder -1 and returns -4, while 7 by 2 returns 3. A zero
        /// multiple throws DivideByZeroException.
        /// </summary>
        private static long DivideRoundDown(long value, long multiple)
        {
            long x = value / multiple;
            if (value % multiple >= 0)
                return x;

            return checked(x - 1);
        }

        /// <summary>
        /// Ceiling division, the mirror of DivideRoundDown: a positive remainder means truncation
        /// rounded down, so one is added. For example, 7 by 2 gives 3 remainder 1 and returns 4,
        /// while -7 by 2 stays -3.
        /// </summary>
        private static long DivideRoundUp(long value, long multiple)
        {
            long x = value / multiple;
            if (value % multiple <= 0)
                return x;

            return checked(x + 1);
        }

        /// <summary>
        /// Narrows each eligible layer's exterior wall and inner model areas to the union of cached
        /// areas whose elevation span fully contains the layer's span, then stores the areas back
        /// with SetAreas. Layers that are null, are bridge layers or have an elevation of zero or
        /// below are left alone. When no cache qualifies, the areas are stored unchanged.
        /// </summary>
        private static void OffsetMicroLayers(IReadOnlyList<(SupportLayerData data, SupportMicroLayerAreas areas)> layerData, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(layerData, nameof(layerData));

            // Collected once before the loop, so every layer is tested against the same cache set,
            // built before any layer in this call is modified.
            List<PathLayout> postCaches = layerData.GetAllSupportPostCachedAreas();

            foreach ((SupportLayerData data, SupportMicroLayerAreas areas) layer in layerData)
            {
                cancellationToken.ThrowIfCancellationRequested();

                SupportLayerData supportLayerData = layer.data;
                SupportMicroLayerAreas microLayerAreas = layer.areas;

                if (supportLayerData != null && microLayerAreas != null && !supportLayerData.IsBridgeLayer && supportLayerData.ElevationMicrons > 0)
                {
                    int currentMaxElevationMicrons = supportLayerData.GetMaxSupportElevationMicrons();
                    // Bottom of the layer's span: a top of 600 with ElevationMicrons 200 gives
                    // 400, so the span tested below runs from 400 to 600.
                    int nextElevationMicrons = checked(currentMaxElevationMicrons - supportLayerData.ElevationMicrons);
                    Paths64 nextElevationPaths = new Paths64();

                    foreach (PathLayout candidates in postCaches)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        if (candidates.Paths.TrueAny() == false)
                            continue;

                        // Bridge caches are measured from their bridge minimum instead of the
                        // regular one.
                        int minElevationMicrons = candidates.IsBridgeLayer ? candidates.BridgeMinElevationMicrons : candidates.MinElevationMicrons;
                        // Keeps only caches that cover the whole span. With a span of 400 to 600,
                        // a cache from 300 to 800 is kept, while one starting at 450 or ending at
                        // 550 is skipped.
                        if (currentMaxElevationMicrons > candidates.MaxElevationMicrons || nextElevationMicrons < minElevationMicrons)
                            continue;

                        nextElevationPaths = Clipper.Union(nextElevationPaths, candidates.Paths.ToPath64List(), FillRule.NonZero);
                    }

                    if(nextElevationPaths.Count > 0)
                    {
                        // Grows the union by 0.1 units with miter joins, treating the paths as
                        // closed polygons, before it is used as a clip mask for both areas.
                        nextElevationPaths = Clipper.InflatePaths(nextElevationPaths, 0.1, JoinType.Miter, EndType.Polygon);

                        microLayerAreas.ExteriorWallArea = Clipper.Intersect(microLayerAreas.ExteriorWallArea.ToPath64List(), nextElevationPaths, FillRule.NonZero).ToScaledPolygons();
                        microLayerAreas.InnerModelArea = Clipper.Intersect(microLayerAreas.InnerModelArea.ToPath64List(), nextElevationPaths, FillRule.NonZero).ToScaledPolygons();
                    }

                    // Called for every eligible layer, whether or not its areas were clipped.
                    supportLayerData.SetAreas(microLayerAreas);
                }
            }
        }

        /// <summary>
        /// Fills each layer's support, overhang, bridge and base area properties. For each layer it
        /// returns the union of both base regions and the union of covered regions with the layer's
        /// cached areas. Layers with null data or areas get no entry, and the same SupportLayerData
        /// appearing twice with non-empty areas makes ToDictionary throw ArgumentException.
        /// </summary>
        internal static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> innerModelDataLst, List<List<List<ScaledPoint>>> supportDataLst)> ComputeSupportRegions(
                                                                                                                                                    List<(SupportLayerData data, SupportMicroLayerAreas areas)> layerData,
                                                                                                                                                    SessionSet session,
                                                                                                                                                    CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(layerData, nameof(layerData));
            ArgumentNullException.ThrowIfNull(session, nameof(session));

            var result = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> innerModelDataLst, List<List<List<ScaledPoint>>> supportDataLst)>();

            // Sorted ascending by top support elevation, so list index order runs bottom to top;
            // the neighbour lookups below rely on this.
            var orderedEntries = layerData.Where(x => x.data != null && x.areas != null).OrderBy(x => x.data.GetMaxSupportElevationMicrons()).ToList();
            // Only layers with some area get an index in sortedEntries, so neighbour counts step
            // over empty layers. Empty layers are still processed but find no neighbouring caches.
            var sortedEntries = orderedEntries.Where(x => x.areas.InnerModelArea.TrueAny() || x.areas.ExteriorWallArea.TrueAny()).ToList();
            var dictionaryByKey = sortedEntries.Select((x, index) => (x.data, index)).ToDictionary(x => x.data, v => v.index);

            var supportLayerData = orderedEntries.GetAllSupportPostCachedAreas();

            var supportLayerRanges = _GetSupportLayerRanges(session);
            var profileData = _GetProfileData(session);
            var supportStyle = profileData.SupportStyle;
            // These values are used as layer counts and offsets into sortedEntries, not as
            // distances in microns.
            var supportMultiplierMicrons = supportLayerRanges.AboveLayers;
            var supportRadiusMultiplier = supportLayerRanges.BelowLayers;
            var supportMultiplierMicronsLeft = supportMultiplierMicrons - supportLayerRanges.AboveOffset;
            var supportMultiplierMicronsRight = supportRadiusMultiplier - supportLayerRanges.BelowOffset;

            foreach ((SupportLayerData data, SupportMicroLayerAreas areas) item in orderedEntries)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var supportLayer = item.data;
                var data = item.areas;

                // Every area list is replaced by a new empty list before the layer's regions are
                // computed.
                supportLayer.SupportArea = new List<List<List<ScaledPoint>>>();
                supportLayer.OverhangArea = new List<List<List<ScaledPoint>>>();
                supportLayer.ExteriorWallBaseArea = new List<List<List<ScaledPoint>>>();
                supportLayer.InnerModelBaseArea = new List<List<List<ScaledPoint>>>();
                supportLayer.ExteriorWallSupportArea = new List<List<List<ScaledPoint>>>();
                supportLayer.InnerModelSupportArea = new List<List<List<ScaledPoint>>>();
                supportLayer.ExteriorWallOverhangArea = new List<List<List<ScaledPoint>>>();
                supportLayer.InnerModelOverhangArea = new List<List<List<ScaledPoint>>>();
                supportLayer.ExteriorWallBridgeArea = new List<List<List<ScaledPoint>>>();
                supportLayer.InnerModelBridgeArea = new List<List<List<ScaledPoint>>>();
                supportLayer.BridgeArea = new List<List<List<ScaledPoint>>>();

                List<PathLayout> aboveNearCaches = new List<PathLayout>();
                List<PathLayout> belowNearCaches = new List<PathLayout>();
                List<PathLayout> aboveFarCaches = new List<PathLayout>();
                List<PathLayout> belowFarCaches = new List<PathLayout>();

                // Only layers with non-empty areas look for neighbouring caches; the others keep
                // all four lists empty.
                if (dictionaryByKey.TryGetValue(supportLayer, out int ind))
                {
                    if (supportMultiplierMicrons > 0)
                    {
                        // Topmost layer of the upward window, clamped to the last entry. At index
                        // 5 with AboveLayers 3 it is index 7, and the window's ceiling becomes
                        // that layer's top.
                        int start = Math.Min(sortedEntries.Count - 1, checked(ind + supportMultiplierMicrons - 1));
                        int actualElevationMicrons = sortedEntries[start].data.GetMaxSupportElevationMicrons();

                        int leftElevationMicrons;
                        // Splits the window into near and far caches. With AboveOffset 0 the
                        // threshold is int.MaxValue, so every cache is near. When AboveOffset
                        // equals AboveLayers it is int.MinValue, so every cache is far. Otherwise
                        // it is the top of the layer AboveLayers minus AboveOffset entries up,
                        // counting this one.
                        if (supportLayerRanges.AboveOffset != 0)
                            leftElevationMicrons = supportMultiplierMicronsLeft == 0
                                ? int.MinValue
                                : sortedEntries[Math.Min(sortedEntries.Count - 1, checked(ind + supportMultiplierMicronsLeft - 1))].data.GetMaxSupportElevationMicrons();
                        else
                            leftElevationMicrons = int.MaxValue;

                        // Selects caches starting strictly above this layer's top and no higher
                        // than the window ceiling; those starting above the threshold go to the
                        // far group.
                        foreach (PathLayout cache in supportLayerData.Where(x => x.MinElevationMicrons > supportLayer.GetMaxSupportElevationMicrons() && x.MinElevationMicrons <= actualElevationMicrons))
                            (cache.MinElevationMicrons > leftElevationMicrons ? aboveFarCaches : aboveNearCaches).Add(cache);
                    }

                    if (supportRadiusMultiplier > 0)
                    {
                        // Lowest layer of the downward window, clamped to 0: at index 5 with
                        // BelowLayers 3 it is index 3. The range runs from that layer's bottom,
                        // exclusive, to this layer's bottom, inclusive, and is compared against
                        // cache maxima.
                        int end = Math.Max(0, checked(ind - supportRadiusMultiplier + 1));
                        SupportLayerData lowestLayer = sortedEntries[end].data;
                        int rangeStartMicrons = checked(lowestLayer.GetMaxSupportElevationMicrons() - lowestLayer.ElevationMicrons);
                        int rangeEndMicrons = checked(supportLayer.GetMaxSupportElevationMicrons() - supportLayer.ElevationMicrons);

                        // The threshold defaults to int.MinValue, making every cache near when
                        // BelowOffset is not positive. When BelowLayers equals BelowOffset it is
                        // int.MaxValue, making every cache far. Otherwise it is the bottom of the
                        // layer BelowLayers minus BelowOffset entries down. This side steps ind
                        // minus the count, while the upward side steps ind plus the count minus
                        // one.
                        int rightElevationMicrons = int.MinValue;
                        if (supportLayerRanges.BelowOffset > 0)
                        {
                            if (supportMultiplierMicronsRight == 0)
                            {
                                rightElevationMicrons = int.MaxValue;
                            }
                            else
                            {
                                SupportLayerData spacingLayer = sortedEntries[Math.Max(0, ind - supportMultiplierMicronsRight)].data;
                                rightElevationMicrons = checked(spacingLayer.GetMaxSupportElevationMicrons() - spacingLayer.ElevationMicrons);
                            }
                        }

                        // Caches ending above the threshold are near and the rest are far.
                        foreach (PathLayout cache in supportLayerData.Where(x => x.MaxElevationMicrons > rangeStartMicrons && x.MaxElevationMicrons <= rangeEndMicrons))
                            (cache.MaxElevationMicrons > rightElevationMicrons ? belowNearCaches : belowFarCaches).Add(cache);
                    }
                }

                // Both calls get the same cache groups and differ only in the source area and in
                // which area of each cache the selector reads.
                PathSet exteriorWallRegions = _JoinSupportLayerWithInnerModel(data.ExteriorWallArea,
                                                                             aboveNearCaches,
                                                                             belowNearCaches,
                                                                             aboveFarCaches,
                                                                             belowFarCaches,
                                                                             (x) => x.GetExteriorWallArea(supportStyle),
                                                                             profileData,
                                                                             supportStyle,
                                                                             cancellationToken);

                PathSet innerModelRegions = _JoinSupportLayerWithInnerModel(data.InnerModelArea,
                                                                           aboveNearCaches,
                                                                           belowNearCaches,
                                                                           aboveFarCaches,
                                                                           belowFarCaches,
                                                                           (x) => x.GetInnerModelArea(supportStyle),
                                                                           profileData,
                                                                           supportStyle,
                                                                           cancellationToken);

                // Overlaps are resolved by priority: support beats overhang, overhang beats bridge
                // and bridge beats base. Within each class the inner model keeps shared area while
                // the exterior wall loses it. Afterwards no two of the eight regions overlap.
                exteriorWallRegions.SupportPaths = Clipper.Difference(exteriorWallRegions.SupportPaths, innerModelRegions.SupportPaths, FillRule.NonZero);
                Paths64 supportPaths = Clipper.Union(exteriorWallRegions.SupportPaths, innerModelRegions.SupportPaths, FillRule.NonZero);

                innerModelRegions.OverhangPaths = Clipper.Difference(innerModelRegions.OverhangPaths, supportPaths, FillRule.NonZero);
                // The exterior overhang also loses whatever the inner model overhang has already
                // claimed.
                exteriorWallRegions.OverhangPaths = Clipper.Difference(exteriorWallRegions.OverhangPaths, Clipper.Union(supportPaths, innerModelRegions.OverhangPaths, FillRule.NonZero), FillRule.NonZero);

                Paths64 overhangPaths = Clipper.Union(exteriorWallRegions.OverhangPaths, innerModelRegions.OverhangPaths, FillRule.NonZero);
                // Running mask of claimed area, grown after each class so that later classes only
                // fill what is left.
                Paths64 coveredPaths = Clipper.Union(supportPaths, overhangPaths, FillRule.NonZero);

                innerModelRegions.BridgePaths = Clipper.Difference(innerModelRegions.BridgePaths, coveredPaths, FillRule.NonZero);
                exteriorWallRegions.BridgePaths = Clipper.Difference(exteriorWallRegions.BridgePaths, Clipper.Union(coveredPaths, innerModelRegions.BridgePaths, FillRule.NonZero), FillRule.NonZero);

                Paths64 bridgePaths = Clipper.Union(exteriorWallRegions.BridgePaths, innerModelRegions.BridgePaths, FillRule.NonZero);
                Paths64 occupiedPaths = Clipper.Union(coveredPaths, bridgePaths, FillRule.NonZero);

                innerModelRegions.BasePaths = Clipper.Difference(innerModelRegions.BasePaths, occupiedPaths, FillRule.NonZero);
                exteriorWallRegions.BasePaths = Clipper.Difference(exteriorWallRegions.BasePaths, Clipper.Union(occupiedPaths, innerModelRegions.BasePaths, FillRule.NonZero), FillRule.NonZero);

                // These writes replace the empty lists assigned at the start of the iteration.
                supportLayer.ExteriorWallBaseArea = exteriorWallRegions.BasePaths.ToScaledPolygons();
                supportLayer.InnerModelBaseArea = innerModelRegions.BasePaths.ToScaledPolygons();
                supportLayer.ExteriorWallSupportArea = exteriorWallRegions.SupportPaths.ToScaledPolygons();
                supportLayer.InnerModelSupportArea = innerModelRegions.SupportPaths.ToScaledPolygons();
                supportLayer.ExteriorWallOverhangArea = exteriorWallRegions.OverhangPaths.ToScaledPolygons();
                supportLayer.InnerModelOverhangArea = innerModelRegions.OverhangPaths.ToScaledPolygons();
                supportLayer.ExteriorWallBridgeArea = exteriorWallRegions.BridgePaths.ToScaledPolygons();
                supportLayer.InnerModelBridgeArea = innerModelRegions.BridgePaths.ToScaledPolygons();
                supportLayer.SupportArea = supportPaths.ToScaledPolygons();
                supportLayer.OverhangArea = overhangPaths.ToScaledPolygons();

                supportLayer.BridgeArea = bridgePaths.ToScaledPolygons();
                // First returned value: all base area from both sources.
                List<List<List<ScaledPoint>>> innerModelDataLst = Clipper.Union(exteriorWallRegions.BasePaths, innerModelRegions.BasePaths, FillRule.NonZero).ToScaledPolygons();

                Paths64 cachedAreaPaths = supportLayer.CachedAreas.ToOffsetPaths();
                // Second returned value: support plus overhang area together with the layer's own
                // cached areas; bridge area is not added here.
                List<List<List<ScaledPoint>>> supportDataLst = Clipper.Union(coveredPaths, cachedAreaPaths, FillRule.NonZero).ToScaledPolygons();

                List<PathLayout> cachedAreas = supportLayer.CachedAreas ?? new List<PathLayout>();
                // Island area comes from the layer's cached areas, skipping bridge-layer caches; a
                // null list yields an empty result.
                supportLayer.IslandArea = cachedAreas.Where(x => !x.IsBridgeLayer).ToOffsetPaths().ToScaledPolygons();

                // Indexer assignment, so a repeated data object with empty areas overwrites its
                // earlier entry instead of throwing.
                result[supportLayer] = (innerModelDataLst, supportDataLst);
            }

            return result;
        }
    }
}
