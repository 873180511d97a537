/*
 * Produces lateral triangle infill shaped by a side angle. Both the request path and GetInfills
 * use InfillHelperPlastic.GetLateralTrianglesInfill. A second request-driven override,
 * GenerateProducerOwnedSparsePattern, divides the density by the applied line count and asks
 * CanUseSparseInfillAnchor using the side angle. If the check passes, it returns pure rectilinear
 * cells instead of triangles; if it fails, it returns null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerLateralTriangles : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    /// <summary>
    /// This angle goes to the helper and also to CanUseSparseInfillAnchor, in the same slot where
    /// the cuboidal producer passes its height ratio.
    /// </summary>
    private readonly double sideAngleDegree;

    public CellularInfillProducerLateralTriangles(InfillHelperPlastic infillHelper, double sideAngleDegree)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;

        this.sideAngleDegree = sideAngleDegree;
    }

    protected override List<List<Segment>> GenerateProducerOwnedSparsePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, int appliedMultiLineCount)
    {
        // For example, a density of 24 with 2 applied lines gives 12 per loop, and both the check
        // and the rectilinear generator receive that value.
        var densityPerLoop = GetCellularInfillPatternDensity(request) / appliedMultiLineCount;
        if (!CanUseSparseInfillAnchor(
                flowSpacingUM, densityPerLoop, sideAngleDegree,
                GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)),
                GetCellularInfillLayerHeightMM(request), GetCellularInfillAbsoluteZUM(request)))
        {
            return null;
        }

        return GeneratePureRectilinearCellsSparsePattern(request, flowSpacingUM, densityPerLoop);
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // Both the raw request layer height and its geometry conversion reach the helper, with
        // extendIntoPerimeter fixed at 0.
        return _infillHelper.GetLateralTrianglesInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetCellularInfillLayerHeightMM(request),
            GetCellularInfillAbsoluteZUM(request),
            sideAngleDegree,
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        // The helper's result is returned as it is, with no multi-line or anchor step afterwards.
        var infill = _infillHelper.GetLateralTrianglesInfill(area, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM,
            sideAngleDegree,
            GetGeometryLayerHeight(infillLayerHeight));

        return infill;
    }
}
