/*
 * Builds the solid-fill entities of a micro layer for bridge, overhang and ordinary solid regions,
 * and collects the layer's printable areas. Each Generate method returns at once on empty input
 * and turns the polygon groups into islands or corrected areas through PrintableArea helpers. For
 * each non-empty area it creates one entity with _layerStructFactory, tied to this layer and
 * NextMacroLayer(). It then hands that entity to AddMacroTemplate together with the matching
 * lazily created list: _bridgeSolidInfills, _overhangInfills or _solidInfills. GenerateOverhangs
 * splits the previous border into an infill part and a contour part and passes them to
 * GenerateOverhangInfill and GenerateOverhangInset.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Creates one bridge solid infill entity for each island that has content. Input is a list
        /// of polygon groups, each a list of rings of scaled points.
        /// </summary>
        public void GenerateSolidInfillForBrdigeSolidInfill(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config, SessionSet sessionSet, SurfaceGeometryD? modelOwnership = null)
        {
            // TrueAny only checks the outer list here, so a list holding only empty groups still
            // passes this guard.
            if(!printableArea.TrueAny())
            {
                return;
            }

            var maxGap = config.MaxGap();
            var joinTravelSlicer = config.JoinTravelSlicer;
            // ToList copies only the outer list, and the inner rings stay shared with the caller.
            var printableAreaList = printableArea.ToList();
            var sparseOrSolidExtrusion = config.SparseOrSolidExtrusion;
            // The island template is tagged BridgeSolidInfill. Print direction is reversed only
            // when ReversePrintDir is exactly 1, and the last flag is set only when the extrusion
            // role is BridgeInfill.
            var macroIsland = PrintableArea.GeneratePrintableSolidFlowAreaTemplateForRelatedEntity(this, printableAreaList, joinTravelSlicer, sparseOrSolidExtrusion, FillSurfaceRole.BridgeSolidInfill, modelOwnership, config.ReversePrintDir == 1, sparseOrSolidExtrusion == ExtrusionRole.BridgeInfill);

            var solidAreas = new List<List<List<ScaledPoint>>>();
            // The whole-template area is used only when at least one island has a non-empty ring;
            // otherwise solidAreas stays an empty list before the bounding box is taken.
            if (macroIsland.TrueAny(i => i.PrintableArea.TrueAny(n => n.TrueAny())))
            {
                solidAreas = macroIsland.PrintableArea;
            }

            //add bounding box for island
            var mainBoundingBox = solidAreas.GenerateBoundingBox();
            foreach (var island in macroIsland.SafeForeach())
            {
                var iPrintAreas = island.PrintableArea;
                // Islands whose nested rings are all empty are skipped, so no empty entity reaches
                // the template list.
                if (iPrintAreas.TrueAny(i => i.TrueAny(n => n.TrueAny())))
                {
                    var boundingBox = mainBoundingBox;
                    // The infill segments come from the island's own areas, with the full
                    // printable area list passed alongside, spaced by SolidInfillDistance.
                    var solidInfills = SolidAreaUtil.GenerateSolidInfillBasedSolidDistance(this, sparseOrSolidExtrusion, printableAreaList, iPrintAreas, joinTravelSlicer, config.SolidInfillDistance, sessionSet, island);
                    _bridgeSolidInfills ??= [];
                    var bridgeSolidInfill = _layerStructFactory.CreateBridgeSolidInfill(sessionSet, _helpers.SlicingSupportFactory, this, this.NextMacroLayer(), config.ToleranceCommonConfig(), config.WidthCommonConfig());
                    bridgeSolidInfill.Segments.AddRange(solidInfills);

                    // AddMacroTemplate receives the list by ref, so it may replace the field's
                    // list as well as add to it.
                    AddMacroTemplate(ref _bridgeSolidInfills, bridgeSolidInfill, sessionSet);
                }
            }
        }

        /// <summary>
        /// Same island flow as the bridge method, but tagged OverhangInfill and stored in
        /// _overhangInfills. The generator used depends on the extrusion role.
        /// </summary>
        public void GenerateSolidInfillForOverhangInfill(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config, SessionSet sessionSet, List<List<List<ScaledPoint>>>? protectedArea = null, SurfaceGeometryD? modelOwnership = null)
        {
            if (!printableArea.TrueAny())
            {
                return;
            }

            var maxGap = config.MaxGap();
            var joinTravelSlicer = config.JoinTravelSlicer;
            var printableAreaList = printableArea.ToList();
            var sparseOrSolidExtrusion = config.SparseOrSolidExtrusion;

            var macroIsland = PrintableArea.GeneratePrintableSolidFlowAreaTemplateForRelatedEntity(this, printableAreaList,
                joinTravelSlicer, sparseOrSolidExtrusion, FillSurfaceRole.OverhangInfill, modelOwnership, config.ReversePrintDir == 1, sparseOrSolidExtrusion == ExtrusionRole.BridgeInfill);

            var solidAreas = new List<List<List<ScaledPoint>>>();
            if (macroIsland.TrueAny(i => i.PrintableArea.TrueAny(n => n.TrueAny())))
            {
                solidAreas = macroIsland.PrintableArea;
            }

            //add bounding box for island

            var mainBoundingBox = solidAreas.GenerateBoundingBox();

            foreach (var island in macroIsland.SafeForeach())
            {
                var iPrintAreas = island.PrintableArea;
                if (iPrintAreas.TrueAny(i => i.TrueAny(n => n.TrueAny())))
                {
                    var boundingBox = mainBoundingBox;
                    var movingArea = sparseOrSolidExtrusion != ExtrusionRole.OverhangPerimeter
                        ? PerimeterUtil.GetAroundHolesArea(this, FillSurfaceRole.OverhangInfill, island.OriginalLayerArea())
                        : null;
                    // For any role other than OverhangPerimeter, the island's collapsed contour is
                    // filled with sparse-distance spacing, using joinTravelSlicer and 1.5 times
                    // it; for example 400 gives 600. OverhangPerimeter instead uses the
                    // solid-distance generator, the same one the bridge method uses.
                    var solidInfills = sparseOrSolidExtrusion != ExtrusionRole.OverhangPerimeter
                        ? SolidAreaUtil.GenerateSolidInfillBasedSparseDistance(_helpers.Boundary, island.CollapseContourDouble(),
                            joinTravelSlicer,
                            joinTravelSlicer * 1.5, sparseOrSolidExtrusion, config.SolidInfillDistance, sessionSet)
                        : SolidAreaUtil.GenerateSolidInfillBasedSolidDistance(this, sparseOrSolidExtrusion, printableArea,
                            iPrintAreas,
                            joinTravelSlicer, config.SolidInfillDistance, sessionSet, island);
                    _overhangInfills ??= [];
                    // The entity comes from CreateOverhangInfill even though the local is named as
                    // a bridge infill.
                    var bridgeSolidInfill = _layerStructFactory.CreateOverhangInfill(sessionSet, _helpers.SlicingSupportFactory, this, this.NextMacroLayer(), config.ToleranceCommonConfig(), config.WidthCommonConfig());
                    bridgeSolidInfill.Segments.AddRange(solidInfills);
                    AddMacroTemplate(ref _overhangInfills, bridgeSolidInfill, sessionSet);
                }
            }
        }

        /// <summary>
        /// Adds ordinary solid infill. Each corrected area becomes its own entity in _solidInfills,
        /// with its rings used directly as segments and no line generation here.
        /// </summary>
        public void GenerateSolidInfill(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config,
            SessionSet sessionSet, int firstMacroLayerIndex = 0, List<List<List<ScaledPoint>>>? protectedArea = null, SurfaceGeometryD? modelOwnership = null)
        {
            if (!printableArea.TrueAny())
            {
                return;
            }
            var pathThickness = config.MaxGap();
            //print area 
            var printableAreaCopy = printableArea.ToList();


            //solid area
            var solidAreas = PrintableArea.CorrectPrintableArea(this, printableAreaCopy, modelOwnership, config, sessionSet);

            //add solid infill for solid area
            _solidInfills ??= [];
            foreach (var solidArea in solidAreas)
            {
                if (solidArea.TrueAny())
                {
                    _solidInfills ??= [];
                    var solidInfill = _layerStructFactory.CreateSolidInfill(sessionSet, _helpers.SlicingSupportFactory, this, this.NextMacroLayer(), config.ToleranceCommonConfig(), config.WidthCommonConfig());
                    solidInfill.Segments.AddRange(solidArea);
                    AddMacroTemplate(ref _solidInfills, solidInfill, sessionSet);
                }
            }
        }

        /// <summary>
        /// Same body as GenerateSolidInfill, so solid above a bridge also lands in _solidInfills as
        /// plain solid infill entities.
        /// </summary>
        public void GenerateSolidInfillForSolidAboveBridge(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config,
            SessionSet sessionSet, int firstMacroLayerIndex = 0, List<List<List<ScaledPoint>>>? protectedArea = null, bool usePreClippedLinearOrdinaryArea = false, IReadOnlyList<FillSurfaceRole>? coverageRoles = null, SurfaceGeometryD? modelOwnership = null)
        {
            if (!printableArea.TrueAny())
            {
                return;
            }
            var pathThickness = config.MaxGap();
            //print area 
            var printableAreaCopy = printableArea.ToList();


            //solid area
            var solidAreas = PrintableArea.CorrectPrintableArea(this, printableAreaCopy, modelOwnership, config, sessionSet);

            //add solid infill for solid area
            _solidInfills ??= [];
            foreach (var solidArea in solidAreas)
            {
                if (solidArea.TrueAny())
                {
                    _solidInfills ??= [];
                    var solidInfill = _layerStructFactory.CreateSolidInfill(sessionSet, _helpers.SlicingSupportFactory, this, this.NextMacroLayer(), config.ToleranceCommonConfig(), config.WidthCommonConfig());
                    solidInfill.Segments.AddRange(solidArea);
                    AddMacroTemplate(ref _solidInfills, solidInfill, sessionSet);
                }
            }
        }

        /// <summary>
        /// Works out an offset from the island overhang settings. The shared helper splits the
        /// previous border into an overhang region to fill and contours to inset.
        /// </summary>
        public void GenerateOverhangs(IReadOnlyList<List<List<ScaledPoint>>> prevBorder, int firstInset0Index,
            int firstInfillPIndex, SessionSet sessionSet, LayerEntity layer)
        {
            var isNormalMode = sessionSet.NormalOrAdvOnly();
            var overhangOverlap = sessionSet.IslandOverhangSetting().Overhang_Overlap;
            // Normal mode takes Overhang_InsetOffsetX and any other mode takes
            // Overhang_InsetOffsetY.
            var insetOffset = isNormalMode ? sessionSet.IslandOverhangSetting().Overhang_InsetOffsetX : sessionSet.IslandOverhangSetting().Overhang_InsetOffsetY;
            // The offset is overlap times island overhang width plus inset offset times inner
            // overhang width. For example, 1 × 400 + 2 × 300 gives 1000.
            var intOfs = overhangOverlap * sessionSet.IslandOverhangSetting().IslandOverhangWidth + insetOffset * sessionSet.IslandOverhangSetting().InnerOverhangWidth;
            List<List<List<ScaledPoint>>> sharedLimitedOverhang = [], vecLimitedOverhangContour = [];
            (sharedLimitedOverhang, vecLimitedOverhangContour) = this.SlicingSupportFactory().CalculateSharedLimitedOverhang(prevBorder, intOfs, sessionSet.IslandOverhangSetting().IslandOverhangWidth.AbsoluteBoundaryMinimalDouble());

            // Each part is generated only when non-empty, so either call can run without the
            // other.
            if (sharedLimitedOverhang.TrueAny())
            {
                GenerateOverhangInfill(firstInfillPIndex, sessionSet, layer, sharedLimitedOverhang);
            }

            if (vecLimitedOverhangContour.TrueAny())
            {
                GenerateOverhangInset(firstInset0Index, sessionSet, layer, vecLimitedOverhangContour);
            }
        }

        /// <summary>
        /// Acts only when the layer carries the outer-notch overhang flag and
        /// NotchPrintableAreaOverhang has content.
        /// </summary>
        private void ApplyEntityFlagFirst(int overhangOverlap, SessionSet settingSession, LayerEntity layer, List<List<List<ScaledPoint>>> sharedLimitedOverhang)
        {
            if(layer.HasFlag(LayerEntity.PrintableAreaOuterNotchOverhang))
            {
                if (NotchPrintableAreaOverhang.TrueAny())
                {
                    if (this.NextMacroLayer() != 0)
                    {
                        this.NextMacroLayer();
                    }
                }
            }
        }

        /// <summary>
        /// Same check as the first variant, but for the outer-inner overhang flag and
        /// InnerPrintableAreaOverhang.
        /// </summary>
        private void ApplyEntityFlagSecond(int overhangOverlap, SessionSet settingSession, LayerEntity layer, List<List<List<ScaledPoint>>> sharedLimitedOverhang)
        {
            if(layer.HasFlag(LayerEntity.PrintableAreaOuterInnerOverhang))
            {
                if (InnerPrintableAreaOverhang.TrueAny())
                {
                    if (this.NextMacroLayer() != 0)
                    {
                        this.NextMacroLayer();
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns all printable polygon groups of this layer as a new list, taken from the cache
        /// or from the overhang and skeletal tool path lists.
        /// </summary>
        internal List<List<List<ScaledPoint>>> GetPrintableAreas()
        {
            // Without a skeletal trapezoidation only cachedArea is used, and it is copied so
            // callers cannot change the cache's outer list.
            if (!HasSkeletalTrapezoidation())
            {
                if (cachedArea.TrueAny())
                {
                    return cachedArea.ToList();
                }

                return [];
            }

            // The order here sets the order of the result. Inner overhang comes first, then notch
            // overhang and the solid, source and skin skeletal paths.
            List<List<List<ScaledPoint>>>[] areas =
            [
               InnerPrintableAreaOverhang,
               NotchPrintableAreaOverhang,
               SolidSkeletalToolPath,
               SourceSkeletalToolPath,
               SkinSkeletalToolPath
            ];

            // Null lists are dropped and the rest are flattened. For example, if Inner holds 2
            // groups, Skin holds 1 and the others are null, the result has 3 groups.
            return areas.Where(area => area != null).SelectMany(area => area).ToList();
        }
    }
}
