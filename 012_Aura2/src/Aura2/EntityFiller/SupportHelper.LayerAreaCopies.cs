/*
 * Builds and copies the per-layer support area sets and combines polygons with Clipper2.
 * AddSegmentsToLayer and ProcessLayerAreas sort each layer's PathLayout entities into grid or line
 * area groups. Both merge those groups into the combined fields XOutline and LdL1, and
 * ProcessLayerAreas also builds LdL2. Both merge onto whatever the SupportMicroLayerAreas already
 * holds, so ClearMicroLayerAreas resets the fields they rebuild first. The copy helpers give a new
 * layer or area set its own outer lists, and CombinePolygons and InflatePolygons run Clipper2
 * difference and offset on scaled paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Aura2.Slicer;
using Clipper2Lib;

// ReSharper disable once CheckNamespace
namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    #region Layer Processing MS

    /// <summary>
    /// Resets only the seven fields that the merge methods rebuild. LinesData, the Gyroid*, Guide*,
    /// ContourPoints and LdL2 fields keep their previous contents, which ProcessLayerAreas relies
    /// on when it reads GyroidOl2 and GyroidOlO.
    /// </summary>
    private static void ClearMicroLayerAreas(SupportMicroLayerAreas layerData)
    {
        layerData.XOutline = new();
        layerData.PolygonsGrid = new();
        layerData.LinesGrid = new();
        layerData.XFrontCounter = new();
        layerData.XBackCounter = new();
        layerData.LdL1 = new();
        layerData.Lines = new();
    }

    private static void AddSegmentsToLayer(SupportLayerData resultLayerData, SupportMicroLayerAreas layerData, List<PathLayout> entityDataList, int microLayer)
    {
        foreach (var je in entityDataList)
        {
            if (je.AreaType == default)
            {
                // A zero MicroLayer entity takes the layer's micro index as its minimum Z and has
                // its maximum shortened by the same amount. For example, microLayer 3 and
                // MaxLevelZ 10 give MinLevelZ 3 and MaxLevelZ 7.
                if (je.MicroLayer == 0)
                {
                    je.MinLevelZ = microLayer;
                    je.MaxLevelZ = je.MaxLevelZ - microLayer;
                }

                // Default-type entities feed four separate groups: original outlines, hatch grid,
                // outlines and block infill. The first two later form XOutline and the last two
                // form LdL1.
                layerData.PolygonsGrid = Holder1632.UnionPaths(layerData.PolygonsGrid, je.OriginalOutline, false);
                layerData.LinesGrid = Holder1632.UnionPaths(layerData.LinesGrid, je.HatchGrid, false);
                layerData.XFrontCounter = Holder1632.UnionPaths(layerData.XFrontCounter, je.Outlines, false);
                layerData.XBackCounter = Holder1632.UnionPaths(layerData.XBackCounter, je.BlockInfillPath, false);
                // Keeps a running maximum of MicroLayer over the default-type entities. Entities
                // of any other type update MaterialZProgInfillSize instead.
                resultLayerData.MaterialZProgContourSize = Math.Max(resultLayerData.MaterialZProgContourSize, je.MicroLayer);
            }
            else
            {
                // Every non-default entity puts both its outlines and its block infill into the
                // single Lines group.
                layerData.Lines = Holder1632.UnionPaths(Holder1632.UnionPaths(layerData.Lines, je.Outlines, false), je.BlockInfillPath, false);
                resultLayerData.MaterialZProgInfillSize = Math.Max(resultLayerData.MaterialZProgInfillSize, je.MicroLayer);
            }

            // Every entity is added to the result layer's list, whatever its type.
            resultLayerData.SupportEntityDataList.Add(je);
        }

        // Merged only after the loop, so these combined fields reflect every entity in
        // entityDataList.
        layerData.XOutline = Holder1632.UnionPaths(layerData.PolygonsGrid, layerData.LinesGrid, false);
        layerData.LdL1 = Holder1632.UnionPaths(layerData.XFrontCounter, layerData.XBackCounter, false);
    }

    /// <summary>
    /// Builds a new support layer from the source's area data. The position and layer id come from
    /// tileKey.LayerIndex, the micro layer type from tileKey.MicroLayerType, and the micro index
    /// from microLayerNum.
    /// </summary>
    private static SupportLayerData CloneLayerWithData(SupportLayerData sourceLayerData, int microLayerNum, TileKey tileKey)
    {
        var ldz = microLayerNum;
        var layerPos = tileKey.LayerIndex;
        var layerSupportType = LayerEntity.Support;

        var outlinesData = LayerData.PreListIDualShort(sourceLayerData.XOutline);
        var frontCounter = LayerData.PreListIDualShort(sourceLayerData.XFrontCounter);
        var backCounter = LayerData.PreListIDualShort(sourceLayerData.XBackCounter);
        var linesData = LayerData.PreListIDualShort(sourceLayerData.LinesData);
        // BoundsCounters stays null when the source has none; otherwise it becomes a new list.
        var boundsCountersData = sourceLayerData.BoundsCounters?.ToList();

        // The flag passed here is the inverse of tileKey.IsInit.
        var resultLayerData = new SupportLayerData(ldz, layerPos, layerSupportType,
            outlinesData, frontCounter, backCounter, linesData, boundsCountersData, sourceLayerData.MaterialCounterOffset, !tileKey.IsInit, sourceLayerData.MaxInnerSurfaces);

        resultLayerData.SetLayer(tileKey.MicroLayerType);
        resultLayerData.LayerId = DeltaConverter.FromIndex(tileKey.LayerIndex);
        resultLayerData.SetMicroLayerType(tileKey.MicroLayerType);

        // The entity list starts empty and is not taken from the source, so the caller must add
        // the segments for this layer, for example through AddSegmentsToLayer.
        resultLayerData.SupportEntityDataList = new List<PathLayout>();
        resultLayerData.MicroLayerNum = microLayerNum;

        resultLayerData.LinesGrid = LayerData.PreListIDualShort(sourceLayerData.LinesGrid);
        resultLayerData.PolygonsGrid = LayerData.PreListIDualShort(sourceLayerData.PolygonsGrid);

        // Each box list becomes a new list holding the same OverhangRegion items, and a null
        // source becomes an empty list. Adding to or removing from the clone's list therefore
        // leaves the source list as it was.
        resultLayerData.ConnectorBoxOutline = sourceLayerData.ConnectorBoxOutline != null ? new List<OverhangRegion>(sourceLayerData.ConnectorBoxOutline) : new List<OverhangRegion>();
        resultLayerData.ConnectorBoxInfill = sourceLayerData.ConnectorBoxInfill != null ? new List<OverhangRegion>(sourceLayerData.ConnectorBoxInfill) : new List<OverhangRegion>();
        resultLayerData.BoxOutline = sourceLayerData.BoxOutline != null ? new List<OverhangRegion>(sourceLayerData.BoxOutline) : new List<OverhangRegion>();
        resultLayerData.BoxInfill = sourceLayerData.BoxInfill != null ? new List<OverhangRegion>(sourceLayerData.BoxInfill) : new List<OverhangRegion>();

        resultLayerData.HatchGrid = LayerData.PreListIDualShort(sourceLayerData.HatchGrid);
        resultLayerData.HatchGridL = LayerData.PreListIDualShort(sourceLayerData.HatchGridL);
        resultLayerData.LdL1 = LayerData.PreListIDualShort(sourceLayerData.LdL1);
        resultLayerData.LdL2 = LayerData.PreListIDualShort(sourceLayerData.LdL2);
        resultLayerData.GyroidOl1 = LayerData.PreListIDualShort(sourceLayerData.GyroidOl1);
        resultLayerData.GyroidOl2 = LayerData.PreListIDualShort(sourceLayerData.GyroidOl2);
        resultLayerData.GyroidOlI = LayerData.PreListIDualShort(sourceLayerData.GyroidOlI);

        return resultLayerData;
    }

    private static SupportMicroLayerAreas CopyMicroLayerAreas(SupportMicroLayerAreas sourceLayerData)
    {
        // A null source is replaced by a new instance, so every field below is built from that new
        // instance's default values.
        if (sourceLayerData == null) sourceLayerData = new SupportMicroLayerAreas();

        var resultLayerData = new SupportMicroLayerAreas();

        resultLayerData.XOutline = LayerData.PreListIDualShort(sourceLayerData.XOutline);
        resultLayerData.Lines = LayerData.PreListIDualShort(sourceLayerData.Lines);
        resultLayerData.LinesData = LayerData.PreListIDualShort(sourceLayerData.LinesData);
        resultLayerData.GyroidXOutline = LayerData.PreListIDualShort(sourceLayerData.GyroidXOutline);
        resultLayerData.LinesDataBack = LayerData.PreListIDualShort(sourceLayerData.LinesDataBack);
        resultLayerData.LinesDataFront = LayerData.PreListIDualShort(sourceLayerData.LinesDataFront);
        resultLayerData.ContourPoints = LayerData.PreListIDualShort(sourceLayerData.ContourPoints);
        resultLayerData.PolygonsGrid = LayerData.PreListIDualShort(sourceLayerData.PolygonsGrid);
        resultLayerData.LinesGrid = LayerData.PreListIDualShort(sourceLayerData.LinesGrid);
        resultLayerData.XFrontCounter = LayerData.PreListIDualShort(sourceLayerData.XFrontCounter);
        resultLayerData.XBackCounter = LayerData.PreListIDualShort(sourceLayerData.XBackCounter);
        resultLayerData.LdL1 = LayerData.PreListIDualShort(sourceLayerData.LdL1);
        resultLayerData.LdL2 = LayerData.PreListIDualShort(sourceLayerData.LdL2);
        resultLayerData.GyroidOl1 = LayerData.PreListIDualShort(sourceLayerData.GyroidOl1);
        resultLayerData.GyroidOl2 = LayerData.PreListIDualShort(sourceLayerData.GyroidOl2);
        resultLayerData.GyroidOlI = LayerData.PreListIDualShort(sourceLayerData.GyroidOlI);
        resultLayerData.GyroidOlO = LayerData.PreListIDualShort(sourceLayerData.GyroidOlO);
        resultLayerData.Guide = LayerData.PreListIDualShort(sourceLayerData.Guide);
        resultLayerData.GuideS = LayerData.PreListIDualShort(sourceLayerData.GuideS);
        resultLayerData.GuideE = LayerData.PreListIDualShort(sourceLayerData.GuideE);

        return resultLayerData;
    }

    private static List<List<List<ScaledPoint>>> CopyPolygonList(List<List<List<ScaledPoint>>>? layerData)
    {
        // Makes only a new outer list: the polygons inside are the same list objects as in
        // layerData, so changes to them show in both. Null gives an empty list.
        return layerData != null ? layerData.Select(r => r).ToList() : new List<List<List<ScaledPoint>>>();
    }

    private static List<List<ScaledPoint>> CopyPathList(List<List<ScaledPoint>>? layerData)
    {
        // Makes a new outer list and a new list for each path. The point values are carried over
        // by the identity Select. Null gives an empty list.
        return layerData != null ? layerData.Select(r => r.Select(scaledPoint => scaledPoint).ToList()).ToList() : new List<List<ScaledPoint>>();
    }

    internal static void ProcessLayerAreas(
        List<ValueTuple<SupportLayerData, SupportMicroLayerAreas>> layerList,
        IReadOnlyList<ValueTuple<SupportLayerData, SupportMicroLayerAreas>> baseLayer,
        long infillOffsetGrid,
        long infillOffsetGyroid,
        CancellationToken cancellationToken)

    {
        for (var i = 0; i < layerList.Count; i++)
        {
            // Cancellation is checked once per layer and again per entity, so a long layer can
            // stop midway through its entities.
            cancellationToken.ThrowIfCancellationRequested();

            var resultLayerData = layerList[i].Item1;
            // Layers without entities are skipped entirely, and their area sets are not cleared.
            if (resultLayerData.SupportEntityDataList == null || resultLayerData.SupportEntityDataList.Count == 0) continue;

            var layerData = layerList[i].Item2;
            ClearMicroLayerAreas(layerData);

            foreach (var je in resultLayerData.SupportEntityDataList)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The filtered paths replace the entity's own Outlines and BlockInfillPath.
                // SegmentFilter.Apply receives the layer index, the whole layer list and both
                // infill offsets.
                je.Outlines = SegmentFilter.Apply(i, je.Outlines, layerList, infillOffsetGrid, infillOffsetGyroid, baseLayer, je.MicroLayer);
                je.BlockInfillPath = SegmentFilter.Apply(i, je.BlockInfillPath, layerList, infillOffsetGrid, infillOffsetGyroid, baseLayer, je.MicroLayer);
                // FillOutline is rebuilt from the filtered outlines and infill, and non-default
                // entities use it to feed Lines.
                je.FillOutline = Holder1632.UnionPaths(je.Outlines, je.BlockInfillPath, false);

                if (je.AreaType == default)
                {
                    // Unlike AddSegmentsToLayer, the grid fields here are built from the filtered
                    // Outlines and BlockInfillPath rather than from OriginalOutline and HatchGrid.
                    layerData.PolygonsGrid = Holder1632.UnionPaths(layerData.PolygonsGrid, je.Outlines, false);
                    layerData.XFrontCounter = Holder1632.UnionPaths(layerData.XFrontCounter, je.Outlines, false);
                    layerData.LinesGrid = Holder1632.UnionPaths(layerData.LinesGrid, je.BlockInfillPath, false);
                    layerData.XBackCounter = Holder1632.UnionPaths(layerData.XBackCounter, je.BlockInfillPath, false);
                }
                else
                {
                    layerData.Lines = Holder1632.UnionPaths(layerData.Lines, je.FillOutline, false);
                }
            }

            layerData.XOutline = Holder1632.UnionPaths(layerData.PolygonsGrid, layerData.LinesGrid, false);
            layerData.LdL1 = Holder1632.UnionPaths(layerData.XFrontCounter, layerData.XBackCounter, false);

            // GyroidOl2 and GyroidOlO are not reset by ClearMicroLayerAreas, so they hold whatever
            // they contained before this call. A null GyroidOl2 counts as empty.
            var gyroidAreas = Holder1632.UnionPaths(layerData.GyroidOl2 ?? new List<List<List<ScaledPoint>>>(), layerData.GyroidOlO, false);
            layerData.LdL2 = Holder1632.UnionPaths(Holder1632.UnionPaths(gyroidAreas, layerData.LdL1, false), layerData.Lines, false);
            // GyroidXOutline is assigned the same list object as LdL2, not a copy, so a later
            // change to one shows in the other.
            layerData.GyroidXOutline = layerData.LdL2;
        }
    }

    /// <summary>
    /// Returns subject minus cut using Clipper2's Difference with the NonZero fill rule, after
    /// converting both sides to Paths64.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> CombinePolygons(IReadOnlyList<List<List<ScaledPoint>>>? subject, IReadOnlyList<List<List<ScaledPoint>>>? cut)
    {
        Paths64 subjectPath = new();

        if (subject != null)
        {
            subjectPath.AddRange(SupportProcessingUtility.ConvertFromScaledToPaths64(subject.ToList()));
        }

        Paths64 clipPath = new();

        if (cut != null)
        {
            clipPath.AddRange(SupportProcessingUtility.ConvertFromScaledToPaths64(cut.ToList()));
        }

        // Nothing to subtract or nothing to subtract from: the subject comes back as a new outer
        // list without clipping, and a null subject gives an empty list. For example, a null cut
        // returns the subject's polygons as they were.
        if (subjectPath.Count == 0 || clipPath.Count == 0)
            return subject != null ? subject.ToList() : new List<List<List<ScaledPoint>>>();

        return SupportProcessingUtility.ConvertFromPaths64(Clipper.Difference(subjectPath, clipPath, FillRule.NonZero));
    }
    #endregion

    /// <summary>
    /// Despite the parameter name, cut is not subtracted: subject and cut are pooled into one set
    /// and offset together.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> InflatePolygons(IReadOnlyList<List<List<ScaledPoint>>>? subject, IReadOnlyList<List<List<ScaledPoint>>>? cut)
    {
        var paths = new Paths64();
        if (subject != null) paths.AddRange(SupportProcessingUtility.ConvertFromScaledToPaths64(subject.Select(r => r).ToList()));
        if (cut != null) paths.AddRange(SupportProcessingUtility.ConvertFromScaledToPaths64(cut.Select(r => r).ToList()));

        // Empty input on both sides gives an empty list without calling Clipper. Otherwise all
        // paths are inflated as closed polygons with mitred joins. The offset amount, miter limit
        // and arc tolerance come from ConstantProvider entries 18, 17 and 7.
        return paths.Count == 0
            ? new List<List<List<ScaledPoint>>>()
            : SupportProcessingUtility.ConvertFromPaths64(Clipper.InflatePaths(paths, ConstantProvider.NumericConstants(18), JoinType.Miter, EndType.Polygon, ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7)));
    }
}
