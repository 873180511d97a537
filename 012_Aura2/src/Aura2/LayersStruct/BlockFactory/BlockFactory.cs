/*
 * Builds post-processor block objects for the layer structure. Every method passes its arguments
 * to the matching block constructor and returns the new instance, with no validation and no state
 * kept between calls. Several block types are brought in under aliases so the names here resolve
 * to the PostProcessors.Blocks versions. Callers may use the methods in any order, because the
 * order of the resulting blocks is set by whoever collects them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using BedHeatupSlow = Aura2.PostProcessors.Blocks.BedHeatupSlow;
using ChamberHeatupFast = Aura2.PostProcessors.Blocks.ChamberHeatupFast;
using ChamberHeatupSlow = Aura2.PostProcessors.Blocks.ChamberHeatupSlow;
using ExtruderHeatupFast = Aura2.PostProcessors.Blocks.ExtruderHeatupFast;
using ExtruderHeatupSlow = Aura2.PostProcessors.Blocks.ExtruderHeatupSlow;
using Home = Aura2.PostProcessors.Blocks.Home;
using Move = Aura2.PostProcessors.Blocks.Move;
using Parking = Aura2.PostProcessors.Blocks.Parking;
using Retract = Aura2.PostProcessors.Blocks.Retract;
using SetAbsolutePositioning = Aura2.PostProcessors.Blocks.SetAbsolutePositioning;
using SetExtruderCoordinateMode = Aura2.PostProcessors.Blocks.SetExtruderMode;
using Unparking = Aura2.PostProcessors.Blocks.Unparking;

namespace Aura2.LayersStruct.BlockFactory;
/// <summary>
/// Excluded from coverage measurement; the class only forwards arguments to constructors.
/// </summary>
[ExcludeFromCodeCoverage]
public class BlockFactory : IBlockFactory
{
    public Travel CreateTravel(
        ScaledPoint startPoint,
        ScaledPoint endPoint,
        double requiredSpeed)
    {
        return new Travel(
            startPoint,
            endPoint,
            requiredSpeed);
    }

    public Extrude CreateExtrusion(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber)
    {
        return new Extrude(slotIndex, speed, extrusionDeltaPlastic, extrusionDeltaFiber);
    }


    /// <summary>
    /// Callers pass the extrusion deltas before speed, but the Move constructor takes speed third,
    /// right after the end point. The call below reorders them, so a change to either signature has
    /// to keep this mapping in step. Line width and line height default to 0.0 when not given.
    /// </summary>
    public Move CreateMove(ScaledPoint startPoint, ScaledPoint endPoint, double extrusionDeltaPlastic,
        double extrusionDeltaFiber, double speed, double extrusionPCompensation,
        double extrusionFCompensation, double lineWidthMM = 0.0,
        double entityLineHeightMM = 0.0)
    {
        return new Move(startPoint, endPoint, speed, extrusionDeltaPlastic, extrusionDeltaFiber
            , extrusionPCompensation, extrusionFCompensation, lineWidthMM, entityLineHeightMM);
    }

    /// <summary>
    /// As in CreateMove, speed moves ahead of the extrusion deltas in the ArcMove constructor call.
    /// The move type and center point pass through unchanged.
    /// </summary>
    public ArcMove CreateArcMove(ScaledPoint startPoint, ScaledPoint endPoint, ScaledPoint centerPoint,
        ArcMoveType moveType, double extrusionDeltaPlastic, double extrusionDeltaFiber, double speed,
        double lineWidthMM = 0.0, double entityLineHeightMM = 0.0)
    {
        return new ArcMove(startPoint, endPoint, centerPoint, moveType, speed,
            extrusionDeltaPlastic, extrusionDeltaFiber, lineWidthMM, entityLineHeightMM);
    }

    /// <summary>
    /// Speed is an int here, unlike the double speeds taken by the move methods.
    /// </summary>
    public Retract CreateRetract(int slotIndex, double retractDeltaPlastic,
        int speed)
    {
        return new Retract(slotIndex, retractDeltaPlastic, speed);
    }

    public Cut CreateCut(string code)
    {
        return new Cut(code);
    }

    public Home CreateHome(ScaledPoint pStart, double homePositionX, double homePositionY,
        double homePositionZ)
    {
        return new Home(pStart, homePositionX, homePositionY, homePositionZ);
    }

    public Delay CreateDelay(double timeAmountMSec)
    {
        return new Delay(timeAmountMSec);
    }

    /// <summary>
    /// forceSwitch defaults to false; both the new and the old slot index go to the block
    /// unchanged.
    /// </summary>
    public ChangeExtruder CreateChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex,
        bool forceSwitch = false)
    {
        return new ChangeExtruder(newSlotIndex, feederType, oldSlotIndex, forceSwitch);
    }

    public ResetExtrusion CreateResetExtrusion(int slotIndex, FeederType feederType)
    {
        return new ResetExtrusion(slotIndex, feederType);
    }

    /// <summary>
    /// Extruder heat-up: the slow variant carries the previous temperature and a heat-up speed,
    /// while the fast variant below takes only the target temperature.
    /// </summary>
    public ExtruderHeatupSlow CreateHeatupSlow(int slotIndex, int temperature, int previousTemperature,
        double heatupSpeed)
    {
        return new ExtruderHeatupSlow(slotIndex, temperature, previousTemperature, heatupSpeed);
    }

    public ExtruderHeatupFast CreateHeatupFast(int slotIndex, int temperature)
    {
        return new ExtruderHeatupFast(slotIndex, temperature);
    }

    public BedHeatupSlow CreateHeatupBedSlow(int temperature, int previousTemperature, double heatupSpeed)
    {
        return new BedHeatupSlow(temperature, previousTemperature, heatupSpeed);
    }

    public BedHeatupFast CreateHeatupBedFast(int temperature)
    {
        return new BedHeatupFast(temperature);
    }

    /// <summary>
    /// Chamber heat-up takes the temperature before the chamber index, the reverse of the extruder
    /// methods, which put the slot index first.
    /// </summary>
    public ChamberHeatupSlow CreateHeatupChamberSlow(int temperature, int index, int previousTemperature,
        double heatupSpeed)
    {
        return new ChamberHeatupSlow(temperature, index, previousTemperature, heatupSpeed);
    }

    public ChamberHeatupFast CreateHeatupChamberFast(int temperature, int index)
    {
        return new ChamberHeatupFast(temperature, index);
    }

    public SetUnitsToMM CreateSetUnitsToMM()
    {
        return new SetUnitsToMM();
    }

    public SetAbsolutePositioning CreateSetAbsolutePositioning()
    {
        return new SetAbsolutePositioning();
    }

    /// <summary>
    /// Returns the aliased SetExtruderMode block set to the given coordinate mode.
    /// </summary>
    public SetExtruderCoordinateMode CreateExtruderCoordinateMode(CoordinateMode coordinateMode)
    {
        return new SetExtruderCoordinateMode(coordinateMode);
    }

    public CustomText CreateCustomTextBlock(string text)
    {
        return new CustomText(text);
    }

    public FanOn CreateFanOn(int fanIndex, int percent)
    {
        return new FanOn(fanIndex, percent);
    }

    /// <summary>
    /// Comment blocks hold a list of lines, so the single string is wrapped in a one-element list.
    /// </summary>
    public Comment CreateComment(string comment)
    {
        return new Comment(new List<string> { comment });
    }

    public CurrentEntityType CreateCurrentEntityType(EntityType entityType)
    {
        return new CurrentEntityType(entityType);
    }

    /// <summary>
    /// The fully qualified names pick the PostProcessors.Blocks Acceleration and Jerk types.
    /// </summary>
    public Aura2.PostProcessors.Blocks.Acceleration CreateAcceleration(int value)
    {
        return new Aura2.PostProcessors.Blocks.Acceleration(value);
    }

    public Aura2.PostProcessors.Blocks.Jerk CreateJerk(int value)
    {
        return new Aura2.PostProcessors.Blocks.Jerk(value);
    }

    public LayersCount CreateLayersCount(int layersCount)
    {
        return new LayersCount(layersCount);
    }

    /// <summary>
    /// The layer index and its Z height in millimetres travel together in one block; the
    /// macro-layer method below has the same shape.
    /// </summary>
    public CurrentLayer CreateCurrentLayer(int currentLayer, float zMM)
    {
        return new CurrentLayer(currentLayer, zMM);
    }

    public CurrentMacroLayer CreateCurrentMacroLayer(int currentMacroLayer, float zMM)
    {
        return new CurrentMacroLayer(currentMacroLayer, zMM);
    }

    /// <summary>
    /// The start block carries the polygon length, while the matching end block below takes no
    /// arguments.
    /// </summary>
    public StartReinforcedPolygon CreateStartPolygon(double length)
    {
        return new StartReinforcedPolygon(length);
    }

    public EndReinforcedPolygon CreateEndPolygon()
    {
        return new EndReinforcedPolygon();
    }

    public SynchronizeMotions CreateSynchronizeMotion()
    {
        return new SynchronizeMotions();
    }

    public PausePrint CreatePausePrint(string gCode)
    {
        return new PausePrint(gCode);
    }

    public Parking CreateParking()
    {
        return new Parking();
    }

    public Unparking CreateUnparking()
    {
        return new Unparking();
    }

    public RawCommand CreateRawCommand(string command)
    {
        return new RawCommand(command);
    }
}
