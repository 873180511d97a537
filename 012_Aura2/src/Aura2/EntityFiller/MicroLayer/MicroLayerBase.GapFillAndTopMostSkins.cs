/*
 * Builds infill segments for a micro layer. ComputeGapFillLayers trims a fill surface by density
 * and model ownership and hands it to BuildInfillSegments. BuildInfillSegments lays wave-shaped
 * row segments over the region and then, when gap fill is enabled, fills the area those rows did
 * not cover. GenerateSolidInfillForTopMostSkins splits the top-most printable area into regions
 * and picks a generator for each region from the configured solid infill pattern. It wraps each
 * resulting segment group in a macro-layer infill template stored on the instance, and its row
 * fill patterns reuse BuildInfillSegments, so they get the same gap filling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using ClipperLib;
using Newtonsoft.Json;
using static ClipperLib.Clipper;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase
{
    /// <summary>
    /// Returns the row segments and the gap-fill sections produced by BuildInfillSegments for the
    /// given shape.
    /// </summary>
    internal (List<List<Segment>>, List<List<List<ScaledPoint>>>) ComputeGapFillLayers(
        List<List<List<ScaledPoint>>> shape,
        BoundingBox boundingBox,
        long nozzleDiameter,
        double layerHeight,
        long fillDensity,
        SessionSet sessionSet, ISEMPPPlastic modelFilament, double volumetricFlow, String gcodeString, EntityType entityType,
        List<List<List<ScaledPoint>>> modelOwnership = null, bool isModelInfill = true,
        List<List<List<ScaledPoint>>> anchoringBorder = null
    )
    {
        // With a nonzero density, each layer is run through ApplyFillDensity and layers left empty
        // are dropped; with a density of 0, the shape is used unchanged.
        var densityState = new MicroLayerState { Serial = fillDensity };
        var newShape = fillDensity != 0
            ? shape.Select(densityState.ApplyFillDensity).Where(a => a.Count > 0).ToList()
            : shape;
        var fillSurface = newShape.ConvertOuterLayersToSurfaceGeometry();

        // Model ownership is subtracted only when it holds any element, so a null or empty
        // ownership leaves the fill surface as it is.
        if (modelOwnership.TrueAny())
        {
            fillSurface = fillSurface.Difference(modelOwnership.ConvertOuterLayersToSurfaceGeometry());
        }

        // The original shape is passed, not the density-trimmed one, and density is fixed at 0
        // because BuildInfillSegments rejects any other value. anchoringBorder lands in the
        // modelOwnership slot. Because fillSurface is given as plateGeometry, it replaces both the
        // outer tree and the ownership geometry there.
        return BuildInfillSegments(
            shape,
            boundingBox,
            nozzleDiameter,
            layerHeight,
            0,
            sessionSet,
            modelFilament,
            volumetricFlow,
            gcodeString,
            entityType,
            isModelInfill,
            anchoringBorder,
            fillSurface
        );
    }

    /// <summary>
    /// Generates row segments first, then optionally gap-fill sections for the area the rows miss.
    /// Item1 is the row list and Item2 holds the gap sections, which is empty when no gap fill
    /// runs.
    /// </summary>
    internal (List<List<Segment>>, List<List<List<ScaledPoint>>>) BuildInfillSegments(
        List<List<List<ScaledPoint>>> shape,
        BoundingBox boundingBox,
        long nozzleDiameter,
        double layerHeight,
        long fillDensity,
        SessionSet sessionSet,
        ISEMPPPlastic modelFilament,
        double volumetricFlow,
        string gcodeString,
        EntityType entityType,
        bool isModelInfill = true,
        List<List<List<ScaledPoint>>> modelOwnership = null,
        SurfaceGeometryD plateGeometry = null
    )
    {
        // Only infill entity types are accepted; any other type throws before any geometry work.
        if (!entityType.IsInfillEntity())
            throw new ArgumentOutOfRangeException($@"{nameof(entityType)}", entityType, StringTable.GetFormatString(61587));

        var extrusionWidth = this.GetExtrusionWidth(sessionSet);
        var extrusionSpacing = ExtentCalculator.Calculate(nozzleDiameter, extrusionWidth);
        // The instance's own layerBox takes precedence, and the boundingBox argument is used only
        // when layerBox is null.
        var scaledBoundaryBox = layerBox ?? boundingBox;

        // Only a zero density is supported here; callers in this file always pass 0.
        if (fillDensity != 0)
        {
            throw new InvalidOperationException(StringTable.GetFormatString(61648));
        }

        // A supplied plate geometry is used directly; otherwise the shape's outer layers are
        // converted.
        var outerPolyTree = plateGeometry ?? shape.ConvertOuterLayersToSurfaceGeometry();

        var rowSegments = VectorPatternGyroid_Utils.GenerateFlowingWaves(
            _helpers.LayersHelper,
            outerPolyTree,
            scaledBoundaryBox,
            nozzleDiameter,
            extrusionSpacing,
            layerHeight,
            isModelInfill
        );

        var gapFillSettings = SingletonHolder2975.GetSettings(sessionSet);

        // When gap fill is disabled or the pass count is 0 or negative, only the rows are
        // returned, with an empty section list.
        if (!gapFillSettings.GapFillEnabled || gapFillSettings.GapFillPasses <= 0)
        {
            return (rowSegments, new List<List<List<ScaledPoint>>>());
        }

        // Ownership resolves in the order plateGeometry, then modelOwnership, then shape, so one
        // non-null plateGeometry overrides both other inputs.
        var ownershipGeometry = plateGeometry ?? (modelOwnership ?? shape).ConvertOuterLayersToSurfaceGeometry();
        // Each row segment is widened by the extrusion spacing into covered area before the
        // subtraction below.
        var coveredArea = rowSegments.ConvertSegmentsToSurfaceGeometry(extrusionSpacing, StringTable.GetFormatString(61449));
        // The row coverage is subtracted from the ownership area, leaving the parts the rows did
        // not reach as the gap area.
        var gapArea = ownershipGeometry.Difference(coveredArea);

        // If the rows covered the whole ownership area, there is nothing to fill and the gap step
        // is skipped.
        if (gapArea.IsNullOrEmpty())
        {
            return (rowSegments, new List<List<List<ScaledPoint>>>());
        }

        // The scan window and widths are derived from the nozzle diameter, extrusion width and
        // spacing, each divided by the same provider constant. The configured pass count is reused
        // as the Overlap value.
        ModelClassicGapOptions modelOptions = new ModelClassicGapOptions();
        modelOptions.ModelOwnership = (long?)(nozzleDiameter / ConstantProvider.NumericConstants(9));
        modelOptions.StartX = (long?)(extrusionWidth / ConstantProvider.NumericConstants(9));
        modelOptions.StopX = (long?)(extrusionSpacing / ConstantProvider.NumericConstants(9) * ConstantProvider.NumericConstants(236));
        modelOptions.StartY = (long?)(extrusionSpacing / ConstantProvider.NumericConstants(9) * ConstantProvider.NumericConstants(3));
        modelOptions.StopY = (long?)ConstantProvider.NumericConstants(47);
        modelOptions.ScanStepUmValue = ConstantProvider.NumericConstants(7);
        modelOptions.ExtrusionWidth = ConstantProvider.NumericConstants(7);
        modelOptions.Overlap = (int?)gapFillSettings.GapFillPasses;
        modelOptions.MinimumSamplePoints = gapFillSettings.MinimumSamplePoints;

        var fillResult = ModelClassicGapFiller.GenerateModelClassicGapFill(
            gapArea, modelOptions, ConstantProvider.NumericConstants(237),
            true,
            false,
            false
        );

        // The nested offset outer polygons of the fill result become the gap sections returned to
        // the caller.
        var gapSections = fillResult.OffsetOuterPolygons.Nested;

        // Receives the gap paths as segments together with the sections, the raw gap area and the
        // row segments; the pass count is passed again here.
        ArchiveClassicGapFill(
            fillResult.GapPaths.ConvertToSegmentList(),
            gapSections,
            gapArea.Nested,
            modelFilament,
            nozzleDiameter,
            gapFillSettings.GapFillPasses,
            volumetricFlow,
            entityType,
            rowSegments
        );

        return (rowSegments, gapSections);
    }

    /// <summary>
    /// Produces top-skin solid infill and stores it as macro templates in _topMostSolidInfills; it
    /// returns nothing and does nothing for an empty or null area.
    /// </summary>
    public void GenerateSolidInfillForTopMostSkins(
        List<List<List<ScaledPoint>>> printableArea,
        SolidSkinConfig config,
        SessionSet sessionSet,
        SurfaceGeometryD modelOwnership = null
    )
    {
        if (!printableArea.TrueAny()) return;

        // Each layer's list is copied so partitioning works on separate lists rather than on the
        // caller's layer lists.
        var printableAreaClone = printableArea.Select(layer => layer.ToList()).ToList();

        long lineWidth = config.LineWidth;
        SolidInfillType infillPattern = config.SolidInfillType;
        double layerHeight = config.LayerHeight;
        long insetOffset = config.InsetOffset;
        int requestedSequence = ConstantProvider.GetConstant(45);

        // The last argument is true only for Rectilinear, which is also the only pattern that
        // later runs the inner-layer filter.
        var progression = this.ProcessLayerPartitions(
            printableAreaClone,
            lineWidth,
            insetOffset,
            new FillSurfaceRole?(FillSurfaceRole.TopMost),
            modelOwnership,
            true,
            infillPattern == SolidInfillType.Rectilinear
        );

        // The bounding box comes from the partitioned area when it has content, otherwise from the
        // unpartitioned copy.
        var boundingBoxOuter = (progression.PrintableAreaClone.TrueAny()
            ? progression.PrintableAreaClone
            : printableAreaClone).CalculateBoundingBox();

        foreach (var region in progression.EnumerateRegions())
        {
            var regionArea = region.PrintableAreaClone;

            if (!regionArea.TrueAny()) continue;

            // Rectilinear regions are narrowed against the whole printable copy; every other
            // pattern uses the region area as is.
            var innerFilteredPrintableValues = infillPattern == SolidInfillType.Rectilinear
                ? this.ProcessInnerLayerLogicAlt(
                    regionArea,
                    printableAreaClone,
                    lineWidth,
                    sessionSet,
                    new FillSurfaceRole?(FillSurfaceRole.TopMost),
                    region
                )
                : regionArea;

            if (!innerFilteredPrintableValues.TrueAny()) continue;

            var ownershipValues = boundingBoxOuter;
            List<List<List<Segment>>> segmentGroups = null;
            List<List<Segment>> solidSegments;

            // Row fill patterns go through BuildInfillSegments with density 0, using the filtered
            // area as ownership and the region geometry as plate. Only the row segments are kept,
            // and the gap sections are discarded.
            if (infillPattern.UsesRowFill())
            {
                solidSegments = this.BuildInfillSegments(
                    innerFilteredPrintableValues,
                    ownershipValues,
                    lineWidth,
                    layerHeight,
                    0,
                    sessionSet,
                    sessionSet.GetModelFilament(),
                    config.FlowMultiplier,
                    StringTable.GetFormatString(61542),
                    EntityType.TopSolidInfill,
                    true,
                    innerFilteredPrintableValues,
                    region?.Geometry
                ).Item1;
            }
            else if (infillPattern == SolidInfillType.ConcentricGeometry)
            {
                solidSegments = SparseInfillGenerator.Generate(
                    _helpers.LayersHelper, regionArea, this.GetLayerNeighbors(), lineWidth, requestedSequence, this.GetExtrusionWidth(sessionSet), layerHeight);
            }
            else
            {
                List<List<Segment>> patternSegments;

                // The case is the pattern's offset from RowFillVolumetric. For example,
                // RowFillVolumetric + 2 gives case 2, the Archimedean chords generator, and an
                // offset outside 0 to 3 throws.
                switch (infillPattern - SolidInfillType.RowFillVolumetric)
                {
                    case 0:
                        var bridgeLayers = BridgeInfillGenerator.Generate(
                            _helpers.LayersHelper, regionArea, regionArea, lineWidth, this.GetExtrusionWidth(sessionSet), sessionSet.GetBridgeSpacing(), ConstantProvider.GetConstant(45));
                        // The bridge output keeps its per-layer grouping, so each bridge layer
                        // becomes its own template below. The flattened list is kept only as
                        // solidSegments.
                        segmentGroups = bridgeLayers;
                        patternSegments = bridgeLayers.SelectMany(layer => layer).ToList();
                        break;

                    case 1:
                        patternSegments = CurveInfillGenerator.Generate(
                            _helpers.LayersHelper, regionArea, ownershipValues, lineWidth, requestedSequence, layerHeight, 0, 0, ConstantProvider.NumericConstants(7), 0);
                        break;

                    case 2:
                        patternSegments = ArchimedeanChordsGenerator.Generate(
                            _helpers.LayersHelper, regionArea, ownershipValues, lineWidth, requestedSequence, layerHeight, 0, 0, ConstantProvider.NumericConstants(7), 0);
                        break;

                    case 3:
                        patternSegments = OctagramSpiralGenerator.Generate(
                            _helpers.LayersHelper, regionArea, ownershipValues, lineWidth, requestedSequence, layerHeight, 0, 0, ConstantProvider.NumericConstants(7), 0);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("cloningElement");
                }

                solidSegments = patternSegments;
            }

            // The list is created lazily, only once some region reaches this point.
            this._topMostSolidInfills ??= [];

            // Non-bridge patterns are wrapped as a single group, so they yield at most one
            // template per region.
            var outputGroups = segmentGroups ?? new List<List<List<Segment>>> { solidSegments };

            foreach (var outputLayers in outputGroups)
            {
                // Empty groups are skipped and produce no template.
                if (!outputLayers.TrueAny()) continue;

                var templateStruct = _layerStructFactory.ProduceInMemoryMacroLayerInfillTemplate(
                    sessionSet,
                    _helpers.InfillStructHelper,
                    this.GetPrintableLayersOrTakenFromParent(),
                    this.GetLayerHeight(),
                    config.FillDensity,
                    config.FlowMultiplier
                );

                templateStruct.GetInfillSegments().AddRange(outputLayers);

                // The list is passed by ref, so AddMacroTemplate can act on the field itself, not
                // only on a copy of the reference.
                AddMacroTemplate(ref _topMostSolidInfills, templateStruct, sessionSet);
            }
        }
    }
}
