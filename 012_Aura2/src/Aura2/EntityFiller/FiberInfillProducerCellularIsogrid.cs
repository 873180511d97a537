/*
 * Builds one layer's fiber infill path for the isogrid cell pattern. GetInfills checks for
 * cancellation and input, then combines nozzle, Z-hop and extrusion values with the isogrid radius
 * and horizontal gap into an IsogridFiberInfillData. The InfillHelper generates ordered isogrid
 * points from that data, and FiberInfillPathCreator fits them to the area and returns fiber
 * polygons and segments. An empty area or a zero radius returns (null, null).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using static Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper.InfillHelper;
using Aura2.Aura.Models.Enums;
namespace Aura2.EntityFiller;

public class FiberInfillProducerCellularIsogrid : FiberInfillProducer
{
    public FiberInfillProducerCellularIsogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
          : base(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType)
    { }

    public override (List<Aura.Engine.Util.GeometryBasics.PolygonFiber>, List<Segment>) GetInfills(
        List<List<List<ScaledPoint>>> area,
        BoundingBox partBoundingBox,
        SessionSet sessionSet,
        int macroLayerIndex,
        int? infillExtensionOverrideUM,
        List<List<List<ScaledPoint>>> plasticGenerationSurface,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // A null or empty area returns null for both tuple members.
        if (area == null || !area.Any())
            return (null, null);

        int orificeWidth = (int)SessionSet.FillingSettings.NozzlePrintSize;
        // The perimeter setting is used only when no override is given, so an override of 0 still
        // applies.
        int infillExtensionUM = infillExtensionOverrideUM ?? (int)sessionSet.PerimetersSettings.FiberInfillExtensionUM;
        int ZWidth = (int)SessionSet.LayerChangeZHopUM;
        var E = (int)SessionSet.Printer.ExtrudersSettings[HelperMethods.GetExtrudersLettersFromSessionSet_ReturnsSingleLetter_Only(SessionSet)].ExtrusionRatio + FIBER_ALL_MOTION_ARE_EXTRUSION;

        int radius = (int)sessionSet.Printer.IsogridSettings.Radius;
        // A zero radius gives no isogrid cells, so the method returns before building any data.
        if (radius == 0)
            return (null, null);

        IsogridFiberInfillData isogridInfillData;
        {
            int segmentCountInLayer = (int)sessionSet.Printer.LayerInstructions.InstructionCycleLength;

            var infillInputData = new FiberInfillData(orificeWidth, ZWidth, segmentCountInLayer, E, infillExtensionUM);

            // Isogrid needs only a radius and a horizontal gap on top of the common fiber data.
            int gapX = (int)sessionSet.Printer.IsogridSettings.GapX;

            isogridInfillData = new IsogridFiberInfillData(infillInputData, radius, gapX);
        }

        // The ordered points are produced from isogridInfillData first. The same variable is then
        // passed by ref, so the path creator can update it.
        return FiberInfillPathCreator.CreateFiberInfillPath(_helpers.InfillHelper.GetIsogridInfillPointsInOrder(infill: isogridInfillData, cancellationToken), area, partBoundingBox, ref isogridInfillData, plasticGenerationSurface);
    }
}
