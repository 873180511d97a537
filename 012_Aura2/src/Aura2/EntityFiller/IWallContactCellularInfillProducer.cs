/*
 * Defines wall-contact infill for producers, with a token-taking overload whose default
 * implementation wraps the plain overload in cancellation checks.
 */
using System.Collections.Generic;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public interface IWallContactCellularInfillProducer
{
    List<List<Segment>> GetWallContactInfills(List<List<List<ScaledPoint>>> centerlineSurfaces,
        List<List<List<ScaledPoint>>> physicalDomain, BoundingBox boundingBox, int extrusionWidthUM,
        int infillPercent, double angle);

    public List<List<Segment>> GetWallContactInfills(List<List<List<ScaledPoint>>> centerlineSurfaces,
        List<List<List<ScaledPoint>>> physicalDomain, BoundingBox boundingBox, int extrusionWidthUM,
        int infillPercent, double angle, CancellationToken cancellationToken)
    {
        // Cancellation is checked before and after the inner call but not during it, so a cancel
        // that arrives mid-call surfaces as OperationCanceledException only once that call
        // returns.
        cancellationToken.ThrowIfCancellationRequested();
        var infill = GetWallContactInfills(centerlineSurfaces, physicalDomain, boundingBox, extrusionWidthUM,
            infillPercent, angle);
        cancellationToken.ThrowIfCancellationRequested();
        return infill;
    }
}
