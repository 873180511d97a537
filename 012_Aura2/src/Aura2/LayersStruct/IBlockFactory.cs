/*
 * Declares how the print program's blocks are created: movement blocks such as travel, extrusion,
 * straight and arc moves and retracts, and machine-state blocks such as heat-ups, units,
 * positioning, fan, comments, layer markers and pauses. Each method returns one block of its named
 * type and adds it nowhere, so the caller decides where it goes. Positions are ScaledPoint, while
 * amounts, speeds and sizes are ints or doubles.
 */
using Aura2.Geometry;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors.Blocks;

namespace Aura2.LayersStruct
{
    namespace BlockFactory
    {
        public interface IBlockFactory
        {
            #region Movement Blocks

            /// <summary>
            /// Takes both endpoints and a speed but no slot or extrusion amount, unlike CreateMove.
            /// </summary>
            Travel CreateTravel(ScaledPoint startPoint, ScaledPoint endPoint, double requiredSpeed);

            /// <summary>
            /// Has no XY points: the plastic and fiber deltas are separate doubles and the speed is
            /// an int.
            /// </summary>
            Extrude CreateExtrusion(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber);

            /// <summary>
            /// Plastic and fiber deltas each get their own compensation value; line width and
            /// height default to 0.0 when a caller omits them.
            /// </summary>
            Move CreateMove(ScaledPoint startPoint, ScaledPoint endPoint, double extrusionDeltaPlastic,
                double extrusionDeltaFiber, double speed, double extrusionPCompensation, double extrusionFCompensation,
                double lineWidthMM = 0.0, double entityLineHeightMM = 0.0);

            /// <summary>
            /// Arc form of CreateMove: adds a centre point and an ArcMoveType but takes no
            /// compensation values.
            /// </summary>
            ArcMove CreateArcMove(ScaledPoint startPoint, ScaledPoint endPoint, ScaledPoint centerPoint,
                ArcMoveType moveType, double extrusionDeltaPlastic, double extrusionDeltaFiber, double speed,
                double lineWidthMM = 0.0, double entityLineHeightMM = 0.0);

            /// <summary>
            /// Carries a plastic retract amount only, with no fiber counterpart.
            /// </summary>
            Retract CreateRetract(int slotIndex, double retractDeltaPlastic, int speed);

            #endregion

            #region Post-Processors Blocks

            Cut CreateCut(string code);

            Home CreateHome(ScaledPoint pStart, double homePositionX, double homePositionY, double homePositionZ);

            Delay CreateDelay(double timeAmountMSec);

            /// <summary>
            /// Passes both the new and the old slot index; forceSwitch defaults to false.
            /// </summary>
            ChangeExtruder CreateChangeExtruder(int newSlotIndex, FeederType feederType, int oldSlotIndex,
                bool forceSwitch = false);

            ResetExtrusion CreateResetExtrusion(int slotIndex, FeederType feederType);

            /// <summary>
            /// The slow heat-ups for extruder, bed and chamber take the previous temperature and a
            /// heat-up speed; the fast forms take only the target temperature.
            /// </summary>
            ExtruderHeatupSlow CreateHeatupSlow(int slotIndex, int temperature, int previousTemperature, double heatupSpeed);

            ExtruderHeatupFast CreateHeatupFast(int slotIndex, int temperature);

            BedHeatupSlow CreateHeatupBedSlow(int temperature, int previousTemperature, double heatupSpeed);

            BedHeatupFast CreateHeatupBedFast(int temperature);

            /// <summary>
            /// Chamber variants also take an index, placed after the temperature.
            /// </summary>
            ChamberHeatupSlow CreateHeatupChamberSlow(int temperature, int index, int previousTemperature,
                double heatupSpeed);

            ChamberHeatupFast CreateHeatupChamberFast(int temperature, int index);

            SetUnitsToMM CreateSetUnitsToMM();

            SetAbsolutePositioning CreateSetAbsolutePositioning();

            SetExtruderMode CreateExtruderCoordinateMode(CoordinateMode coordinateMode);

            CustomText CreateCustomTextBlock(string text);

            FanOn CreateFanOn(int fanIndex, int percent);

            Comment CreateComment(string comment);

            /// <summary>
            /// Block notification of the beginning of an entity
            /// </summary>
            /// <param name="entityType">entity type</param>
            CurrentEntityType CreateCurrentEntityType(EntityType entityType);

            Acceleration CreateAcceleration(int value);

            Jerk CreateJerk(int value);

            LayersCount CreateLayersCount(int layersCount);
            
            /// <summary>
            /// Both layer markers take an index and a Z height as float.
            /// </summary>
            CurrentLayer CreateCurrentLayer(int currentLayer, float zMM);
            
            CurrentMacroLayer CreateCurrentMacroLayer(int currentMacroLayer, float zMM);

            /// <summary>
            /// Starts a reinforced polygon (slot grid structure).
            /// </summary>
            /// <param name="length">Length of the reinforced polygon.</param>
            /// <returns>An instance of the StartReinforcedPolygon block representing the reinforced polygon.</returns>
            StartReinforcedPolygon CreateStartPolygon(double length);
            
            /// <summary>
            /// Ends a reinforced polygon (slot grid structure).
            /// </summary>
            /// <returns>An instance of the EndReinforcedPolygon block representing the end of a reinforced polygon.</returns>
            EndReinforcedPolygon CreateEndPolygon();

            SynchronizeMotions CreateSynchronizeMotion();

            /// <summary>
            /// Takes G-code text for the pause, unlike Parking and Unparking, which take no
            /// arguments.
            /// </summary>
            PausePrint CreatePausePrint(string gCode);
            
            Parking CreateParking();
            
            Unparking CreateUnparking();
            
            /// <summary>
            /// Adds a command to be directly executed on the printer (a direct command passthrough system).
            /// </summary>
            RawCommand CreateRawCommand(string command);

            #endregion
        }
    }
}
