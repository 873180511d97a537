/*
 * Builds adaptive cubic infill from shared slicing state. The state is turned into octree cell
 * bounds, which are sliced against the layer area at the given Z. On the direct path, those slices
 * are then assembled into lines using speed and support-only settings. ConfigureInfill must run
 * first, because both generation methods throw InvalidOperationException while the state is null.
 */
using System;
using System.Collections.Generic;

using Aura2.Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public sealed class CellularInfillProducerAdaptiveCubic(InfillHelper.InfillHelperPlastic helper, bool supportOnly) : CellularInfillProducerBase(helper), ICellularInfillProducer
{
    private readonly InfillHelper.InfillHelperPlastic _helper = helper;
    private readonly bool _supportOnly = supportOnly;

    /// <summary>
    /// Set only through ConfigureInfill. The two speeds are read only by GetInfills, because the
    /// sparse path returns before the assembler.
    /// </summary>
    private InfillContext2 _state;
    private double _idealSpeedMMPerSec;
    private double _entityBasePrintSpeedMMPerSec;

    internal void ConfigureInfill(
        InfillContext2 state,
        double idealSpeedMMPerSec,
        double baseSpeedMMPerSec)
    {
        _state = state;
        _idealSpeedMMPerSec = idealSpeedMMPerSec;
        _entityBasePrintSpeedMMPerSec = baseSpeedMMPerSec;
    }

    public List<List<Segment>> GetInfills(
        List<List<List<ScaledPoint>>> area,
        BoundingBox partBoundingBox,
        int ewUM,
        int infillPercent,
        double startingAngle,
        int extendIntoPerimeter,
        int layerIndex,
        double infillLayerHeight,
        long absoluteZUM)
    {
        // Empty or non-positive input returns an empty list before the state check, so an
        // unconfigured producer does not throw for such input.
        if (area == null || area.Count == 0 || ewUM <= 0 || infillPercent <= 0)
            return [];

        if (_state == null)
            throw new InvalidOperationException(
                "Adaptive cubic infill geometry must be initialized by the slicing context before infill generation.");

        // Density is capped at 45 percent for the octree: 60 becomes 45, while 20 stays 20.
        var sparsePercent = Math.Min(infillPercent, 45);
        var octreeCellBoundsMM = AdaptiveCubicGridFactory.GenerateAdaptiveCubicOctreeCellBoundsMM(
            _state,
            ewUM,
            sparsePercent,
            startingAngle,
            _supportOnly);

        var sliceData = AdaptiveCubicPatternBuilder.BuildAdaptiveCubicInfillSliceData(octreeCellBoundsMM, area, absoluteZUM, extendIntoPerimeter);

        return AdaptiveCubicInfillAssembler.GenerateAdaptiveCubicInfillLines(
            _helper,
            area,
            sliceData,
            ewUM,
            extendIntoPerimeter,
            _idealSpeedMMPerSec,
            _entityBasePrintSpeedMMPerSec,
            layerIndex,
            _supportOnly);
    }

    protected override bool SupportsSparseInfillAnchors => false;
    protected override bool SupportsSparseInfillMultiLine => false;

    protected override List<List<Segment>> GenerateSparseBasePattern(
        SparseInfillGenerationRequest request,
        long flowSpacingUM,
        double patternDensityPercent)
    {
        if (request.Area == null || request.Area.Count == 0 || request.ConfigNozzleDiameterUM <= 0 || patternDensityPercent <= 0.0)
            return [];

        if (_state == null)
            throw new InvalidOperationException(
                "Adaptive cubic infill geometry must be initialized by the slicing context before infill generation.");

        // Same cap as GetInfills but in double, so 50.0 becomes 45.0. The spacing here is the
        // request's nozzle diameter.
        var sparsePercent = Math.Min(patternDensityPercent, 45.0);
        var octreeCellBoundsMM = AdaptiveCubicGridFactory.GenerateAdaptiveCubicOctreeCellBoundsMM(
            _state,
            request.ConfigNozzleDiameterUM,
            sparsePercent,
            request.StartingAngle,
            _supportOnly);

        // Returns the slice data directly, with 0 for extendIntoPerimeter and without the
        // assembler, so no speeds or layer index are applied.
        return AdaptiveCubicPatternBuilder.BuildAdaptiveCubicInfillSliceData(octreeCellBoundsMM, request.Area, request.AbsoluteZUM, 0);
    }
}
