/*
 * Produces lateral grid infill from two configured line angles via
 * InfillHelperPlastic.GetLateralGridInfill. The request path, GenerateSparseBasePattern, returns
 * only the raw grid. GetInfills runs a three-step pipeline: the raw grid, then
 * ApplySparseInfillMultiLine with the configured line count, then ApplySparseInfillAnchors with
 * the configured anchor lengths. Each step consumes the previous result, so reordering them
 * changes what the anchor step works on.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerLateralGrid : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    private readonly double angle1Degree;
    private readonly double angle2Degree;

    /// <summary>
    /// Anchor lengths default to 0 and, like multiLineCount, are read only by GetInfills, not by
    /// the request path.
    /// </summary>
    private readonly double anchorLengthMM;
    private readonly double anchorMaximumLengthMM;
    private readonly int multiLineCount;

    public CellularInfillProducerLateralGrid(InfillHelperPlastic infillHelper, double angle1Degree,
        double angle2Degree, int multiLineCount = 1, double anchorLengthMM = 0, double anchorMaximumLengthMM = 0)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;
        this.angle1Degree = angle1Degree;
        this.angle2Degree = angle2Degree;
        this.multiLineCount = multiLineCount;
        this.anchorLengthMM = anchorLengthMM;
        this.anchorMaximumLengthMM = anchorMaximumLengthMM;
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // The literal 1 sits in the same slot on both paths; for GetInfills, multi-lining is
        // applied afterwards by ApplySparseInfillMultiLine.
        return _infillHelper.GetLateralGridInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetCellularInfillLayerHeightMM(request),
            GetCellularInfillAbsoluteZUM(request),
            angle1Degree,
            angle2Degree,
            1,
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        var rawLateral = _infillHelper.GetLateralGridInfill(area, partBoundingBox,
            ewUM, infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM,
            angle1Degree, angle2Degree, 1,
            GetGeometryLayerHeight(infillLayerHeight));
        var transformedLinesMultiLined = _infillHelper.ApplySparseInfillMultiLine(area, rawLateral, ewUM, multiLineCount);
        // With more than one line, the extension becomes -ewUM/5 in integer division (ewUM 452
        // gives -90) and the final flag is true. With a single line, the caller's
        // extendIntoPerimeter passes through and the flag is false.
        var infill = _infillHelper.ApplySparseInfillAnchors(area, transformedLinesMultiLined, ewUM,
            multiLineCount > 1
                ? (-ewUM / 5)
                : extendIntoPerimeter, // With multilining, extending cannot work anymore -> use the part of vanishing line as anchor and don't extend
            anchorLengthMM, anchorMaximumLengthMM, multiLineCount, multiLineCount > 1);

        return infill;
    }
}
