/*
 * Produces alternating-line infill paths by handing both entry points to
 * InfillHelperPlastic.GetAlternatingLineInfill. GenerateSparseBasePattern serves base-class
 * requests and unpacks each value through the base's getters. GetInfills serves the
 * ICellularInfillProducer contract with explicit arguments. The same helper instance goes to the
 * base constructor and is kept here for these calls.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerAlternatingLine : CellularInfillProducerBase, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    public CellularInfillProducerAlternatingLine(InfillHelperPlastic infillHelper)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;            
    }

    /// <summary>
    /// Reports true for both capabilities to the base class; this class itself never reads either
    /// flag.
    /// </summary>
    protected override bool SupportsSparseInfillAnchors => true;

    protected override bool SupportsSparseInfillMultiLine => true;

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // The request path always passes 0 in the extendIntoPerimeter position, whereas GetInfills
        // forwards the caller's value; the raw layer height is passed on both paths.
        return _infillHelper.GetAlternatingLineInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetCellularInfillLayerHeightMM(request),
            GetCellularInfillAbsoluteZUM(request));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        var infill = _infillHelper.GetAlternatingLineInfill(area, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM);

        return infill;
    }
}
