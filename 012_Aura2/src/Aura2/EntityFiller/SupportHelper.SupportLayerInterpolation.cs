/*
 * Rebuilds a tree-support layer stack at new Z levels derived from contact-node heights.
 * BuildSupportLayers sorts the layers by Z and unions their outlines cumulatively upward with
 * UnionLayerRegions. It collects node heights into a sorted Z map, which InterpolateLayerOffsets
 * splits into slabs no taller than the max radius. CloneLayerWithOffset then fills each slab from
 * the first input layer at or above the slab's midpoint, and the result replaces the contents of
 * both caller lists in place. ComputeSupportRatio and GroupLayerPaths only read smoothed nodes or
 * already-built layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2;
using Aura2.EntityFiller;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Tree support: helper methods
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// Calculate support density
        /// </summary>
        private static double ComputeSupportRatio(SmoothNodesResult smoothedNodes)
        {
            // A null result or an empty layer map yields 0.0.
            if (smoothedNodes?.NodesByLayer == null || smoothedNodes.NodesByLayer.Count == 0)
                return 0.0;

            int totalNodes = 0;
            int layerCount = 0;

            foreach (var kvp in smoothedNodes.NodesByLayer)
            {
                // Layers with null or empty node lists are left out of both counts, so they do not
                // lower the average; counts 3, 0 and 5 give 8 / 2 = 4.0.
                if (kvp.Value != null && kvp.Value.Count > 0)
                {
                    totalNodes += kvp.Value.Count;
                    layerCount++;
                }
            }

            // The guard covers a map in which every layer is empty.
            return layerCount > 0 ? (double)totalNodes / layerCount : 0.0;
        }

        /// <summary>
        /// Apply support modifications to layer data
        /// </summary>
        internal static List<SupportLayerData> BuildSupportLayers(
            List<SupportLayerData> layers,
            List<List<SupportLayerData>> layersModified,
            ContactPointsResult contactPoints,
            TreeSupportConfig config)
        {
            if (layers == null) throw new ArgumentNullException(nameof(layers));
            if (layersModified == null) throw new ArgumentNullException(nameof(layersModified));
            if (contactPoints == null) throw new ArgumentNullException(nameof(contactPoints));
            if (config == null) throw new ArgumentNullException(nameof(config));

            // These early returns hand back the same list untouched, leaving layersModified and
            // contactPoints alone.
            if (layers.Count == 0 || !config.HasModifiers())
                return layers;

            if (contactPoints.NodesByLayer == null || contactPoints.NodesByLayer.Count == 0)
                return layers;

            // Negative radii are clamped to zero before the range check, so min -5 and max 10
            // become 0 and 10.
            int minDigSize = Math.Max(0, config.ModifierMinRadius);
            int maxDigSize = Math.Max(0, config.ModifierMaxRadius);
            if (minDigSize > maxDigSize)
                throw new ArgumentOutOfRangeException(nameof(config.ModifierMinRadius), "Min radius must not exceed max radius.");

            // This is a sorted copy, so the later Clear on layers does not affect it;
            // contactPolygons, unionedRegions and accumulatedRadii are all indexed in this Z
            // order.
            var layersByZ = layers
                .OrderBy(layer => layer.ZScaled)
                .ToList();
            var contactPolygons = layersByZ
                .Select(layer => layer.OutlineSet)
                .ToList();

            var selectedLayerInfo = layersByZ
                .Select((layer, index) => (layer.ZScaled, contactPolygons[index]))
                .ToArray();
            // Entry i holds the union of the outlines of layers 0 through i.
            var unionedRegions = UnionLayerRegions(contactPolygons);
            var accumulatedRadii = Enumerable.Range(0, layersByZ.Count)
                .Select(index => layersByZ[index].AccumulatedRadiusAtZ)
                .ToList();
            // Seeding with the lowest layer's Z makes interpolation start at the bottom layer even
            // when no node sits there.
            var accumulatedRadiiByZ = new SortedDictionary<int, int>
            {
                [layersByZ[0].ZScaled] = layersByZ[0].TotalThickness
            };

            foreach (var node in contactPoints.NodesByLayer.Where(entry => entry.Value != null).SelectMany(entry => entry.Value))
            {
                // Checked conversions throw OverflowException if a scaled Z, a radius or nodeZ
                // minus radius leaves the int range.
                int nodeZ = checked((int)XyzScale.ZToScaled(node.Z));
                int nodeRadius = checked((int)XyzScale.ZToScaled(node.Radius));

                // Each node adds its own height and the height one radius below it; TryAdd keeps
                // the first entry for a repeated Z, so a node at 500 with radius 200 adds 500 and
                // 300 unless they are already present.
                accumulatedRadiiByZ.TryAdd(nodeZ, nodeRadius);
                accumulatedRadiiByZ.TryAdd(checked(nodeZ - nodeRadius), 0);
            }

            // The result is ascending by Z, each entry paired with the height of the slab just
            // below it.
            var regionsToDigScaled = InterpolateLayerOffsets(
                accumulatedRadiiByZ,
                layersByZ[0],
                minDigSize,
                maxDigSize);

            // Membership tells whether a generated Z level coincides with an input layer.
            var modifierZLevels = layersByZ.Select(layer => layer.ZScaled).ToHashSet();

            var modifiedLayers = new List<SupportLayerData>(regionsToDigScaled.Count);
            int layerIndex = 0;
            for (int regionZIndex = 0; regionZIndex < regionsToDigScaled.Count; regionZIndex++)
            {
                var regionDef = regionsToDigScaled[regionZIndex];
                int regionZ = regionDef.ZScaled;
                int digSize = regionDef.DigSize;

                // Skips layers below the slab midpoint regionZ minus digSize/2, compared doubled
                // in long to avoid halving an odd digSize and to avoid overflow. Because regions
                // ascend, layerIndex only moves forward. For regionZ 267 and digSize 84, layers
                // with Z below 225 are skipped.
                for (; layerIndex < layersByZ.Count && 2L * layersByZ[layerIndex].ZScaled < 2L * regionZ - digSize; layerIndex++)
                {
                }

                // A slab above the topmost layer takes that topmost layer.
                var sourceLayerIndex = Math.Min(layerIndex, layersByZ.Count - 1);
                var sourceLayer = layersByZ[sourceLayerIndex];
                // The flag is true only when regionZ matches no input layer Z.
                var modifiedLayer = CloneLayerWithOffset(
                    layer: sourceLayer,
                    layerIndex: regionZIndex,
                    zScaled: regionZ,
                    digSize: digSize,
                    sourceLayerIndex: sourceLayerIndex,
                    isModifierZLevel: !modifierZLevels.Contains(regionZ));
                // The outline becomes the cumulative union for the source layer, copied so the
                // layers do not share ring lists.
                modifiedLayer.OutlineSet = ContourUtilities.CopyRegionSets(unionedRegions[sourceLayerIndex]);
                // The same three lookup objects are assigned to every generated layer.
                modifiedLayer.ContactPolygons = contactPolygons;
                modifiedLayer.SelectedLayerInfo = selectedLayerInfo;
                modifiedLayer.AccumulatedRadii = accumulatedRadii;
                modifiedLayers.Add(modifiedLayer);
            }

            contactPoints.WithAssignedSupportLayers(modifiedLayers);

            // Rewriting in place lets holders of the caller's list see the new stack, whose count
            // can differ from the input's.
            layers.Clear();
            layers.AddRange(modifiedLayers);

            // One single-element group per generated layer, in the same order.
            layersModified.Clear();
            foreach (var layer in modifiedLayers)
            {
                layersModified.Add(new List<SupportLayerData> { layer });
            }

            ApplyContactPointGeometry();
            return layers;
        }

        /// <summary>
        /// Collect the region sets of the selected layers per Z level
        /// </summary>
        private static IReadOnlyList<(int ZScaled, List<List<List<ScaledPoint>>> RegionSets)> GroupLayerPaths(
            IReadOnlyList<SupportLayerData> selectedLayers)
        {
            // Layers built by BuildSupportLayers all receive the same SelectedLayerInfo, so the
            // first flagged layer's info is returned unchanged.
            var firstModifiedLayer = selectedLayers.FirstOrDefault(layer => layer.IsModifierZLevel);
            var selectedInfo = firstModifiedLayer?.SelectedLayerInfo;
            if (selectedInfo is not null)
            {
                return selectedInfo;
            }

            // As a fallback, one entry is taken per distinct flagged Z, ascending, from the first
            // layer at that Z and its first non-empty region set. A layer without one contributes
            // the default tuple (Z 0, null sets), and no flagged layers gives an empty array.
            var precalculated = selectedLayers
                .Where(layer => layer.IsModifierZLevel)
                .GroupBy(layer => layer.ZScaled)
                .OrderBy(group => group.Key)
                .Select(group => group.First())
                .Select(representative => representative.SelectedLayerInfo?.FirstOrDefault(item => item.RegionSets.Count != 0) ?? default)
                .ToArray();

            return precalculated;
        }

        /// <summary>
        /// Union the regions of each layer, carrying the result over to the next layer
        /// </summary>
        private static List<List<List<List<ScaledPoint>>>> UnionLayerRegions(
            IReadOnlyList<List<List<List<ScaledPoint>>>> layerRegions)
        {
            // The output has exactly one entry per input, in the same order, which the index
            // lookups in BuildSupportLayers rely on.
            var preModifiedRegions = new List<List<List<List<ScaledPoint>>>>(layerRegions.Count);

            // The accumulator is carried across iterations, so each layer's result includes every
            // layer before it.
            var emptyContours = ScaledGeometry.CreateEmptyRegions(PathKind.Subject, 0);

            foreach (var regionSets in layerRegions)
            {
                foreach (var regionSet in regionSets)
                {
                    foreach (var path in ConvertToPathsD(regionSet))
                    {
                        ScaledGeometry.AddPath(emptyContours, path);
                    }
                }

                // While nothing has accumulated yet, the layer gets an empty list and the
                // accumulator is kept as it is.
                if (emptyContours.IsEmpty)
                {
                    // Add empty region list for this Z-value
                    preModifiedRegions.Add(new List<List<List<ScaledPoint>>>());
                    continue;
                }

                // NonZero fill makes overlapping outlines merge rather than cancel.
                var postModifiedRegions = ScaledGeometry.Union(
                    emptyContours,
                    TreeFillRule.NonZero,
                    0.0,
                    64);

                // Convert to List<List<List<ScaledPoint>>> structure
                preModifiedRegions.Add(ConvertToListStructure(postModifiedRegions));
                // The union result seeds the next layer, which makes the union cumulative.
                emptyContours = ScaledGeometry.PrepareForNextOperation(postModifiedRegions);
            }

            return preModifiedRegions;
        }

        /// <summary>
        /// Build regions to dig scaled for modifier support
        /// </summary>
        private static List<(int ZScaled, int DigSize)> InterpolateLayerOffsets(
            SortedDictionary<int, int> accumulatedRadii,
            SupportLayerData firstLayer,
            int minDigSize,
            int maxDigSize)
        {
            // The bottom layer is seeded with its own thickness; a generated z equal to its Z
            // overwrites that value.
            var regions = new SortedDictionary<int, int>
            {
                [firstLayer.ZScaled] = firstLayer.TotalThickness
            };

            var radiusList = accumulatedRadii.ToList();
            // previousIndex moves only to keys whose gap reached minDigSize, so with min 50 and
            // keys 100, 130 and 200, key 130 is skipped and the next gap of 100 is measured from
            // 100.
            int previousIndex = 0;
            for (int i = 1; i < radiusList.Count; i++)
            {
                var previous = radiusList[previousIndex];
                int startZ = previous.Key;
                var current = radiusList[i];
                int gap = current.Key - startZ;
                if (gap < minDigSize)
                {
                    continue;
                }

                // The gap is split into ceil(gap / max) slabs, at least one.
                int steps = Math.Max(1, (int)Math.Ceiling((double)gap / maxDigSize));
                int limit = startZ;
                for (int step = 1; step <= steps; step++)
                {
                    // Levels are evenly spaced with banker's rounding; for startZ 100, a key at
                    // 350 and max 100, the gap of 250 takes 3 steps, giving 183, 267 and 350.
                    int z = checked((int)Math.Round(startZ + gap * ((double)step / steps), MidpointRounding.ToEven));
                    // The guard keeps z strictly increasing so that no zero-height slab is
                    // produced.
                    if (z <= limit)
                    {
                        continue;
                    }

                    // Each value is the distance from the previous generated level, so the slab
                    // heights sum to the gap, here 83, 84 and 83.
                    regions[z] = z - limit;
                    limit = z;
                }

                previousIndex = i;
            }

            // SortedDictionary enumeration yields the result in ascending Z.
            return regions.Select(kvp => (kvp.Key, kvp.Value)).ToList();
        }

        private static SupportLayerData CloneLayerWithOffset(
            SupportLayerData layer,
            int layerIndex,
            int zScaled,
            int digSize,
            int sourceLayerIndex,
            bool isModifierZLevel)
        {
            // Contour, slice, model and support data are passed straight through while the
            // original Z is kept as sourceZScaled. Region sets are copied with CopyRegionSets, and
            // overhang lists are copied shallowly with ToList, a null list becoming an empty one.
            var modifiedLayer = new SupportLayerData(
                contourUnion: layer.ContourUnion,
                contourIntersection: layer.ContourIntersection,
                sliceRegions: layer.SliceRegions,
                modelWalls: layer.ModelWalls,
                modelFloors: layer.ModelFloors,
                supportAreas: layer.SupportAreas,
                layerIndex: layerIndex,
                zScaled: zScaled,
                isModifierZLevel: isModifierZLevel,
                sourceLayerIndex: sourceLayerIndex,
                sourceZScaled: layer.ZScaled);
            // Thickness becomes the slab height, and Z is converted back from the scaled value.
            modifiedLayer.TotalThickness = digSize;
            modifiedLayer.Z = XyzScale.ScaledToZ(zScaled);
            modifiedLayer.OutlineOffsets = ContourUtilities.CopyRegionSets(layer.OutlineOffsets);
            modifiedLayer.OutlineSet = ContourUtilities.CopyRegionSets(layer.OutlineSet);
            modifiedLayer.OverhangRegions = layer.OverhangRegions?.ToList() ?? new List<OverhangRegion>();
            modifiedLayer.ModelWallsLayerRegionSets = layer.ModelWallsLayerRegionSets?.ToList() ?? new List<OverhangRegion>();
            modifiedLayer.ModelWallsLayerOutlineOffsetsOutwards = layer.ModelWallsLayerOutlineOffsetsOutwards?.ToList() ?? new List<OverhangRegion>();
            modifiedLayer.ModelWallsLayerOutlineOffsetsExpanded = layer.ModelWallsLayerOutlineOffsetsExpanded?.ToList() ?? new List<OverhangRegion>();
            modifiedLayer.EffectiveModelRegionSets = ContourUtilities.CopyRegionSets(layer.EffectiveModelRegionSets);
            modifiedLayer.EffectiveModelOutlineOffsets = ContourUtilities.CopyRegionSets(layer.EffectiveModelOutlineOffsets);
            modifiedLayer.EffectiveModelOutlineOffsetsExpanded = ContourUtilities.CopyRegionSets(layer.EffectiveModelOutlineOffsetsExpanded);
            return modifiedLayer;
        }
    }
}
