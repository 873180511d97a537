/*
 * Produces lateral honeycomb infill governed by an overhang angle, via
 * InfillHelperPlastic.GetLateralHoneycombInfill. GenerateSparseBasePattern returns the helper's
 * pattern for a base-class request as it is. GetInfills passes the raw pattern through
 * ApplySparseInfillMultiLine and then ApplySparseInfillAnchors, each step consuming the previous
 * result. The multi-line count and anchor lengths are fixed per instance and used only on the
 * GetInfills path.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerLateralHoneycomb : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    /// <summary>
    /// Passed unchanged to the helper on both paths.
    /// </summary>
    private readonly double overhangAngleDegree;

    private readonly int multiLineCount;
    private readonly double anchorLengthMM;
    private readonly double anchorMaximumLengthMM;

    public CellularInfillProducerLateralHoneycomb(InfillHelperPlastic infillHelper, double overhangAngleDegree,
        int multiLineCount = 1, double anchorLengthMM = 0, double anchorMaximumLengthMM = 0)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;
        this.overhangAngleDegree = overhangAngleDegree;

        this.multiLineCount = multiLineCount;
        this.anchorLengthMM = anchorLengthMM;
        this.anchorMaximumLengthMM = anchorMaximumLengthMM;
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // extendIntoPerimeter is 0 here, and the literal 1 fills the same slot that GetInfills
        // uses; this method applies no multi-lining or anchoring of its own.
        return _infillHelper.GetLateralHoneycombInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetCellularInfillLayerHeightMM(request),
            GetCellularInfillAbsoluteZUM(request),
            overhangAngleDegree,
            1,
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        var rawLateral = _infillHelper.GetLateralHoneycombInfill(area, partBoundingBox,
            ewUM, infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM,
            overhangAngleDegree,
            1,
            GetGeometryLayerHeight(infillLayerHeight));
        // Anchoring below works on these multi-lined lines, not on the raw pattern.
        var transformedLinesMultiLined = _infillHelper.ApplySparseInfillMultiLine(area, rawLateral, ewUM, multiLineCount);
        // For multiLineCount 3 and ewUM 400 the extension is -80 and the last flag is true. For
        // multiLineCount 1 the caller's extendIntoPerimeter is used and the flag is false.
        var infill = _infillHelper.ApplySparseInfillAnchors(area, transformedLinesMultiLined, ewUM,
            multiLineCount > 1
                ? (-ewUM / 5)
                : extendIntoPerimeter, // With multilining, extending cannot work anymore -> use the part of vanishing line as anchor and don't extend
            anchorLengthMM, anchorMaximumLengthMM, multiLineCount, multiLineCount > 1);

        return infill;
    }
}
