/*
 * Produces solid fiber infill for one area. It first honors cancellation and returns (null, null)
 * for a null or empty area. Otherwise it builds a FiberInfillData from fiber and line widths,
 * combine spacing, an adjusted nozzle diameter and a line offset, then wraps it with the fiber
 * angles and a wall-bounding flag. The result is whatever the cancellable infill helper's
 * CreateInfillSolidFiber returns.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

public class FiberInfillProducerSolid : FiberInfillProducer
{
    public FiberInfillProducerSolid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
        : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType)
    {
    }

    public override (List<PolygonFiber>? fiber, List<Segment>? plastic) GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox, SessionSet sessionSet, int macroLayerIndex, int? infillExtensionOverrideUM, List<List<List<ScaledPoint>>>? plasticGenerationSurface,
        System.Threading.CancellationToken cancellationToken)
    {
        // This check runs before the empty-area test, so a cancelled token throws even when the
        // area is null or empty.
        cancellationToken.ThrowIfCancellationRequested();
        if (area == null || area.Any() == false)
        {
            return (null, null);
        }

        // Line width, nozzle diameter and fiber width come from the constructor's SessionSet.
        // Offset, combine spacing, angles and the wall flag come from the sessionSet parameter.
        var adjustedLineWidth = SessionSet.GetFiberInfillLineWidth();
        // ?? replaces only null, so an override of 0 (as GetPreBoundedInfills passes) wins over
        // the session offset.
        var lineOffset = infillExtensionOverrideUM ?? sessionSet.GetFiberInfillOffsetUM();
        var nozzleDiameter = SessionSet.ExtruderC.NozzleDiameter + 2000;
        var fiberWidth = SessionSet.GetFiberWidth();

        var baseFiberData = new InfillHelper.FiberInfillData(fiberWidth, adjustedLineWidth, sessionSet.GetFiberCombineSpacing(), nozzleDiameter, lineOffset);
        var angles = sessionSet.GetFiberAngles();

        // The wall-bounding flag is true exactly when FiberInfillBoundAtWall equals 0.
        var fiberData = new InfillHelper.SolidFiberInfillData(baseFiberData, angles, sessionSet.ExtruderC.FiberInfillBoundAtWall == (byte)0);
        // fiberData is passed by ref, so the helper receives this local itself; the caller sees
        // only the returned tuple.
        return _helpers.GetInfillHelper().WithCancellation(cancellationToken).CreateInfillSolidFiber(
            area,
            partBoundingBox,
            ref fiberData, macroLayerIndex, plasticGenerationSurface);
    }
}
