/*
 * Produces lateral diagonal infill by forwarding to InfillHelperPlastic.GetLateralDiagonalInfill.
 * It is reached either from a base-class request through GenerateSparseBasePattern or from
 * explicit arguments through GetInfills. It keeps no settings of its own beyond the shared helper.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerLateralDiagonal : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    public CellularInfillProducerLateralDiagonal(InfillHelperPlastic infillHelper)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;            
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // The layer height is converted with GetGeometryLayerHeight before it reaches the helper,
        // and extendIntoPerimeter is fixed at 0.
        return _infillHelper.GetLateralDiagonalInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)),
            GetCellularInfillAbsoluteZUM(request));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        // The same conversion as on the request path, so both routes hand the helper a geometry
        // layer height; only extendIntoPerimeter differs, taken from the caller here.
        var infill =
            _infillHelper.GetLateralDiagonalInfill(area, partBoundingBox, ewUM, infillPercent, startingAngle,
                extendIntoPerimeter, layerIndex, GetGeometryLayerHeight(infillLayerHeight), absoluteZUM);

        return infill;
    }
}
