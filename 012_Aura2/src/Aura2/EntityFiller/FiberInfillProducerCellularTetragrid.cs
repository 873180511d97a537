/*
 * Builds one layer's fiber infill path for the tetragrid cell pattern. GetInfills checks for
 * cancellation and input, then builds TetragridFiberInfillData from nozzle, Z-hop and extrusion
 * values, the tetragrid radius and gaps, and a fibers-per-layer count. This is the only producer
 * here that uses macroLayerIndex. It scales the index by the instruction cycle length, shifts it
 * by the tetragrid layer offset, and passes the result to FiberInfillPathCreator with the ordered
 * points. An empty area or a zero radius yields (null, null).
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

public class FiberInfillProducerCellularTetragrid : FiberInfillProducer
{
    public FiberInfillProducerCellularTetragrid(SessionSet sessionSet, ILayerStructFactory factory, UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType)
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

        int orificeWidth = (int)sessionSet.FillingSettings.NozzlePrintSize;
        // An override of 0 is kept; only null falls back to the perimeter setting.
        int infillExtensionUM = infillExtensionOverrideUM ?? (int)sessionSet.PerimetersSettings.FiberInfillExtensionUM;
        int ZWidth = (int)sessionSet.LayerChangeZHopUM;
        var E = (int)sessionSet.Printer.ExtrudersSettings[HelperMethods.GetExtrudersLettersFromSessionSet_ReturnsSingleLetter_Only(sessionSet)].ExtrusionRatio + FIBER_ALL_MOTION_ARE_EXTRUSION;

        int radius = (int)sessionSet.Printer.TetragridSettings.Radius;
        // A zero radius means no tetragrid is generated for this layer.
        if (radius == 0)
            return (null, null);

        TetragridFiberInfillData tetragridInfillData;

        {
            int segmentCountInLayer = (int)sessionSet.Printer.LayerInstructions.InstructionCycleLength;

            var infillInputData = new FiberInfillData(orificeWidth, ZWidth, segmentCountInLayer, E, infillExtensionUM);

            int gapX = (int)sessionSet.Printer.TetragridSettings.GapX;
            int gapY = (int)sessionSet.Printer.TetragridSettings.GapY;
            // The configured FibersPerLayer is converted through LayerSegmentConverter using the
            // session set before it goes into the tetragrid data.
            int fibersPerLayer = LayerSegmentConverter.DivideDeformationLineByByTheInstructionCycleLengthAndMultiplyByFibersPerLayer(sessionSet, sessionSet.Printer.TetragridSettings.FibersPerLayer);

            tetragridInfillData = new TetragridFiberInfillData(infillInputData, radius, gapX, gapY, fibersPerLayer);
        }

        // The macro index is mapped onto the instruction-cycle scale and shifted by the configured
        // offset. For example, macro index 3, cycle length 4 and offset 1 give 3 * 4 + 1 = 13.
        int macroLayerIndex_ = macroLayerIndex * (int)sessionSet.Printer.LayerInstructions.InstructionCycleLength + sessionSet.Printer.TetragridSettings.LayerOffset;
        // This overload also takes the computed layer index, passed between the by-ref data and
        // the plastic generation surface.
        return FiberInfillPathCreator.CreateFiberInfillPath(_helpers.InfillHelper.GetTetragridInfillPointsInOrder(infill: tetragridInfillData, cancellationToken), area, partBoundingBox, ref tetragridInfillData, macroLayerIndex_, plasticGenerationSurface);
    }
}
