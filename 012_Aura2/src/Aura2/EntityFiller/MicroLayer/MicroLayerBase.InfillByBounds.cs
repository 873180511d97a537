/*
 * Splits a micro layer's infill areas into groups that each carry the bounding box used to lay out
 * their infill, and turns an area set into infill paths. PartitionAreasByBounds pairs areas, in
 * order, with per-object bounds from MacroLayerForInfillBounds and group keys from
 * InfillBoundObjectsCount. GenerateInfill chooses between fiber and cellular generation from the
 * sparse-infill setting and the layer's entity flags. TryGenerateInfillPaths builds zigzag or
 * concentric paths for one area set and its bounds, and reports false when the producer type is
 * not one it handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Each returned tuple holds one group of areas and the box its infill is laid out in; a
        /// null box means no box could be given.
        /// </summary>
        private List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)> PartitionAreasByBounds(List<List<List<ScaledPoint>>> areas)
         {
             // With no per-object bounds, every area forms one group whose box is the border
             // bounds when present, otherwise the min/max of all its points.
             if (!MacroLayerForInfillBounds.TrueAny())
             {
                 if (areas.TrueAny())
                 {
                     var points = areas.SelectMany(x => x).SelectMany(z => z);

                     if (points.Any())
                     {
                         ScaledPoint minXY = new ScaledPoint(points.Min(c => c.X), points.Min(c => c.Y), 0);
                         ScaledPoint maxXY = new ScaledPoint(points.Max(c => c.X), points.Max(c => c.Y), 0);
                         BoundingBox bounds = new BoundingBox(minXY, maxXY);

                         BoundingBox infillBounds = MiLayerStarterInfoPartsMistData?.BorderBounds ?? bounds;
                         return new List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)>()
                         {
                             new(infillBounds, areas)
                         };
                     }
                 }

                 // Reached when areas is empty or its polygons hold no points, so no box can be
                 // computed.
                 return new List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)>()
                 {
                     new(null, areas)
                 };
             }       
           
             // Areas are grouped by the key read from InfillBoundObjectsCount; each group keeps
             // the bounds of the first slot that fed it.
             Dictionary<int, List<List<List<ScaledPoint>>>> nestedAreas = new Dictionary<int, List<List<List<ScaledPoint>>>>();
             
             Dictionary<int, BoundingBox> boundsForInfill = new Dictionary<int, BoundingBox>();

             int mi = 0;
     
             // Areas are consumed in order, one per slot that has both a bounds entry and a group
             // key; a slot lacking either is skipped without consuming an area. Example: slot keys
             // {0:5, 1:5, 2:7} with four areas put areas 0 and 1 in group 5 with slot 0's bounds,
             // area 2 in group 7, and leave area 3 over.
             for (int i = 0; i < MacroLayerForInfillBounds.Count && mi < areas.Count(); i++)
             {
                 if (MacroLayerForInfillBounds.TryGetValue(i, out var bounds))
                 {
                     if (InfillBoundObjectsCount.TryGetValue(i, out var index))
                     {
                         if (mi < areas.Count)
                         {
                             var area = areas[mi];
                             if (!nestedAreas.ContainsKey(index))
                             {
                                 nestedAreas[index] = new List<List<List<ScaledPoint>>>();
                                 boundsForInfill[index] = bounds;
                             }

                             nestedAreas[index].Add(area);
                             mi++;
                         }
                     }
                 }
             }

            List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)> res = new List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)>();

            // Groups are emitted in the dictionary's enumeration order, not sorted by key.
            foreach (var (key, value) in nestedAreas)
             {
                 if (boundsForInfill.TryGetValue(key, out var bound))
                 {
                     res.Add((bound, value));
                 }   
             }


             // Areas beyond the last matched slot are gathered into one trailing group so that no
             // area is dropped; in the example above, area 3 lands here.
             if (!res.TrueAny() || mi < areas.Count)
             {
                 List<List<List<ScaledPoint>>> andMore = new List<List<List<ScaledPoint>>>();

                 for (var i = mi; i < areas.Count; i++)
                 {
                     andMore.Add(areas[i]);
                 }

                 if (andMore.Any())
                 {
                     var am = andMore.SelectMany(x => x).SelectMany(z => z);
                     if (am.Any())
                     {
                         ScaledPoint minXY = new ScaledPoint(am.Min(c => c.X), am.Min(c => c.Y), 0);
                         ScaledPoint maxXY = new ScaledPoint(am.Max(c => c.X), am.Max(c => c.Y), 0);
                         BoundingBox bounds = new BoundingBox(minXY, maxXY);

                         // The border bounds take priority over the leftovers' own extent, as in
                         // the no-bounds branch.
                         BoundingBox infillBounds = MiLayerStarterInfoPartsMistData?.BorderBounds ?? bounds;

                         res.Add((infillBounds, andMore));
                     }
                     else
                     {
                         // Leftover polygons with no points still get a group, with a null box.
                         res.Add((null, andMore));
                     }
                 }
             }


             // Only an empty areas list reaches this point, so the result always holds at least
             // one group.
             if (!res.Any())
             {
                 return new List<(BoundingBox? Bounds, List<List<List<ScaledPoint>>> Areas)>()
                 {
                     new(null, areas)
                 };
             }

             return res;
        }
        
        /// <summary>
        /// Sparse infill with the Fibers flag produces fibers and stops. Otherwise the PartInfill
        /// flag produces cellular infill only when sparse infill is off, so sparse infill without
        /// Fibers generates nothing here.
        /// </summary>
        protected void GenerateInfill(
            List<List<List<ScaledPoint>>> areaRes,
            BoundingBox? boundingBoxForInfill,
            int macroLayerIndex,
            int microLayerIndex,
            SessionSet sessionSet,
            LayerEntity layerEntity,
            IFiberInfillProducer fiberInfillProducer,
            ICellularInfillProducer cellularInfillProducer,
            double cellularInfillAngle,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            
            // Read once so that both branches see the same setting.
            bool sparse_infill = sessionSet.Get_SPARSE_INFILL_PRINTING();

            if (sparse_infill)
            {
                // The early return keeps cellular infill from also being generated for a fiber
                // layer.
                if(layerEntity.HasFlag(LayerEntity.Fibers))
                {
                    GenerateFibersForLayer(areaRes, boundingBoxForInfill, macroLayerIndex, sessionSet, fiberInfillProducer, true, cancellationToken, null);

                    cancellationToken.ThrowIfCancellationRequested();
                    return;
                }
            }
            
            if (layerEntity.HasFlag(LayerEntity.PartInfill))
            {
                if (!sparse_infill)
                {
                    GenerateCellularInfill(areaRes, boundingBoxForInfill, sessionSet, layerEntity, cellularInfillProducer, cellularInfillAngle, microLayerIndex, true, extrusionPath: null, cancellationToken:cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
        }
        
        /// <summary>
        /// A false result means no paths were built and polygonsPaths stays null. A true result
        /// always comes with a non-null list, possibly empty.
        /// </summary>
        private bool TryGenerateInfillPaths(
    ICellularInfillProducer cellularInfillProducer,
    SurfaceGeometryD?      grid,
    List<List<List<ScaledPoint>>>       areaRes,
    BoundingBox?           boundingBoxForInfill,
    int                    extrusionWidth,
    double                 scaledInfillWireDiameter,
    double                 gridLength,
    long                   scaledInfillLineDistance,
    SessionSet             session,                 
    out List<List<ModelPathSegmentD>> polygonsPaths)
{
    polygonsPaths = null;

    // A supplied grid is used as given; otherwise one is built from the areas, even when the
    // producer turns out not to qualify below.
    SurfaceGeometryD? gridProg = grid ?? _helpers.ToSurfaceGeometryD(areaRes);

    // Concentric qualifies only for wire diameters under 200 with the clamped pattern mode equal
    // to 1; mode 0 or below clamps to 1 and counts, while mode 2 or above does not.
    bool needsAngle = cellularInfillProducer is CellularInfillProducerZigZag
                      || (cellularInfillProducer is CellularInfillProducerConcentric
                          && scaledInfillWireDiameter < 200
                          && Math.Clamp(session.Get_INFILL_PATTERN_MODE(), 1, 2) == 1);
    if (!needsAngle)
        return false;

    // An empty grid or a missing box still counts as handled and yields no paths.
    if (gridProg.IsNullOrEmpty() || boundingBoxForInfill is null)
    {
        polygonsPaths = new List<List<ModelPathSegmentD>>();   
        return true;
    }

    // Scaled integer coordinates are divided by 10000 into doubles, so a LeftTop.X of 125000
    // becomes 12.5.
    var bounds = new ModelPathBoundsD(
                     boundingBoxForInfill.LeftTop.X    / 10000.0,
                     boundingBoxForInfill.LeftTop.Y    / 10000.0,
                     boundingBoxForInfill.RightBottom.X/ 10000.0,
                     boundingBoxForInfill.RightBottom.Y/ 10000.0);

    if (cellularInfillProducer is CellularInfillProducerZigZag)
    {
        // The wire diameter is rounded half away from zero, so 149.5 becomes 150. The checked cast
        // throws OverflowException when the rounded value exceeds the int range.
        polygonsPaths = _helpers.GenerateCellularForArea(
                           gridProg, bounds, extrusionWidth,
                           checked((int)Math.Round(scaledInfillWireDiameter, MidpointRounding.AwayFromZero)),
                           scaledInfillLineDistance, gridLength);

        // A null result from the helper is turned into an empty list so that the true return
        // always carries a list.
        if (polygonsPaths is null)
            polygonsPaths = new List<List<ModelPathSegmentD>>();

        return true;
    }

    // Unlike the zigzag branch, concentric generation is not given the bounds but does receive the
    // sparse-infill setting.
    polygonsPaths = UtilHelpers.GenerateConcentricForArea_DOUBLE(
                        _helpers,
                        gridProg,
                        extrusionWidth,
                        scaledInfillLineDistance,
                        session.Get_SPARSE_INFILL_PRINTING(),        
                        checked((int)Math.Round(scaledInfillWireDiameter, MidpointRounding.AwayFromZero)));     

    if (polygonsPaths is null)
        polygonsPaths = new List<List<ModelPathSegmentD>>();

    return true;
}
    }
}
