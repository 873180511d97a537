/*
 * Declares the contract for the object that collects post-processor blocks, with one call per
 * emitted action: extruding moves and polygons, travels, retracts, cuts, heat-ups, fan and
 * extruder changes, comments and layer markers. Most additions take a slot. An ISEMPPPlastic
 * carries plastic-only output, and an ISEMPPComposite also carries fiber amounts. Callers set
 * layer context through CurrentLayer, CurrentMacroLayerIndex and CurrentZUM. They read back
 * LastPoint, PrinterState, acceleration and jerk, and take the accumulated result from GetBlocks.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Threading;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PPBlocksCollection{
    /// <summary>
    /// IPrintLayer.Prepare and GenerateBlocksToCollection receive an instance of this builder, and
    /// so do the helper wrapper's extruder-change, fan-change and island-preparation methods.
    /// </summary>
    public interface IPPBlocksCollectionBuilder
    {

        /// <summary>
        /// Takes the model layers for travel planning as a read-only view.
        /// </summary>
        void SetTravelLayerModels(IReadOnlyList<IModelPrintLayer> models);

        /// <summary>
        /// Set entity for travel to
        /// </summary>
        /// <param name="entity"><see cref="IGenerateBlocks"/></param>
        void SetTravelTargetEntity(IGenerateBlocks entity);
        /// <summary>
        /// The same list type is settable on IPrintLayer and IModelPrintLayer and read-only on
        /// IModelPathPolygonEmitterD.
        /// </summary>
        List<MarkerPartData> MarkerPartDatas { get; set; }
        int CurrentMacroLayerIndex { get; set; }
        int CurrentLayer { get; set; }
        void PrecomputeCurledPerimeters(
            IReadOnlyList<IPrintLayer> layers,
            CancellationToken cancellationToken = default,
            Action onLayerCompleted = null);
        void SetCurrentCurlObject(int objectId);
        /// <summary>
        /// A long, like IPrintLayer.AbsoluteZUM, whereas IModelPrintLayer exposes its AbsoluteZUM
        /// as an int.
        /// </summary>
        long CurrentZUM { get; set; }
        bool HasReinforcedInfills { get; }
        bool HasReinforcedInsets { get; }
        /// <summary>
        /// Returns the List&lt;PPBlock&gt; that the helper wrapper's index and buffer-splitting
        /// methods work on.
        /// </summary>
        List<PPBlock> GetBlocks();
        void CommitBlockPrefix(int count);
        /// <summary>
        /// Takes the index in the GetBlocks list where the current layer's blocks begin, an enable
        /// switch, a target layer time in seconds and a minimum print speed.
        /// </summary>
        void ApplyLayerCoolingSlowdown(
            int layerStartBlockIndex,
            bool enabled,
            double targetLayerTimeSeconds,
            double minimumPrintSpeed);
        PrinterState PrinterState { get; set; }
        PolygonOptimizer PolygonOptimizer { get; }

        /// <summary>
        /// Unlike AddComment, this takes a position in the block list instead of only appending.
        /// </summary>
        void InsertComment(string text, int index);
        /// <summary>
        /// Here speed comes before the plastic delta, while AddExtrusionPF puts both deltas first
        /// and speed last, so positional calls are not interchangeable.
        /// </summary>
        void AddExtrusionP(
            ISEMPPPlastic slotP,
            int speed,
            double extrusionDeltaPlastic);
        void AddExtrusionPF(
            ISEMPPComposite slotC,
            double extrusionDeltaPlastic,
            double extrusionDeltaFiber,
            int speed);
        /// <summary>
        /// The plastic overload takes speed as a double, whereas the composite overload takes an
        /// int. Omitted corrections default to 0 for time and 1 for extrusion width.
        /// </summary>
        void AddMove(
            ISEMPPPlastic slotP,
            ScaledPoint endPoint,
            double extrusionDeltaPlastic,
            double speed,
            double timeCorrection = 0,
            double extrusionWidthCorrection = 1,
            double nominalLineWidthMM = 0,
            double nominalLineHeightMM = 0,
            double? physicalLineWidthCorrection = null);
        void AddMove(
            ISEMPPComposite slotC,
            ScaledPoint endPoint,
            double extrusionDeltaPlastic,
            double extrusionDeltaFiber,
            int speed,
            double timeCorrection = 0);
        /// <summary>
        /// Takes the base ISEMPP, so either slot kind works, but it has only one plastic delta and
        /// no fiber amount.
        /// </summary>
        void AddRetract(ISEMPP slot, double retractDeltaPlastic, int speed);
        void AddExtruderHeatupSlow(ISEMPPPlastic slotP, int temperature);
        void AddExtruderHeatupSlow(ISEMPPComposite slotC, int temperature);
        void AddCut(ISEMPPComposite slotC);
        /// <summary>
        /// When travelSpeedXY is left null, no XY speed is passed.
        /// </summary>
        void AddTravel(
            ISEMPP slot,
            ScaledPoint endPoint,
            bool doZHop,
            int? travelSpeedXY = null);
        /// <summary>
        /// The helper wrapper's GetAvoidTravelSegments returns a List&lt;Segment&gt; of the same
        /// type as the path taken here.
        /// </summary>
        void AddTravelAvoidCrossing(
            ISEMPPPlastic slotP,
            List<Segment> path,
            bool doZHop,
            long destinationZ);
        void SetExtrusionPathProvider(IExtrusionPathProvider provider);
        /// <summary>
        /// Here nominalLineWidthMM comes before extrusionPath, but AddMovePolygonForPerimeter has
        /// no width parameter, so its later positional arguments shift by one.
        /// </summary>
        void AddMovePolygon(
            ISEMPPPlastic slotP,
            List<Segment> polygon,
             double filamentPerMM,
            int moveSpeed,
            double nominalLineWidthMM = 0,
            ExtrusionPath extrusionPath = null,
            PolygonRoleType? polygonRole = null,
            double nominalLineHeightMM = 0);
        void AddMovePolygonForPerimeter(
            ISEMPPPlastic slotP,
            List<Segment> polygon,
            double filamentPerMM,
            int moveSpeed,
            ExtrusionPath extrusionPath = null,
            PolygonRoleType? polygonRole = null,
            double nominalLineHeightMM = 0);
        /// <summary>
        /// The composite overloads add a tail segment list and replace the integer move speed with
        /// a double speed coefficient.
        /// </summary>
        void AddMovePolygon(
            ISEMPPComposite slotC,
            List<Segment> polygon,
            List<Segment> tail,
             double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);
        void AddMovePolygonForPerimeter(
            ISEMPPComposite slotC,
            List<Segment> polygon,
            List<Segment> tail,
            double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);
        void AddMovePolygons(
            ISEMPPPlastic slotP,
            List<List<Segment>> polygons,
            double filamentPerMM,
            int moveSpeed,
            double nominalLineWidthMM = 0,
            double nominalLineHeightMM = 0);
        /// <summary>
        /// Both inset variants take a role list alongside the polygons, as do the emitter's
        /// model-path inset methods.
        /// </summary>
        void AddMovePolygonsForInset0Plastic(
            ISEMPPPlastic slotP,
            List<List<Segment>> polygons,
            List<PolygonRoleType> polygonRoles,
            double filamentPerMM,
            int moveSpeed,
            double nominalLineHeightMM = 0);
        void AddMovePolygonsForInsetXPlastic(
            ISEMPPPlastic slotP,
            List<List<Segment>> polygons,
            List<PolygonRoleType> polygonRoles,
            double filamentPerMM,
            int moveSpeed,
            double nominalLineHeightMM = 0);
        
        /// <summary>
        /// Takes List&lt;List&lt;Segment&gt;&gt;, the type of IWipeTower.PrintPolygons.
        /// </summary>
        void AddMovePolygonsForWipeTower(
            ISEMPPPlastic slotP,
            List<List<Segment>> polygons,
            double filamentPerMM,
            int moveSpeed);
        void AddMovePolygons(
            ISEMPPComposite slotC,
            List<PolygonFiber> polygons,
            double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);
        void AddMovePolygonsForPerimeter(
            ISEMPPComposite slotC,
            List<PolygonFiber> polygons,
            double filamentPerMM,
            double fiberPerMM,
            double speedCoeff);
        void AddStartPreparation();
        void AddEndPreparation();
        void AddHome();
        /// <summary>
        /// The wipe tower argument is optional and defaults to null.
        /// </summary>
        void AddChangeExtruder(ISEMPP newSlot, IWipeTower wt = null);
 
        void ExtruderUp(ISEMPP slot);
        /// <summary>
        /// Only the inactive-extruder variant names a slot; AddFanOnActive takes just a percentage.
        /// </summary>
        void AddFanOnInactive(int percent, ISEMPP slot);
        void AddFanOnActive(int percent);
        void SetFanBasedOnIndex(int fanIndex, int powerPercentage);
        void AddResetExtrusionP(ISEMPPPlastic data);
        void AddResetExtrusionP(ISEMPPComposite data);
        void AddResetExtrusionF(ISEMPPComposite data);
        void AddComment(string comment);
        void AddCurrentEntityType(EntityType entityType);
        ISEMPP GetLastSlot();
        ScaledPoint LastPoint { get; }
        int CurrentAcceleration { get; }
        int CurrentJerk { get; }

        /// <summary>
        /// Сalculates print time for polygons
        /// </summary>
        /// <param name="polygon">List of segments</param>
        /// <param name="moveSpeed">Print speed</param>
        /// <returns>Time in s</returns>
        double GetTimeForSegments(List<Segment> polygon, int moveSpeed);
        
        /// <summary>
        /// Сalculates print time for polygons
        /// </summary>
        /// <param name="polygons">List of list of segments</param>
        /// <param name="moveSpeed">Print speed</param>
        /// <returns>Time in s</returns>
        double GetTimeForSegments(List<List<Segment>> polygons, int moveSpeed);
        void AddActiveExtruderHeatupFast();
        void AddBedHeatupFast();
        void AddChamberHeatupFast();
        /// <summary>
        /// These setters pair with the CurrentAcceleration and CurrentJerk getters.
        /// </summary>
        void AddSetAcceleration(int value);
        void AddSetJerk(int value);
        void AddLayerCount(int layerCounts);
        /// <summary>
        /// The optional pauseGCode matches the parameter of the same name that
        /// IPrintLayer.GenerateBlocksToCollection takes.
        /// </summary>
        void AddCurrentLayer(int layerNumber, float zMM, string pauseGCode = null);
        void AddCurrentMacroLayer(int layerNumber, float zMM);
        void AddSyncMotion();
        void AddPausePrint(string gCode);
        void SetLastFanSpeed(Dictionary<int, int> lastFanSpeed);
        void SetAllSlotsC(List<ISEMPPComposite> allSlotsC);
        void SetAllSlotsP(List<ISEMPPPlastic> allSlotsP);
        void AddParking();
        void AddUnparking();
        /// <summary>
        /// Moving to the brush station, cleaning and moving out are three separate calls, and the
        /// interface does not enforce their order.
        /// </summary>
        void MoveToBrushStation();
        void CleanNozzle();
        void MoveOutBrushStation();
    }
}
