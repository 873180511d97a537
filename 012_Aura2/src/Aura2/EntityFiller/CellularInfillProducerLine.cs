/*
 * Produces straight-line infill and wall-contact line infill through InfillHelperPlastic. The two
 * public GetWallContactInfills overloads forward to GetWallContactLineInfill, one with
 * CancellationToken.None and one with the caller's token. For base-class requests,
 * GenerateProducerOwnedSparsePattern builds wall-contact infill only when exactly one line is
 * applied and centerlines exist, and returns null otherwise. GenerateSparseBasePattern and
 * GetInfills both call GetLineInfill.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public class CellularInfillProducerLine : CellularInfillProducerBase, ICellularInfillProducer,
    IWallContactCellularInfillProducer
{
    private readonly InfillHelperPlastic _infillHelper;

    public CellularInfillProducerLine(InfillHelperPlastic infillHelper)
        : base(infillHelper)
    {
        _infillHelper = infillHelper;
    }

    public List<List<Segment>> GetWallContactInfills(List<List<List<ScaledPoint>>> centerlineSurfaces,
        List<List<List<ScaledPoint>>> physicalDomain, BoundingBox boundingBox, int extrusionWidthUM,
        int infillPercent, double angle)
    {
        var infill = _infillHelper.GetWallContactLineInfill(centerlineSurfaces, physicalDomain, boundingBox, extrusionWidthUM,
            infillPercent, angle, false, CancellationToken.None,
            false);

        return infill;
    }

    /// <summary>
    /// This public method matches the interface's defaulted token overload, so it replaces that
    /// default for this class. The token is handed to the helper instead of being checked only
    /// before and after the call.
    /// </summary>
    public List<List<Segment>> GetWallContactInfills(List<List<List<ScaledPoint>>> centerlineSurfaces,
        List<List<List<ScaledPoint>>> physicalDomain, BoundingBox boundingBox, int extrusionWidthUM,
        int infillPercent, double angle, CancellationToken cancellationToken)
    {
        var infill = _infillHelper.GetWallContactLineInfill(centerlineSurfaces, physicalDomain, boundingBox, extrusionWidthUM,
            infillPercent, angle, false, cancellationToken,
            false);

        return infill;
    }

    protected override bool SupportsSparseInfillAnchors => true;

    protected override bool SupportsSparseInfillMultiLine => true;

    protected override List<List<Segment>> GenerateProducerOwnedSparsePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, int appliedMultiLineCount)
    {
        // Any applied count other than 1, including 0, yields null here.
        if (appliedMultiLineCount != 1)
        {
            return null;
        }

        var centerlineSurfaces = GetCellularInfillCenterlines(request);
        // A null or empty centerline list also yields null rather than a wall-contact pattern.
        if (centerlineSurfaces == null || centerlineSurfaces.Count == 0)
        {
            return null;
        }

        // Line spacing comes from the request's solid supply spacing. The density is rounded half
        // away from zero, e.g. 37.5 becomes 38 and 37.4 becomes 37, and the checked cast throws
        // OverflowException if the result falls outside the int range.
        return _infillHelper.GetWallContactLineInfill(GetCellularInfillPolygons(request),
            GetCellularInfillCenterlines(request),
            GetCellularInfillBoundingBox(request),
            GetCellularInfillSolidSupplyLineSpacing(request),
            checked((int)Math.Round(GetCellularInfillPatternDensity(request), MidpointRounding.AwayFromZero)),
            GetCellularInfillLineContinuityAngle(request),
            false,
            GetCellularInfillCancellationToken(request));
    }

    protected override List<List<Segment>> GenerateSparseBasePattern(SparseInfillGenerationRequest request,
        long flowSpacingUM, double patternDensityPercent)
    {
        // extendIntoPerimeter is 0 on this path, while GetInfills forwards the caller's value.
        return _infillHelper.GetLineInfill(GetCellularInfillPolygons(request),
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
        var infill = _infillHelper.GetLineInfill(area, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM);

        return infill;
    }
}
