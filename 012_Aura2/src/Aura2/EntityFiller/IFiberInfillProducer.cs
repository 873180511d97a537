/*
 * Contract for producing fiber paths and plastic segments for an area. It has a defaulted and a
 * cancellable GetInfills, plus default-implemented GetPreBoundedInfills helpers. Those helpers
 * call GetInfills with an infill extension override of 0 and pass a separate plastic generation
 * surface. Default interface members are reachable only through a reference typed as this
 * interface.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using System.Collections.Generic;
using System.Threading;

namespace Aura2.EntityFiller;

public interface IFiberInfillProducer
{
    (List<PolygonFiber>? fiber, List<Segment>? plastic) GetInfills(
        List<List<List<ScaledPoint>>> area,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex,
        int? infillExtensionOverrideUM = null,
        List<List<List<ScaledPoint>>>? plasticGenerationSurface = null);

    (List<PolygonFiber>? fiber, List<Segment>? plastic) GetInfills(
        List<List<List<ScaledPoint>>> area,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex,
        int? infillExtensionOverrideUM,
        List<List<List<ScaledPoint>>>? plasticGenerationSurface,
        CancellationToken cancellationToken);

    /// <summary>
    /// With an override of 0, an implementation such as FiberInfillProducerSolid uses a line offset
    /// of 0 instead of the session's fiber infill offset, so the given surface is used as is. It
    /// forwards to the non-cancellable GetInfills.
    /// </summary>
    public (List<PolygonFiber>? fiber, List<Segment>? plastic) GetPreBoundedInfills(
        List<List<List<ScaledPoint>>> fiberGenerationSurface,
        List<List<List<ScaledPoint>>>? plasticGenerationSurface,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex)
    {
        return GetInfills(fiberGenerationSurface, partBoundingBox, sessionSet, macroLayerIndex, infillExtensionOverrideUM: 0, plasticGenerationSurface: plasticGenerationSurface);
    }

    public (List<PolygonFiber>? fiber, List<Segment>? plastic) GetPreBoundedInfills(
        List<List<List<ScaledPoint>>> fiberGenerationSurface,
        List<List<List<ScaledPoint>>>? plasticGenerationSurface,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex,
        CancellationToken cancellationToken)
    {
        // Same as above, but the token is forwarded, so cancellation reaches the implementation's
        // cancellable GetInfills.
        return GetInfills(fiberGenerationSurface, partBoundingBox, sessionSet, macroLayerIndex, infillExtensionOverrideUM: 0, plasticGenerationSurface: plasticGenerationSurface, cancellationToken);
    }
}
