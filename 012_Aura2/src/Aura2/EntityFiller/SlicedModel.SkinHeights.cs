/*
 * Works out skin heights for the macro layers of a sliced model and merges each layer group's skin
 * areas into its macro's solid mask. AssignSkinHeights walks the macro layers in list order. For
 * each layer that matches on skin, it builds per-region SkinEntry values and sets HeightUm to the
 * lowest of them. ComputeSkinOffset finds each region's height by following overlapping regions
 * through the layers at lower indices. MergeLayerSkins works separately over the layer groups. It
 * refreshes skin masks and folds them into SolidMask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Clipper2Lib;
using g3;
using int_t = System.Int64;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        #region Private methods
        /// <summary>
        /// Returns empty when a has nothing, a copy of a when b has nothing, and otherwise the Xor
        /// of the two, so areas covered by both are dropped.
        /// </summary>
        private static List<List<List<ScaledPoint>>> CombineSlices(List<List<List<ScaledPoint>>> a,
            List<List<List<ScaledPoint>>> b)
        {
            if (!a.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }
            return !b.TrueAny() ? 
                a.Copy() : 
                a.ClipMasks(b, ClipType.Xor);
        }

        private static List<List<List<ScaledPoint>>> ClipSlices(List<List<List<ScaledPoint>>> a,
            List<List<List<ScaledPoint>>> b)
        {
            if (a.TrueAny() == false || b.TrueAny() == false)
            {
                return new List<List<List<ScaledPoint>>>();
            }
            // Every polygon of each input is flattened into plain paths before clipping, so outer
            // rings and holes reach the clipper as one path set.
            var c = new Geometry.PolygonClipper();
            c.AddGeometryPath(a.SelectMany(x => x).ToList(), GeometryPathRole.Subject, true);
            c.AddGeometryPath(b.SelectMany(x => x).ToList(), GeometryPathRole.Clip, true);
            var g = new PolygonTree();
            // NonZero on both inputs means overlapping paths from one input count as covered,
            // rather than cancelling out as they would under even-odd.
            c.Execute(GeometryClipType.Intersection, g, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            var h = g.GetPaths();
            return h.Count == 0 ? new List<List<List<ScaledPoint>>>() : new List<List<ScaledPoint>>(h).ToPolygons();
        }

        private void AssignSkinHeights()
        {
            // Holds the regions and heights of the previous skin-matching layer only; it is
            // replaced after each such layer and emptied by any layer that does not match.
            var masks = new List<(List<List<List<ScaledPoint>>> Paths, int MaskSkinHeight)>();
            foreach (var maskToHeightMacro in this.macroLayers)
            {
                if (maskToHeightMacro.MatchingZOffset(MaskMatchingType.Skin))
                {
                    var unionPathsList = maskToHeightMacro.Macro().UnionWithUnattached().ToList();
                    var currentMasks = new List<(List<List<List<ScaledPoint>>> Paths, int MaskSkinHeight)>();
                    maskToHeightMacro.SkinEntries.Clear();
                    foreach (var unionPath in unionPathsList)
                    {
                        // A region takes the lowest height of any region from the previous layer
                        // that it intersects, or this layer's MinSkinHeight if none does. For
                        // example, with overlaps of heights 40 and 25 it gets 25.
                        var skinHeight = masks
                            .Where(x => ClipSlices(x.Paths, unionPath).TrueAny())
                            .Select(x => x.MaskSkinHeight)
                            .DefaultIfEmpty(maskToHeightMacro.MinSkinHeight())
                            .Min();
                        maskToHeightMacro.SkinEntries.Add(new SkinEntry(unionPath.Copy(), skinHeight));
                        currentMasks.Add((unionPath.Copy(), skinHeight));
                    }
                    masks = currentMasks;

                    int minSkinHeight;

                    // With no union paths there are no entries, and Min would throw on the empty
                    // list, so the layer falls back to MinSkinHeight.
                    if (maskToHeightMacro.SkinEntries.Count > 0)
                    {
                        minSkinHeight = maskToHeightMacro.SkinEntries.Min(x => x.SkinHeight);
                    }
                    else
                    {
                        minSkinHeight = maskToHeightMacro.MinSkinHeight();
                    }
                    maskToHeightMacro.HeightUm = minSkinHeight;
                }
                else
                {
                    masks.Clear();
                    maskToHeightMacro.SkinEntries.Clear();
                    maskToHeightMacro.HeightUm = maskToHeightMacro.MinSkinHeight();
                }
            }

            // Second pass: it clears and rebuilds every layer's SkinEntries and HeightUm. The
            // regions now come from Closes(), and each height comes from ComputeSkinOffset instead
            // of from the neighbour-mask chain above.
            foreach (var maskToHeightMacro in this.macroLayers)
            {
                if (maskToHeightMacro.MatchingZOffset(MaskMatchingType.Skin) == false)
                {
                    maskToHeightMacro.HeightUm = maskToHeightMacro.MinSkinHeight();
                    maskToHeightMacro.SkinEntries.Clear();
                    continue;
                }

                var masksToRun = maskToHeightMacro.Closes().UnionWithUnattached().ToList();
                maskToHeightMacro.SkinEntries.Clear();
                foreach (var m in masksToRun)
                {
                    var accurateNewHeight = ComputeSkinOffset(maskToHeightMacro, m);
                    maskToHeightMacro.SkinEntries.Add(new SkinEntry(m.Copy(),
                        accurateNewHeight));
                }

                int minSkinHeight;

                if (maskToHeightMacro.SkinEntries.Count > 0)
                {
                    minSkinHeight = maskToHeightMacro.SkinEntries.Min(x => x.SkinHeight);
                }
                else
                {
                    minSkinHeight = maskToHeightMacro.MinSkinHeight();
                }
                maskToHeightMacro.HeightUm = minSkinHeight;
            }
        }

        /// <summary>
        /// Much more accurate (ignore slopes, it looks downwards for the closest SKIN
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private int ComputeSkinOffset(MicroLayerMacro mask, List<List<List<ScaledPoint>>> path)
        {
            // A mask missing from macroLayers has no layers below it to search, so it keeps its
            // own minimum height.
            var maskIndex = macroLayers.IndexOf(mask);
            if (maskIndex < 0)
            {
                return mask.MinSkinHeight();
            }
            var currentMask = path.Copy();
            var lastFoundZOffset = mask.MinSkinHeight();
            // Steps toward index 0. It stops at the first layer that is not a skin match, that
            // does not overlap, or that leaves nothing after simplifying. For example, from index
            // 3 with layers 2 and 1 overlapping and layer 0 not matching, it returns layer 1's
            // MinSkinHeight.
            for (int i = maskIndex - 1; i >= 0; i--)
            {
                var maskUnderThis = this.macroLayers[i];
                if (maskUnderThis.MatchingZOffset(MaskMatchingType.Skin) == false)
                {
                    break;
                }
                var maskUnderCloses = maskUnderThis.Closes();
                var overlap = maskUnderCloses.IntersectArea(currentMask);
                if (overlap.TrueAny() == false)
                {
                    break;
                }
                lastFoundZOffset = maskUnderThis.MinSkinHeight();
                // Only the overlapping part is carried down, so deeper layers must overlap the
                // shrinking area and not the whole starting region.
                currentMask = overlap.SimplifyMasks();
                if (currentMask.TrueAny() == false)
                {
                    break;
                }
            }

            return lastFoundZOffset;
        }

        private void MergeLayerSkins()
        {
            foreach (var layerGroup in this.layerGroups)
            {
                // Only the first macro in a group receives the merged result; groups without one
                // are skipped entirely.
                var macro = layerGroup.OfType<MicroLayerMacro>().FirstOrDefault();
                if (macro == null)
                {
                    continue;
                }
                macro.UpdateSkinMask();
                var skins = macro.SkinMask.TrueAny()
                    ? macro.SkinMask.Copy()
                    : new List<List<List<ScaledPoint>>>();
                foreach (var regular in layerGroup.OfType<MicroLayerRegular>())
                {
                    regular.UpdateSkinMask();
                    if (regular.SkinMask.TrueAny())
                    {
                        // The first non-empty regular skin is copied rather than combined, so
                        // CombineMasksSafe only ever runs on two non-empty inputs.
                        skins = skins.TrueAny()
                            ? skins.CombineMasksSafe(regular.SkinMask)
                            : regular.SkinMask.Copy();
                    }
                }
                skins = skins.TrueAny() ? skins.SimplifyMasks() : new List<List<List<ScaledPoint>>>();
                var solid = macro.SolidMask.TrueAny()
                    ? macro.SolidMask.Copy()
                    : new List<List<List<ScaledPoint>>>();
                if (skins.TrueAny())
                {
                    // The merged skin area is unioned into a copy of the solid mask, so SolidMask
                    // ends up covering every skin region of the group as well.
                    solid = solid.ApplyBooleanArea(skins, ClipType.Union, true, false);
                }
                solid = solid.TrueAny() ? solid.SimplifyMasks() : new List<List<List<ScaledPoint>>>();
                macro.SolidMask = solid;
            }
        }

        #endregion
    }
}
