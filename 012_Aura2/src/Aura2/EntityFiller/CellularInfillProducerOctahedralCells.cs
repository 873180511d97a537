/*
 * Produces octahedral-cell infill through InfillHelperPlastic.GetOctahedralCellsInfill, shaped by
 * a side angle and a minimum layer overlap percentage fixed at construction. Both entry points,
 * the base-class request path and GetInfills, pass these two values last. Both also convert the
 * layer height with GetGeometryLayerHeight before the call.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerOctahedralCells : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    private readonly double sideAngleDegree;
    /// <summary>
    /// Stored as given and forwarded unchanged on both paths; no range is enforced here.
    /// </summary>
    private readonly double minimumLayerOverlapPercent;

    public CellularInfillProducerOctahedralCells(InfillHelperPlastic infillHelper, double sideAngleDegree,
        double minimumLayerOverlapPercent)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;

        this.sideAngleDegree = sideAngleDegree;
        this.minimumLayerOverlapPercent = minimumLayerOverlapPercent;
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // Only the converted layer height is passed, not the raw one, and extendIntoPerimeter is
        // fixed at 0.
        return _infillHelper.GetOctahedralCellsInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)),
            GetCellularInfillAbsoluteZUM(request), sideAngleDegree, minimumLayerOverlapPercent);
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        // The helper's segments are returned directly, with the caller's extendIntoPerimeter in
        // place of the request path's 0.
        return _infillHelper.GetOctahedralCellsInfill(area, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex,
            GetGeometryLayerHeight(infillLayerHeight), absoluteZUM,
            sideAngleDegree, minimumLayerOverlapPercent);
    }
}
