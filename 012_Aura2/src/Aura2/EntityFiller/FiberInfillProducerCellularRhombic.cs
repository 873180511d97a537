/*
 * Builds one layer's fiber infill path for the rhombic cell pattern. GetInfills checks for
 * cancellation and input, then gathers nozzle, Z-hop, extrusion and instruction-cycle values with
 * the rhombic radius and its X and Y gaps into a RombicGridInfillData. The InfillHelper generates
 * the rhombic points in order, and FiberInfillPathCreator fits them to the area and returns fiber
 * polygons and segments. An empty area or a zero radius gives (null, null).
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

public class FiberInfillProducerCellularRhombic : FiberInfillProducer
{
    public FiberInfillProducerCellularRhombic(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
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
        // Both tuple members are null when there is no area to fill.
        if (area == null || !area.Any())
            return (null, null);

        int orificeWidth = (int)SessionSet.FillingSettings.NozzlePrintSize;
        // Only a null override falls back to the configured perimeter extension.
        int infillExtensionUM = infillExtensionOverrideUM ?? (int)sessionSet.PerimetersSettings.FiberInfillExtensionUM;
        int ZWidth = (int)SessionSet.LayerChangeZHopUM;
        var E = (int)SessionSet.Printer.ExtrudersSettings[HelperMethods.GetExtrudersLettersFromSessionSet_ReturnsSingleLetter_Only(SessionSet)].ExtrusionRatio + FIBER_ALL_MOTION_ARE_EXTRUSION;

        int radius = (int)sessionSet.Printer.RhombicSettings.Radius;
        // A radius of exactly 0 disables the pattern for this layer.
        if (radius == 0)
            return (null, null);

        RombicGridInfillData rhombicGridInfillData;

        {
            // The instruction cycle length goes into the shared fiber data as the segment count
            // for the layer.
            int segmentCountInLayer = (int)this.SessionSet.Printer.LayerInstructions.InstructionCycleLength;

            var infillInputData = new FiberInfillData(orificeWidth, ZWidth, segmentCountInLayer, E, infillExtensionUM);

            int gapX = (int)sessionSet.Printer.RhombicSettings.GapX;
            // Unlike the isogrid, the rhombic grid has separate horizontal and vertical gaps.
            int gapY = (int)sessionSet.Printer.RhombicSettings.GapY;
            rhombicGridInfillData = new RombicGridInfillData(infillInputData, radius, gapX, gapY);
        }

        // The point list is generated from rhombicGridInfillData first. That data is then passed
        // by ref with the area and bounding box to build the path.
        return FiberInfillPathCreator.CreateFiberInfillPath(_helpers.InfillHelper.GetRhombichInfillPointsInOrder(infill: rhombicGridInfillData, cancellationToken), area, partBoundingBox, ref rhombicGridInfillData, plasticGenerationSurface);
    }
}
