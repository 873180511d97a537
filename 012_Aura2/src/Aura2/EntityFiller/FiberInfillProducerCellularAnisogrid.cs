/*
 * Builds one layer's fiber infill path for the anisogrid cell pattern. GetInfills first checks for
 * cancellation and for usable input. It then reads nozzle, Z-hop, extrusion and anisogrid settings
 * from the session set and packs them into an AnisogridFiberInfillData. The InfillHelper turns
 * that data into ordered pattern points, and FiberInfillPathCreator clips them to the area and
 * returns the fiber polygons and segments. An empty area or a zero radius yields (null, null).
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

public class FiberInfillProducerCellularAnisogrid : FiberInfillProducer
{
    public FiberInfillProducerCellularAnisogrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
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
        // A null or empty area returns null for both tuple members, not empty lists.
        if (area == null || !area.Any())
            return (null, null);

        int orificeWidth = (int)sessionSet.FillingSettings.NozzlePrintSize;
        // Only a null override falls back to the perimeter setting, so an override of 0 is used as
        // given.
        int infillExtensionUM = infillExtensionOverrideUM ?? (int)sessionSet.PerimetersSettings.FiberInfillExtensionUM;
        int ZWidth = (int)sessionSet.LayerChangeZHopUM;
        // E is the selected extruder's extrusion ratio plus the FIBER_ALL_MOTION_ARE_EXTRUSION
        // constant from InfillHelper.
        var E = (int)sessionSet.Printer.ExtrudersSettings[HelperMethods.GetExtrudersLettersFromSessionSet_ReturnsSingleLetter_Only(sessionSet)].ExtrusionRatio + FIBER_ALL_MOTION_ARE_EXTRUSION;

        int radius = (int)sessionSet.Printer.AnisogridSettings.Radius;
        // A radius of exactly 0 gives no cell pattern, so nothing is generated.
        if (radius == 0)
            return (null, null);

        AnisogridFiberInfillData anisogridInfillData;

        {
            // The braces limit these intermediate values to this block, so only
            // anisogridInfillData is used afterwards.
            int segmentCountInLayer = (int)sessionSet.Printer.LayerInstructions.InstructionCycleLength;

            var infillInputData = new FiberInfillData(orificeWidth, ZWidth, segmentCountInLayer, E, infillExtensionUM);

            int currentLayerSegmentVariance = (int)sessionSet.Printer.AnisogridSettings.Variance;
            int density = (int)sessionSet.Printer.AnisogridSettings.Density;
            // This is true only when the stored value, cast to WD8_Barbara, equals BARBARA; every
            // other value selects the other style.
            bool barbaraStyle = (WD8_Barbara) sessionSet.Printer.AnisogridSettings.WD8_Barbara == WD8_Barbara.BARBARA;

            anisogridInfillData = new AnisogridFiberInfillData(infillInputData, radius, currentLayerSegmentVariance, density, barbaraStyle);
        }

        // Arguments are evaluated left to right, so the points are built from the data before the
        // data is passed by ref to the path creator, which may change it.
        return FiberInfillPathCreator.CreateFiberInfillPath(_helpers.InfillHelper.GetAnisogridInfillPointsInOrder(infill: anisogridInfillData, cancellationToken), area, partBoundingBox, ref anisogridInfillData, plasticGenerationSurface);
    }
}
