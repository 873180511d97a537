/*
 * Generates solid infill for the bottom-most and intermediate bottom skins of a micro layer and
 * stores each result as a layer entity. Both public methods clone the printable area, build or
 * reuse a FillPathBundle for the surface, split it into regions, and pick a filler for each region
 * by SolidInfillType: parallel lines, concentric, or an automatic selector. Each filled region is
 * wrapped in a factory-made entity and added through AddMacroTemplate to a list field that is
 * created on first use. A private helper pairs superfill detection with automatic island filling
 * for cohesive infill.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    public void GenerateSolidInfillForBottomMostSkins(
        List<List<List<ScaledPoint>>> printableArea,
        SolidSkinConfig config, SessionSet sessionSet
        , SurfaceGeometryD? modelOwnership = null)

    {
        if (!printableArea.TrueAny())
            return;
        
        // Later steps work on this copy rather than on the caller's list.
        var localPrintableArea = printableArea.Clone();
        var minLengthToKeep = UtilService.GetMinLengthToKeep(config);
        // The first-layer path runs only when the instance is a MicroLayerFirst and both
        // ModelLayer and MacroLayerIndex are zero; every other layer takes the general bundle path
        // below.
        var isFirstLayer = this is MicroLayerFirst && ModelLayer == 0 && MacroLayerIndex == 0;
        List<List<List<ScaledPoint>>> region;
        List<List<List<ScaledPoint>>> fillArea;
        FillPathBundle? bundle = null;
        if (isFirstLayer)
        {
            // For a macro-layer source, the bed ownership comes from the argument or the layer
            // caps and is moved to NominalZ. The clip surface is set only for the Default infill
            // type, and null is passed otherwise.
            if (SourceLayer.IsMacroLayer())
            {
                SurfaceGeometryD bedOwnership = modelOwnership ?? this.GetLayerCapRegions(FillSurfaceRole.BottomBeltMostSkin);
                var convertedOwnership = bedOwnership.ConvertZ(NominalZ);
                var firstLayerBundle = new FillPathBundle(convertedOwnership.ToScaledPoints(), bedOwnership, convertedOwnership);
                firstLayerBundle.SetSurface(convertedOwnership);
                firstLayerBundle.SetClipSurface(config.SolidInfillType == SolidInfillType.Default ? convertedOwnership : null);
                bundle = firstLayerBundle;
                region = bundle.Boundary;
            }
            else
            {
                // A non-macro first layer only intersects with the model region and leaves bundle
                // null, so the loop below wraps the region in a bundle with no ownership geometry.
                region = localPrintableArea.IntersectWith(ModelRegionArea);
            }

            fillArea = region;
        }
        else
        {
            // On later layers fillArea starts as the whole printable area, but each loop pass
            // replaces it with the region's own boundary.
            bundle = this.CreateFillPathBundle(localPrintableArea, minLengthToKeep, config.SkinOffset,
                FillSurfaceRole.BottomBeltMostSkin,
                modelOwnership ?? this.GetLayerCapRegions(FillSurfaceRole.BottomBeltMostSkin),
                false, config.SolidInfillType == SolidInfillType.Default);
            region = bundle.Boundary;
            fillArea = localPrintableArea;
        }
        
        if (!region.TrueAny()) 
            return;
        
        // The bounding box is taken once over the whole region before splitting, so every split
        // region passes the same box to its filler.
        var boundingBox = region.GetBoundingBox();
        
        var solidInfillType = config.SolidInfillType;
        var fillerAngle = config.SolidFillerAngle;
        var loopCount = ConstantProvider.GetConstant(45);
        // This is passed by ref to the automatic selector and declared once outside the loop, so
        // any value it sets carries over into later regions.
        List<List<List<Segment>>>? segmentGroups = null;
        
        // The fallback bundle is needed only in the non-macro first-layer case, where bundle is
        // still null.
        foreach (var surface in (bundle ?? new FillPathBundle(region, null, null)).SplitIntoRegions())
        {
            bundle = surface;
            region = surface.Boundary;
            fillArea = surface.Boundary;
            
            // Superfill is computed only on non-first layers with the Default type. The result
            // serves only as an emptiness gate, and the fillers below still receive region and
            // fillArea.
            var superfillArea = !isFirstLayer && solidInfillType == SolidInfillType.Default
                ? SuperfillNeededFillSurface(this, region, localPrintableArea, minLengthToKeep, sessionSet, FillSurfaceRole.BottomBeltMostSkin, bundle)
                : region;
            
            if (!superfillArea.TrueAny())
                continue;
            
            List<List<Segment>> infillLines;
            if (solidInfillType.IsParallelLinesType())
            {
                // Only the segment list (Item1) is used, and the angle offset is 0.
                var result1 = ParallelLinesInfillFiller(this, region, boundingBox, minLengthToKeep, fillerAngle, 0,
                    sessionSet, sessionSet.PrintSettings, config.DashLengthWide, StringTable.GetFormatString(64965),
                    EntityType.BottomMostSolidInfill, true, fillArea, bundle?.Origin);

                infillLines = result1.Item1;
            }
            else if (solidInfillType == SolidInfillType.Concentric)
            {
                infillLines = SparseInfillGenerator.GenerateConcentricSkinSigned(_helpers.GeometryHelpers, region, Neighbors,
                    minLengthToKeep, loopCount, this.GetExtrusionWidth(sessionSet), fillerAngle);
            }
            else
            {
                infillLines = AutomaticSolidInfillSelector(this, solidInfillType, region, boundingBox, minLengthToKeep,
                    loopCount, fillerAngle, sessionSet, ref segmentGroups);
            }
            
            // The list is created on first use, so a layer that never reaches this point keeps it
            // null.
            if (_bottomMostSolidInfills is null)
                _bottomMostSolidInfills = [];
            
            // One entity is made per split region, carrying that region's lines.
            var bottomMostSolidSkin = _layerStructFactory.CreateBottomMostSolidInfill(sessionSet,
                _helpers.GeometryResolver,this.Scale,this.ModelLayer,config.ExtRectSpeedStep,config.DashLengthWide);
            
            bottomMostSolidSkin.InfillLines.AddRange(infillLines);
            this.AddMacroTemplate(ref _bottomMostSolidInfills, bottomMostSolidSkin, sessionSet);
        }
    }

    /// <summary>
    /// Fills intermediate bottom skins, rotating the fill angle per macro layer relative to
    /// firstMacroLayerIndex.
    /// </summary>
    public void GenerateSolidInfillForBottomIntermediateSkins(List<List<List<ScaledPoint>>> printableArea, SolidSkinConfig config, SessionSet sessionSet, int firstMacroLayerIndex = 0,
        SurfaceGeometryD? modelOwnership = null)
    {
        if (!printableArea.TrueAny())
            return;
        
        var localPrintableArea = printableArea.Clone();
        
        var minLengthToKeep = UtilService.GetMinLengthToKeep(config);
        
        // This second emptiness check runs on the clone.
        if (!localPrintableArea.TrueAny())
            return;
        
        var solidInfillType = config.SolidInfillType;
        var skinOffset = config.SkinOffset;
        // modelOwnership is passed as given, with no layer-cap fallback, so it may reach
        // CreateFillPathBundle as null.
        var bundle = this.CreateFillPathBundle(localPrintableArea, minLengthToKeep, skinOffset,
            FillSurfaceRole.BottomIntermediateSkin, modelOwnership, false, config.SolidInfillType == SolidInfillType.Default);
        var loopCount = ConstantProvider.GetConstant(45);
        // Example: angle 45, increment 90, MacroLayerIndex 3, firstMacroLayerIndex 1 gives 45 +
        // 2·90 = 225.
        var fillerAngle = config.SolidFillerAngle + (MacroLayerIndex - firstMacroLayerIndex) * config.SolidFillerAngleIncrement;
        
        // The box falls back to the printable area when the bundle boundary is empty.
        var boundingBox = (bundle.Boundary.TrueAny() ? bundle.Boundary : localPrintableArea).GetBoundingBox();
        
        foreach (var surface in bundle.SplitIntoRegions())
        {
            var region = surface.Boundary;
            // This is reset for each region, unlike in the bottom-most method.
            List<List<List<Segment>>>? segmentGroups = null;
            
            // When a region is empty, the Default type skips it. Other types build skin segments
            // from the whole printable area instead, and skip only if those are empty too.
            if (!region.TrueAny())
            {
                if (solidInfillType == SolidInfillType.Default)
                    continue;
                
                segmentGroups = BuildSkinSegments(this, localPrintableArea, minLengthToKeep, sessionSet);
                if (!segmentGroups.TrueAny())
                    continue;
            }
            
            // With segment groups present, the fill area is the whole printable area. Otherwise
            // Default uses the superfill surface and other types use the region itself.
            var fillArea = !segmentGroups.TrueAny()
                ? solidInfillType == SolidInfillType.Default
                    ? SuperfillNeededFillSurface(this, region, localPrintableArea, minLengthToKeep, sessionSet, FillSurfaceRole.BottomIntermediateSkin, surface)
                    : region
                : localPrintableArea;
            
            if (!fillArea.TrueAny())
                continue;
            
            List<List<Segment>> entity;
            if (segmentGroups.TrueAny())
            {
                // The groups are flattened into one list for the check at the top of the loop
                // below. That loop still iterates the groups separately.
                entity = segmentGroups.SelectMany(x => x).ToList();
            }
            else if (solidInfillType.IsParallelLinesType())
            {
                var result1 = ParallelLinesInfillFiller(this, region, boundingBox, minLengthToKeep, fillerAngle, 0,
                    sessionSet, sessionSet.PrintSettings, config.DashLengthWide, StringTable.GetFormatString(64684),
                    EntityType.BottomIntermediateSolidInfill, true, fillArea, surface?.Origin);

                entity = result1.Item1;
            }
            else if (solidInfillType == SolidInfillType.Concentric)
            {
                entity = SparseInfillGenerator.GenerateConcentricSkinSigned(_helpers.GeometryHelpers, region, Neighbors,
                    minLengthToKeep, loopCount, this.GetExtrusionWidth(sessionSet), fillerAngle);
            }
            else
            {
                // The selector may set segmentGroups through ref, which changes how the loop below
                // splits entities.
                entity = AutomaticSolidInfillSelector(this, solidInfillType, region, boundingBox, minLengthToKeep,
                    loopCount, fillerAngle, sessionSet, ref segmentGroups);
            }
            
            if (_bottomIntermediateSolidInfills is null)
                _bottomIntermediateSolidInfills = [];
            
            // When segmentGroups is non-null, each group becomes its own entity. Otherwise the
            // single entity list is used, and empty groups are skipped.
            foreach (var loop in segmentGroups ?? [entity])
            {
                if (!loop.TrueAny())
                    continue;
                
                var bottomIntermediateSolidInfill = _layerStructFactory.CreateBottomIntermediateSolidInfill(sessionSet,
                    _helpers.GeometryResolver,Scale,ModelLayer,config.ExtRectSpeedStep,config.DashLengthWide);
                
                bottomIntermediateSolidInfill.InfillLines.AddRange(loop);
                this.AddMacroTemplate(ref _bottomIntermediateSolidInfills, bottomIntermediateSolidInfill, sessionSet);
            }
        }
    }

    #region Cohesive Solid Infills Internal Methods

    /// <summary>
    /// Fills a cohesive solid island by combining superfill detection with the automatic island
    /// filler.
    /// </summary>
    private List<List<Segment>> ComputeSolidInfillSegments(SolidInfillType solidInfillType,
        List<List<List<ScaledPoint>>> superfillMicroLayer,
        List<List<List<ScaledPoint>>> printableArea,
        long minLengthToKeep,
        double nominalZ,
        SessionSet sessionSet, FillPathBundle bundle )
    {
        // printableArea fills the region slot here and superfillMicroLayer the printable-area
        // slot, using the Infill role.
        var superfill = SuperfillNeededFillSurface(this, printableArea, superfillMicroLayer, minLengthToKeep, sessionSet, FillSurfaceRole.Infill, bundle);

        // The concentric flag is true only for SolidInfillType.Concentric, and the bottom-most
        // geometry is read from the bundle.
        return AutomaticEntityFillerIsland(_helpers.GeometryHelpers, printableArea, superfill, Neighbors, minLengthToKeep, this.GetExtrusionWidth(sessionSet), nominalZ, solidInfillType == SolidInfillType.Concentric, MicroLayerExtensions.GetBottomMost(bundle));
    }

    #endregion
}
