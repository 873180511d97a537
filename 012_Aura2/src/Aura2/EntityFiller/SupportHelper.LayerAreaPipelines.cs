/*
 * Builds the support areas for a stack of layers; each of the first two methods walks the list
 * from its last index down to index 0. ProcessDualMicroLayersTrimAsync plans main and overlap
 * areas for each layer and carries each layer's second-pass plan into the next lower index as
 * extra required area. OffsetLayerPolygonsAsync merges each layer's polygons with those read from
 * index i + 1, which this downward loop has already handled, then smooths them.
 * BuildGroupedLayerAreasAsync computes areas once for all layers, or once for each group of parts,
 * mapping each group's results back through its clip bounds.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using Newtonsoft.Json;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Aura2.EntityFiller.SupportHelper;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Plans the main and overlap support areas of each micro layer, top down,
        /// carrying the supported areas of a layer into the layer below it.
        /// </summary>
        public static async Task ProcessDualMicroLayersTrimAsync(
            List<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> layerAreas,
            bool reuseCached,
            long minWidth,
            long maxWidth,
            double ratio,
            NormalSupportStyle style,
            CancellationToken cancelToken = default)
        {
            // Both carried sets start empty, so the layer at the last index gets nothing from
            // above.
            Paths64 carriedMain = PathFactory2.Create();
            Paths64 carriedOverlap = PathFactory2.Create();

            // We iterate TOP DOWN. We project requirements downwards.
            for (int i = layerAreas.Count - 1; i >= 0; i--)
            {
                cancelToken.ThrowIfCancellationRequested();
                var areas = layerAreas[i].Areas;
                var layerPaths = SingletonHolder2865.Copy(GetLayerPathsFunc(layerAreas[i].Layer));
                var mainAreas = MicroLayerAreasA.Get(areas);
                var overlapAreas = MicroLayerAreasB.Get(areas);
                // Only main gets the fallback; overlap stays null and is still converted below.
                if (mainAreas == null && overlapAreas == null)
                    mainAreas = AreaFallbackProvider.Get(areas);

                // With reuseCached the layer's own paths are the support source and the drop
                // offset is constant 45. Otherwise MicroAreaSource is used, or an empty list when
                // it returns null, and the drop offset is zero.
                var supportSource = reuseCached
                    ? layerPaths
                    : MicroAreaSource.Get(areas) ?? new List<List<List<ScaledPoint>>>();
                long dropOffset = reuseCached ? ConstantProvider.GetConstant(45) : 0;
                Paths64 supportPaths = PathConverter3.ToPaths(supportSource);

                // Main areas
                Paths64 mainPaths = PathConverter3.ToPaths(mainAreas);
                var mainPlan = SupportCalculator.Calculate(mainPaths, supportPaths, minWidth, maxWidth, ratio, style, dropOffset, cancelToken);
                Paths64 processedMain = PathProcessor.Process(mainPaths, cancelToken);
                Paths64 mainRequired = PathUnion.Union(carriedMain, processedMain);
                mainRequired = PathUnion.Union(mainRequired, PointLoader.Load(mainPlan));
                // The bounds of the combined required area are stored before the second pass runs.
                AreaSetter6.Set(areas, PathBoundsReader.Read(mainRequired));
                var mainSupportPlan = SupportCalculator.Calculate(mainRequired, supportPaths, minWidth, maxWidth, ratio, style, dropOffset, cancelToken);

                // Overlap areas
                Paths64 layerPathUnion = PathConverter3.ToPaths(layerPaths);
                Paths64 overlapPaths = PathConverter3.ToPaths(overlapAreas);
                // Unlike main, overlap always plans against the layer's own paths with the
                // constant 45 offset, whatever reuseCached says, and its raw paths are not passed
                // through PathProcessor.
                var overlapPlan = SupportCalculator.Calculate(overlapPaths, layerPathUnion, minWidth, maxWidth, ratio, style, ConstantProvider.GetConstant(45), cancelToken);
                Paths64 overlapRequired = PathUnion.Union(carriedOverlap, overlapPaths);
                overlapRequired = PathUnion.Union(overlapRequired, PointLoader.Load(overlapPlan));
                AreaSetter7.Set(areas, PathBoundsReader.Read(overlapRequired));
                var overlapSupportPlan = SupportCalculator.Calculate(overlapRequired, layerPathUnion, minWidth, maxWidth, ratio, style, ConstantProvider.GetConstant(45), cancelToken);

                // Apply results to the layer
                AreaExtender.Set(areas, PointFactory4.Create(mainPlan));
                AreaTrimmer.Set(areas, PointFactory4.Create(overlapPlan));
                AreaFiller2.Set(areas, Holder1632.Combine(PointFactory4.Create(mainPlan), PointFactory4.Create(overlapPlan), false));
                AreaSetter9.Set(areas, Holder1632.Combine(PointFactory4.Create(mainSupportPlan), PointFactory4.Create(overlapSupportPlan), false));
                AreaOffsetter2.Set(areas, Holder1632.Combine(InstanceHolder4762.Create(mainSupportPlan), InstanceHolder4762.Create(overlapSupportPlan), false));
                AreaFiller.Set(areas, PointFactory4.Create(mainSupportPlan));
                AreaCombiner.Set(areas, InstanceHolder4762.Create(mainSupportPlan));
                AreaOffsetSetter.Set(areas, PointFactory4.Create(overlapSupportPlan));
                AreaCloner.Set(areas, InstanceHolder4762.Create(overlapSupportPlan));
                AreaSetter8.Set(areas, AreaOuterSource.Get(areas));

                // Carry the supported areas to the layer below
                carriedMain = PointLoader.Load(mainSupportPlan);
                carriedOverlap = PointLoader.Load(overlapSupportPlan);
            }
        }

        /// <summary>
        /// Merges the polygons of each layer with those of the layer above and smooths them
        /// by offsetting outwards and back inwards, top down.
        /// </summary>
        public static async Task OffsetLayerPolygonsAsync(
            List<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> layerAreas,
            int offset,
            long lowerBound,
            long upperBound,
            long threshold,
            long limit,
            CancellationToken cancelToken = default)
        {
            for (int i = layerAreas.Count - 1; i >= 0; i--)
            {
                cancelToken.ThrowIfCancellationRequested();
                // The layer at the last index has no layer above, so null is passed to Combine.
                var polygonsAbove = i == layerAreas.Count - 1 ? null : AreaPolygonSource.Get(layerAreas[i + 1].Areas);

                var polygons = Holder1632.Combine(AreaFallbackProvider.Get(layerAreas[i].Areas), polygonsAbove, true);
                polygons = AreaMerger.Merge(
                    polygons,
                    PolygonHelper.MakeAHugeMess<List<ScaledPoint>>(ExtraPathSource.Get(layerAreas[i].Layer)),
                    false);
                // Offsetting out and then back in by the same amount closes narrow gaps. With
                // offset 50, two polygons 80 apart each grow by 50 and touch; the shrink by 50
                // keeps them joined. Null polygons stay null.
                polygons = polygons != null
                    ? PolygonOffsetter.Offset(
                        PolygonOffsetter.Offset(polygons, offset, ConstantProvider.GetConstant(2), false),
                        -offset, ConstantProvider.GetConstant(2), false)
                    : null;

                AreaSetter8.Set(layerAreas[i].Areas, InstanceHolder4822.Compute(AreaPolygonSource.Get(layerAreas[i].Areas), threshold, limit));
                AreaSetter8.Set(layerAreas[i].Areas, InstanceHolder3852.Compute(i, layerAreas, lowerBound, upperBound, null).Item2);
                AreaSetter8.Set(layerAreas[i].Areas, polygons);
            }

            // Nothing here awaits real work, so the method finishes synchronously.
            await Task.CompletedTask;
        }

        /// <summary>
        /// Builds the areas of all layers, separately for each group of parts when parts are grouped.
        /// </summary>
        public static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> BuildGroupedLayerAreasAsync(
            List<SupportLayerData> layers,
            SessionSet sessions,
            CancellationToken token,
            Action<string, int, int> progress)
        {
            // Parts are grouped by key and the groups are sorted by key, so they are processed in
            // a fixed order.
            var partGroups = layers
                .SelectMany(DelegateCache2.Instance.GetLayerParts)
                .GroupBy(DelegateCache2.Instance.GetPartKey)
                .OrderBy(DelegateCache2.Instance.SelectPartGroupKey)
                .ToList();

            // When no part has a value, all layers are computed in one call and that result is
            // returned unchanged.
            if (!partGroups.SelectMany(DelegateCache2.Instance.AsPartEnumerable).Any(DelegateCache2.Instance.HasPartValue))
                return await InstanceHolder4832.Compute(layers, sessions, token, progress);

            var result = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();
            foreach (var group in partGroups)
            {
                // Each group gets its own bounds context. Its bounds come from the group's first
                // part, and the group fails with InvalidOperationException if those bounds are
                // null or any part lies outside them.
                var boundsContext = InstanceHolder4842.Create();
                token.ThrowIfCancellationRequested();
                boundsContext.Bounds = InstanceHolder3652.Get(group.First());
                if (boundsContext.Bounds == null || group.Any(boundsContext.IsOutsideBounds))
                    throw new InvalidOperationException(StringTable.GetFormatString(48900));

                var clipBounds = InstanceHolder4852.Create(group.Key, boundsContext.Bounds);
                // Only the layers that pass the clip-bounds filter are computed for this group.
                var groupAreas = await InstanceHolder4832.Compute(InstanceHolder4862.Filter(clipBounds, layers, token), sessions, token, progress);
                foreach (var entry in groupAreas)
                {
                    token.ThrowIfCancellationRequested();
                    // Dictionary.Add throws ArgumentException if two groups map to the same layer
                    // key.
                    result.Add(
                        InstanceHolder4872.Map(clipBounds, entry.Key, token),
                        (InstanceHolder4882.Map(clipBounds, entry.Value.Item1, token), InstanceHolder4882.Map(clipBounds, entry.Value.Item2, token)));
                }
            }

            return result;
        }
    }
}
