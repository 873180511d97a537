/*
 * Turns a layer's printable area into solid skin infill paths, once for top and intermediate skins
 * and once for bottom skins, and stores the results in the _topIntermediateSolidInfills and
 * _bottomSolidInfills lists. Both methods copy the area, read width, offset and infill type from
 * the skin configuration, and split the area into regions through MicroRegionFactory. Each region
 * is then filled with segments chosen by the infill type. The segments are wrapped in entities
 * from _layerStructFactory and registered through AddMacroTemplate. The top variant can also fill
 * regions that have no boundary when the type is InfGA, and it may emit several entities per
 * region.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Newtonsoft.Json;
using Aura2.PostProcessors.Blocks;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, Aura2.LayersStruct.IExtrusionPathProvider
{
    #region IInfillPaths
    /// <summary>
    /// Generates top and intermediate skin infill for this layer and returns without changes when
    /// printableArea holds nothing; modelOwnership is passed only to the region split.
    /// </summary>
    public void GenerateSolidInfillForTopIntermediateSkins(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config, SessionSet sessionSet, int firstMacroLayerIndex = 0, SurfaceGeometryD? modelOwnership = null)
    {
        if (printableArea.TrueAny() == false)
        {
            return;
        }
        // The deep copy means the later calls work on surfaceArea rather than on the caller's
        // polygons.
        var surfaceArea0 = printableArea.DeepCopyPolygons();
        var surfaceArea = surfaceArea0;
        long spliterN = WidthProvider2.GetWidth(config);
        long offset = OffsetProvider2.GetOffset(config);
        int fillParameter = ConstantProvider.GetConstant(45);
        var selectFillingMethod = InfillTypeProvider.GetInfillType(config);
        // Height grows by one thickness step per layer above firstMacroLayerIndex; e.g. base 0.2,
        // layer index 5, first index 3 and thickness 0.1 give 0.2 + 2 × 0.1 = 0.4.
        double layerHeight = LayerHeightCalc.GetBaseHeight(config) + (BottomLayerCounter.GetLayerIndex(this) - firstMacroLayerIndex) * ThicknessCalc.GetThickness(config);
        // Regions are split with the Top role, and the last flag is true only for InfGA.
        var bundle = MicroRegionFactory.Create(this, surfaceArea, spliterN, offset, FillSurfaceRole.Top, modelOwnership, false, InfillTypeProvider.GetInfillType(config) == SolidInfillType.InfGA);
        // The box comes from the bundle's boundary, falling back to the whole surface area when
        // that boundary is empty; every region shares it as the large polygon for path building.
        var boundaryBox = (BoundaryProvider.GetBoundary(bundle).TrueAny() ? BoundaryProvider.GetBoundary(bundle) : surfaceArea).MicroLayerBoundingBox();
        foreach (var n in RegionSource.GetRegions(bundle))
        {
            var skin = BoundaryProvider.GetBoundary(n);
            // Declared per region, so grouped segments from one region never carry into the next.
            List<List<List<Segment>>>? conGaProcessBack = null;
            // A region without a boundary is dropped unless the type is InfGA, in which case
            // segments are built from the whole surface area instead of from the region.
            if (skin.TrueAny() == false)
            {
                if (selectFillingMethod != SolidInfillType.InfGA)
                {
                    continue;
                }
                conGaProcessBack = SegmentBuilder5.Build(this, surfaceArea, spliterN, sessionSet);
                if (conGaProcessBack.TrueAny() == false)
                {
                    continue;
                }
            }
            List<List<List<ScaledPoint>>> paByInfMethodAndSkin;
            // This area only decides whether the region is skipped: InfGA clips the skin against
            // the surface, other types use the skin as is, and regions that got InfGA segments
            // above use the whole surface area.
            if (conGaProcessBack.TrueAny() == false)
            {
                paByInfMethodAndSkin = selectFillingMethod == SolidInfillType.InfGA
                    ? SkinClipper.Clip(this, skin, surfaceArea, spliterN, sessionSet, FillSurfaceRole.Top, n)
                    : skin;
            }
            else
            {
                paByInfMethodAndSkin = surfaceArea;
            }
            if (paByInfMethodAndSkin.TrueAny() == false)
            {
                continue;
            }
            var largePoly = boundaryBox;
            List<List<Segment>>? infillD = null;
            #region 填充式样渲染
            // Fill is chosen in this order: prebuilt InfGA segments, path-based types, angled
            // linear, then concentric rings; any other type throws.
            if (conGaProcessBack.TrueAny())
            {
                infillD = conGaProcessBack.SelectMany(g => g).ToList();
            }
            else if (SolidInfillChecks.IsPathBased(selectFillingMethod))
            {
                // Path-based fill is bounded by the shared box and tagged as
                // TopIntermediateSolidInfill; only the first item of the returned tuple is kept.
                infillD = SkinPathBuilder.Build(this, skin, largePoly, spliterN, layerHeight, 0, sessionSet, Holder2763.GetValue(sessionSet), config.ShellDirection, StringTable.GetFormatString(62256), Aura2.Aura.Models.Enums.EntityType.TopIntermediateSolidInfill, true, skin, n != null ? RegionOrigin.GetOrigin(n) : null).Item1;
            }
            else if (selectFillingMethod == SolidInfillType.InfAnglesLinear)
            {
                infillD = SparseInfillGenerator.Generate(_helpers.AlgorithmHelper(), skin, LayerNeighbors.GetNeighbors(this), spliterN, fillParameter, this.GetInfillAngles(sessionSet), layerHeight);
            }
            else if (selectFillingMethod == SolidInfillType.ConcentricRings)
            {
                // Rings stay grouped in conGaProcessBack so each group becomes its own entity
                // below, while infillD holds them flattened.
                var rings = BridgeInfillGenerator.Generate(_helpers.AlgorithmHelper(), skin, skin, spliterN, this.GetInfillAngles(sessionSet), Holder0693.GetValue(sessionSet), ConstantProvider.GetConstant(45));
                conGaProcessBack = rings;
                infillD = rings.SelectMany(g => g).ToList();
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(selectFillingMethod));
            }
            #endregion
            // The list is created here on first use, before any entity is added.
            if(_topIntermediateSolidInfills==null)
            {
                _topIntermediateSolidInfills = new();
            }
            // Grouped results give one entity per group; otherwise all segments form a single
            // group. E.g. three ring groups yield three entities, and empty groups are skipped.
            var innerInfill = conGaProcessBack ?? new List<List<List<Segment>>> { infillD };
            foreach (var ct in innerInfill)
            {
                if (ct.TrueAny() == false)
                {
                    continue;
                }
                var sij = _layerStructFactory.CreateTopIntermediateSolidInfill(sessionSet, _helpers.GetLinePathBeeCore(), this.Get(), this.DegreeRotation(), config.PrinterExtrusionWidth, config.ShellDirection);
                sij.LinePaths.AddRange(ct);
                // Passed by ref, so AddMacroTemplate may replace the list itself.
                AddMacroTemplate(ref _topIntermediateSolidInfills, sij, sessionSet);
            }
        }
    }

    /// <summary>
    /// Generates bottom skin infill like the top variant, but the region split gets no surface role
    /// or ownership, and every kept region yields exactly one entity.
    /// </summary>
    public void GenerateSolidInfillForBottomSkins(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config, SessionSet sessionSet, int firstMacroLayerIndex = 0)
    {
        if (printableArea.TrueAny() == false)
        {
            return;
        }
        var surfaceArea0 = printableArea.DeepCopyPolygons();
        var surfaceArea = surfaceArea0;
        long spliterN = WidthProvider2.GetWidth(config);
        long offset = OffsetProvider2.GetOffset(config);
        int fillParameter = ConstantProvider.GetConstant(45);
        var selectFillingMethod = InfillTypeProvider.GetInfillType(config);
        double layerHeight = LayerHeightCalc.GetBaseHeight(config) + (BottomLayerCounter.GetLayerIndex(this) - firstMacroLayerIndex) * ThicknessCalc.GetThickness(config);
        var bundle = MicroRegionFactory.Create(this, surfaceArea, spliterN, offset, null, null, false, InfillTypeProvider.GetInfillType(config) == SolidInfillType.InfGA);
        var boundaryBox = (BoundaryProvider.GetBoundary(bundle).TrueAny() ? BoundaryProvider.GetBoundary(bundle) : surfaceArea).MicroLayerBoundingBox();
        // Declared outside the region loop and passed by ref to SolidInfillPlanner, so whatever
        // the planner stores there stays visible in later regions.
        List<List<List<Segment>>>? conGaProcessBack = null;
        foreach (var n in RegionSource.GetRegions(bundle))
        {
            var skin = BoundaryProvider.GetBoundary(n);
            // Unlike the top variant, a region with an empty boundary is always skipped, even for
            // InfGA.
            if (skin.TrueAny() == false)
            {
                continue;
            }
            // As in the top variant, this area only gates the region: InfGA clips the skin against
            // the surface, other types use the skin.
            var paByInfMethodAndSkin = selectFillingMethod == SolidInfillType.InfGA ? SkinClipper.Clip(this, skin, surfaceArea, spliterN, sessionSet, null, n) : skin;
            if (paByInfMethodAndSkin.TrueAny() == false)
            {
                continue;
            }
            var largePoly = boundaryBox;
            List<List<Segment>>? infillDs;
            if (SolidInfillChecks.IsPathBased(selectFillingMethod))
            {
                // Passes the caller's original printableArea where the top variant passes the
                // skin, and tags the paths as BottomSolidInfill.
                infillDs = SkinPathBuilder.Build(this, skin, largePoly, spliterN, layerHeight, 0, sessionSet, Holder2763.GetValue(sessionSet), config.ShellDirection, StringTable.GetFormatString(62064), Aura2.Aura.Models.Enums.EntityType.BottomSolidInfill, true, printableArea, n != null ? RegionOrigin.GetOrigin(n) : null).Item1;
            }
            else if (selectFillingMethod == SolidInfillType.InfAnglesLinear)
            {
                infillDs = SparseInfillGenerator.Generate(_helpers.AlgorithmHelper(), skin, LayerNeighbors.GetNeighbors(this), spliterN, fillParameter, this.GetInfillAngles(sessionSet), layerHeight);
            }
            else
            {
                // All remaining types go to SolidInfillPlanner, which receives the method and
                // decides for itself which types it handles.
                infillDs = SolidInfillPlanner.Plan(this, selectFillingMethod, skin, largePoly, spliterN, fillParameter, layerHeight, sessionSet, ref conGaProcessBack);
            }
            if (null == _bottomSolidInfills)
            {
                _bottomSolidInfills = new List<IBottomSolidInfill>();
            }
            // One entity per region holds all of that region's segments.
            var sij = _layerStructFactory.CreateBottomSolidInfill(sessionSet, _helpers.GetLinePathBeeCore(), this.Get(), this.DegreeRotation(), config.PrinterExtrusionWidth, config.ShellDirection);
            sij.LinePaths.AddRange(infillDs);
            AddMacroTemplate(ref _bottomSolidInfills, sij, sessionSet);
        }
    }
    #endregion
}
