/*
 * Produces cuboidal-cell infill through InfillHelperPlastic.GetCuboidalCellsInfill, shaped by a
 * cell height ratio fixed at construction. For base-class requests there are two overrides.
 * GenerateProducerOwnedSparsePattern splits the density across the applied lines and, only if
 * CanUseSparseInfillAnchor agrees, builds pure rectilinear cells; otherwise it returns null.
 * GenerateSparseBasePattern calls the helper directly. GetInfills takes explicit arguments instead
 * of a request.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerCuboidalCells : CellularInfillProducerLateral, ICellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    /// <summary>
    /// Fixed at construction, this ratio goes to the anchor check and to every helper call.
    /// </summary>
    private readonly double cellHeightRatio;

    public CellularInfillProducerCuboidalCells(InfillHelperPlastic infillHelper, double cellHeightRatio)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;

        this.cellHeightRatio = cellHeightRatio;
    }

    protected override List<List<Segment>> GenerateProducerOwnedSparsePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, int appliedMultiLineCount)
    {
        // Density is divided evenly across the applied lines, e.g. 30 percent with 3 lines gives
        // 10 per loop.
        var densityPerLoop = GetCellularInfillPatternDensity(request) / appliedMultiLineCount;
        if (!CanUseSparseInfillAnchor(
                flowSpacingUM, densityPerLoop, cellHeightRatio,
                GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)),
                GetCellularInfillLayerHeightMM(request), GetCellularInfillAbsoluteZUM(request)))
        {
            // Null here means no producer-owned pattern is built for this request.
            return null;
        }

        return GeneratePureRectilinearCellsSparsePattern(request, flowSpacingUM, densityPerLoop);
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // Both the raw layer height from the request and its GetGeometryLayerHeight conversion are
        // passed, and extendIntoPerimeter is fixed at 0.
        return _infillHelper.GetCuboidalCellsInfill(GetCellularInfillPolygons(request),
            GetCellularInfillBoundingBox(request),
            flowSpacingUM,
            patternDensityPercent,
            GetCellularInfillLineContinuityAngle(request),
            0,
            GetCellularInfillLayerIndex(request),
            GetCellularInfillLayerHeightMM(request),
            GetCellularInfillAbsoluteZUM(request),
            cellHeightRatio,
            GetGeometryLayerHeight(GetCellularInfillLayerHeightMM(request)));
    }

    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        return _infillHelper.GetCuboidalCellsInfill(area, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM,
            cellHeightRatio,
            GetGeometryLayerHeight(infillLayerHeight));
    }
}
