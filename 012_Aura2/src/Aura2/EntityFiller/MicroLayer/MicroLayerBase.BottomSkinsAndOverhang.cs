/*
 * Builds the bottom, bottom-most, overhang and above-overhang solid fill for a layer, plus the
 * polygon helpers that compute those regions. Each Generate method looks up a surface or a stored
 * region on the layer, returns early when the region is not needed or is empty, and hands the
 * paths to a generator. FilterSkinPaths and ComputeSolidRegions narrow infill polygons by
 * offsetting and intersecting them with support or skin areas. Both return an empty list at any
 * stage that produces nothing. Macro layers take a separate route that reads surfaces from the
 * layer's region instead of the per-layer stores.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using g3;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// This is the complete layer including interior 
    /// </summary>
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Produces skin paths only when both inputs are non-empty and the nozzle thickness passes
        /// the threshold; otherwise it returns an empty list. A bundle that already has a region
        /// origin short-circuits to its stored boundary. Macro layers clip surface geometry
        /// instead. All other layers offset the infill, intersect it with support polygons and
        /// post-process the result.
        /// </summary>
        private List<List<List<ScaledPoint>>> FilterSkinPaths(List<List<List<ScaledPoint>>> infillPolygonsSegment, List<List<List<ScaledPoint>>> jointableSupportAreasSeg, long nozzleThickness, SessionSet sessionSet, FillSurfaceRole? fillRole, FillPathBundle area = null)
        {
            if (infillPolygonsSegment.TrueAny() 
                    && jointableSupportAreasSeg.TrueAny() 
                    && nozzleThickness > ConstantProvider.GetConstant(3))
            {
                // A bundle with a known origin reuses its stored boundary, so no geometry is
                // recomputed for it.
                if (area != null && RegionOrigin.GetOrigin(area) != null)
                {
                    return BoundaryProvider.GetBoundary(area);
                }
                if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
                {
                    var surfaceGeometry = OverhangClipper.Clip(this, SkinSourceResolver.Resolve(area), SurfaceSelector2.Select(area), nozzleThickness, fillRole);
                    // The clipped geometry is written back into the caller's bundle before its
                    // paths are returned, so the bundle is updated as a side effect.
                    PathWriter2.Write(area, surfaceGeometry);
                    return GeometryKeyBuilder.GetPaths(surfaceGeometry);
                }
                // The offset distance depends on both the nozzle thickness and this layer's
                // extrusion width for the session.
                long extent = ExtentCalculator.Calculate(nozzleThickness, ExtrusionCalculator.GetExtrusionWidth(this, sessionSet));
                var offsetPolygons = LayerOffsetter3.Offset(infillPolygonsSegment, extent);
                if (!offsetPolygons.TrueAny())
                {
                    return new List<List<List<ScaledPoint>>>();
                }
                // Support polygons are built with the nozzle thickness divided by a constant, not
                // the full thickness.
                var supportPolygons = PathBuilder2.Build(this, jointableSupportAreasSeg, fillRole, nozzleThickness / ConstantProvider.GetConstant(5));
                // Only offset infill that also lies over the support polygons survives as skin.
                var skinDataPolygons = PathIntersector4.Intersect(offsetPolygons, supportPolygons);
                if (!skinDataPolygons.TrueAny())
                {
                    return new List<List<List<ScaledPoint>>>();
                }
                return Holder4962.Invoke(skinDataPolygons);
            }

            return new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Both inputs must be non-empty; otherwise an empty list is returned without calling the
        /// combining helper.
        /// </summary>
        internal static List<List<List<ScaledPoint>>> IntersectPaths(List<List<List<ScaledPoint>>> infillClipperOuterAreas, List<List<List<ScaledPoint>>> solidInfillClipperAreasSeg)
        {
            if (!infillClipperOuterAreas.TrueAny() ||
                !solidInfillClipperAreasSeg.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            return Holder2583.Invoke(infillClipperOuterAreas, solidInfillClipperAreasSeg); 
        }

        /// <summary>
        /// The scratch bucket carries the nozzle thickness as Key and the skin region as Paths, and
        /// its Transform and Accepts delegates work on them. A zero key passes the infill region
        /// straight through. Below the threshold, transformed infill is intersected with the skin
        /// directly. Otherwise the remaining skin from SkinSubtractor is used, once the layer is
        /// known to have base, extra, bottom, bottom-most or boundary areas.
        /// </summary>
        internal List<List<List<ScaledPoint>>> ComputeSolidRegions(List<List<List<ScaledPoint>>> skinRegion, List<List<List<ScaledPoint>>> infillRegion, long nozzleThickness, FillSurfaceRole? fillRole = default)
        {
            var bucket = ScratchFactory.Create();
            bucket.Key = nozzleThickness;
            bucket.Paths = skinRegion;

            if (!bucket.Paths.TrueAny() || !infillRegion.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            // A zero thickness skips every intersection, and the whole infill region is returned
            // through SingletonHolder5622.
            if (bucket.Key == 0L)
            {
                return SingletonHolder5622.Invoke(infillRegion);
            }

            // Each infill polygon is transformed through the bucket, and only results that have a
            // contour flag are kept.
            var infillPolygons = infillRegion.Select(bucket.Transform)
                .Where(DelegateCache.DelegateTargets.HasAnyContourFlag).ToList();
            if (!infillPolygons.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            // For thicknesses under the threshold, no base-area lookup or skin subtraction is
            // done.
            if (bucket.Key < ConstantProvider.GetConstant(3))
            {
                var intersected = PathIntersector4.Intersect(infillPolygons, bucket.Paths);
                if (!intersected.TrueAny())
                {
                    return new List<List<List<ScaledPoint>>>();
                }
                return Holder4962.Invoke(intersected);
            }

            var baseAreas = new List<List<List<ScaledPoint>>>();
            if (BaseAreaSource.GetAreas(this).TrueAny())
            {
                baseAreas.AddRange(BaseAreaSource.GetAreas(this));
            }
            if (ExtraAreaSource.GetAreas(this).TrueAny())
            {
                baseAreas.AddRange(ExtraAreaSource.GetAreas(this));
            }

            // With no base, extra, bottom, bottom-most or boundary areas on this layer, the whole
            // infill region is treated as solid.
            if (!baseAreas.TrueAny()
                && !BottomAreaReader.Read(this).TrueAny()
                && !BottomMostAreaReader.Read(this).TrueAny()
                && !boundaryPaths.TrueAny())
            {
                return SingletonHolder5622.Invoke(infillRegion);
            }

            // The skin is first reduced for this layer and fill role, then intersected with the
            // transformed infill.
            var remainingSkin = SkinSubtractor.Subtract(this, bucket.Paths, fillRole);
            var solidPolygons = PathIntersector4.Intersect(infillPolygons, remainingSkin);
            if (!solidPolygons.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            // Post-processed polygons are filtered again by the bucket, so the result can still
            // end up empty here.
            var result = Holder4962.Invoke(solidPolygons).Where(bucket.Accepts).ToList();
            if (!result.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            return result;
        }

        /// <summary>
        /// Flattens both area groups into single path lists and adds them to a new clipper with
        /// different path roles. The clipper executes into a polygon tree, whose paths are returned
        /// wrapped as one group, or an empty list when the tree yields none.
        /// </summary>
        private static List<List<List<ScaledPoint>>> UnionClipPaths(List<List<List<ScaledPoint>>> subjectAreas, List<List<List<ScaledPoint>>> clipAreas)
        {
            if (!subjectAreas.TrueAny() || !clipAreas.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            PolygonClipper o1 = Holder3592.Invoke();
            Holder3602.Invoke(o1, subjectAreas.SelectMany(a => a).ToList()
                    , (GeometryPathRole)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0);
            Holder3602.Invoke(o1, clipAreas.SelectMany(a => a).ToList()
                    , (GeometryPathRole)ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(0) != 0);
            PolygonTree resultTree1 = Holder3622.Invoke();
            Holder3632.Invoke(o1, (GeometryClipType)ConstantProvider.GetConstant(3), resultTree1,
                    (GeometryFillRule)ConstantProvider.GetConstant(0), (GeometryFillRule)ConstantProvider.GetConstant(0));
            var paths1 = Holder4872.Invoke(resultTree1);
            if (paths1.Count != 0)
            {
                return SingletonHolder2865.Invoke(new List<List<ScaledPoint>>(paths1));
            }

            return new List<List<List<ScaledPoint>>>();
        }

        public void GenerateOrdinarySolid(SessionSet sessionSet, SolidSkinConfig config)
        {
            var sr = SurfaceLookup.Find(this, (FillSurfaceRole)ConstantProvider.GetConstant(17));
            // The surface found for this role takes precedence, and the default skin source is
            // used only when there is no surface or it yields no paths.
            var skinRegion = (sr != null ? SurfaceToPaths.GetPaths(sr) : null) ?? DefaultSkinSource.GetPaths(this);

            if (!skinRegion.TrueAny())
            {
                return;
            }
            
            // The found surface, possibly null, is passed on together with the layer's bottom
            // layer count.
            SkinGenerator.Generate(this, skinRegion, config, sessionSet, BottomLayerCounter.Count(this), null, ConstantProvider.GetConstant(0) != 0, null, sr);
        }

        /// <summary>
        /// Empties the bottom-most, top-skin, infill, overhang and solid stores and resets the skin
        /// flag, so later calls such as GetOverhangPaths see no stored data for non-macro layers.
        /// </summary>
        public void ClearBottomSkinData()
        {
            BottomMostSkinSource.Get(this).Clear();
            TopSkinStore.Get(this).Clear();
            InfillStore.Get(this).Clear();
            SkinFlagStore.Set(this, ConstantProvider.GetConstant(3) != 0);
            OverhangStore.Get(this).Clear();
            SolidStore.Get(this).Clear();
        }


        public void GenerateBottomSkin(SessionSet sessionSet, SolidSkinConfig config)
        {
            // Nothing is generated unless BottomSkinCheck reports that this layer needs a bottom
            // skin.
            if (!BottomSkinCheck.IsNeeded(this))
            {
                return;
            }
            BottomSkinGenerator.Generate(this, BottomSkinSource.Get(this), config, sessionSet, ConstantProvider.GetConstant(3));
        }

        public void GenerateBottomMostSkin(SessionSet sessionSet, SolidSkinConfig config)
        {
            if (!BottomMostCheck.IsNeeded(this))
            {
                return;
            }

            var surfaceGeometryD = SurfaceLookup.Find(this, (FillSurfaceRole)ConstantProvider.GetConstant(8));

            // Surface geometry takes precedence over the stored bottom-most skin, and the surface,
            // possibly null, is also passed to the generator.
            var skinRegion =
                (surfaceGeometryD != null ? SurfaceToPaths.GetPaths(surfaceGeometryD) : null) ?? BottomMostSkinSource.Get(this);

            BottomMostSkinGenerator.Generate(
                     this, skinRegion, config, sessionSet, surfaceGeometryD);
        }

        /// <summary>
        /// All work, including overhang handling, is delegated to OverhangSkinGenerator with the
        /// bottom configuration.
        /// </summary>
        public void GenerateBottomMostSkinAndOverhang(SessionSet sessionSet, SolidSkinConfig bottomConfig)
        {
            OverhangSkinGenerator.Generate(this, sessionSet, bottomConfig);
        }

        public void GenerateOverhang(SessionSet sessionSet, SolidSkinConfig config)
        {
            var skinRegion = OverhangRegions.Get(this);
            if (!skinRegion.TrueAny())
            {
                return;
            }

            // The surface looked up here uses the same role constant as IsOverhangFillNeeded and
            // GetOverhangPaths.
            OverhangSkinWriter.Write(this, skinRegion, config, sessionSet, null, SurfaceLookup.Find(this, (FillSurfaceRole)ConstantProvider.GetConstant(13)));
        }

        /// <summary>
        /// Non-macro layers answer from the overhang store. Macro layers convert the helper's
        /// boolean on the selected surfaces to 1 or 0 and compare it with a constant. This split
        /// must stay in step with GetOverhangPaths.
        /// </summary>
        internal bool IsOverhangFillNeeded()
        {
            if (!MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
            {
                return OverhangStore.Get(this).TrueAny();
            }

            return (Holder2392.Invoke(SurfaceRoleSelector.Select(LayerRoleSource.GetSurfaces(LayerRegionSource.GetRegion(this))
                            , (FillSurfaceRole)ConstantProvider.GetConstant(13))) ? 1 : 0) == ConstantProvider.GetConstant(3);
        }

        internal List<List<List<ScaledPoint>>> GetOverhangPaths()
        {
            if (!MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
            {
                // An empty overhang store yields an empty list rather than a wrapped empty group.
                if (!OverhangStore.Get(this).TrueAny())
                {
                    return new List<List<List<ScaledPoint>>>();
                }

                return SingletonHolder5622.Invoke(OverhangStore.Get(this));
            }
            else
            {
                return GeometryKeyBuilder.GetPaths(SurfaceRoleSelector.Select(LayerRoleSource.GetSurfaces(LayerRegionSource.GetRegion(this))
                                        , (FillSurfaceRole)ConstantProvider.GetConstant(13)));
            }
        }

        public void GenerateSolidAboveOverhang(SessionSet sessionSet, SolidSkinConfig config)
        {
            // Nothing is generated unless AboveOverhangCheck reports that this layer needs it.
            if (!AboveOverhangCheck.IsNeeded(this))
            {
                return;
            }

            SurfaceGroup.SurfaceFrame frame = SurfaceFinder.Find(LayerRegionSource.GetRegion(this));
            // The stored solid region is filled using this layer's index, and the surface frame is
            // mapped only when one is found; otherwise null is passed.
            SkinGenerator.Generate(this, SolidStore.Get(this), config, sessionSet, LayerIndexer2.GetIndex(this), null,
                ConstantProvider.GetConstant(3) != 0, null, frame != null ? SurfaceMapper.Map(frame) : null);
        }


        /// <summary>
        /// Returns true only when the value equals the same constant used as the threshold
        /// elsewhere in this class.
        /// </summary>
        private bool MatchesRole(int num) 
        {
            return num == ConstantProvider.GetConstant(3);
        }
    }
}
