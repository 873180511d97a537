/*
 * Base for fiber infill producers. It stores the session settings, layer factory, helpers and
 * per-layer values (absolute Z, layer index, fiber type) given at construction, for subclasses to
 * read. Subclasses implement only the cancellable GetInfills, and the non-cancellable overload
 * forwards to it.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System.Collections.Generic;
using System.Threading;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

public abstract class FiberInfillProducer : IFiberInfillProducer
{
    /// <summary>
    /// This is set once at construction. The sessionSet parameter of GetInfills is a separate
    /// argument and may be a different object, so subclasses must choose which one to read.
    /// </summary>
    protected readonly SessionSet SessionSet;
    protected readonly ILayerStructFactory _factory;
    protected readonly UtilHelpers _helpers;
    protected readonly long _absoluteZUM;
    protected readonly int _layerIndex;
    protected readonly FiberInfillType _fiberType;


    public FiberInfillProducer(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
    {
        SessionSet = sessionSet;
        _factory = factory;
        _helpers = helpers;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
        _fiberType = fiberType;
    }

    public (List<PolygonFiber>? fiber, List<Segment>? plastic) GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox, SessionSet sessionSet, int macroLayerIndex, int? infillExtensionOverrideUM = null, List<List<List<ScaledPoint>>>? plasticGenerationSurface = null)
    {
        // Passes CancellationToken.None, so work started through this overload cannot be
        // cancelled.
        return GetInfills(area, partBoundingBox, sessionSet, macroLayerIndex, infillExtensionOverrideUM, plasticGenerationSurface, System.Threading.CancellationToken.None);
    }

    public abstract (List<PolygonFiber>? fiber, List<Segment>? plastic) GetInfills(
        List<List<List<ScaledPoint>>> area,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex,
        int? infillExtensionOverrideUM,
        List<List<List<ScaledPoint>>>? plasticGenerationSurface,
        CancellationToken cancellationToken);
}
