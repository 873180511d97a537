/*
 * Turns toolpath data into print blocks for the builder and keeps the builder's machine state in
 * step with them. Temperature, acceleration and jerk blocks are added only when the requested
 * value differs from what State already holds. Extruding moves record the current position, the
 * last extrusion per material and lastSlot. The travel-planning and heat-up methods read these
 * values back later. Travels are emitted either as a Z-hop path or as a lift, then an XY move,
 * then a drop, and each step updates the current position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PrintLayer;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection;

public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
{
    /// <summary>
    /// Sums two parts: the rapid-move time across each gap between consecutive polygons (from the
    /// last segment's end to the next polygon's first start), and each polygon's own time from the
    /// estimator. Each gap time is rounded to 2 decimals. For example, a 30 mm gap at a rapid speed
    /// of 120 adds 0.25. With zero or one polygon the gap loop does not run. Each inner list needs
    /// at least one segment because Last and First are called on it.
    /// </summary>
    public double GetTimeForSegments(List<List<Segment>> polygons, int moveSpeed)
    {
        var time = 0d;
        for (var i = 0; i < polygons.Count - 1; i += 1)
        {
            var polygon = polygons[i];
            var poly = polygons[i + 1];
            var segment = new Segment(polygon.Last().End, poly.First().Start);
            time += Math.Round(SegmentExtensions.Length(segment) / sessionSet.GetMachineSettings().RapidMoveSpeed.Total, 2);
        }
        time += polygons.Sum(polygon => PathsTimeEstimatorService.GetPolygonTime(polygon,moveSpeed));
        return time;
    }
    
    [ExcludeFromCodeCoverage]
    public void AddActiveExtruderHeatupFast()
    {
        // lastSlot is the slot of the most recent extruding move, set by AddModelMove and
        // AddArcMove2. Slots that are neither plastic nor composite add nothing.
        var settings = lastSlot;
        switch (settings)
        {
            case ISEMPPPlastic plasticSlot:
                PlasticSettings material = plasticSlot.PlasticValues;
                int headTemperature = helperWrapper.GetNozzleTemp(material, CurrentLayer, bixx);
                // A heat-up block is added only when the nozzle temperature for this layer differs
                // from the material's stored head temperature.
                if (plasticSlot.GetMaterialHeadTemperatureInt() != headTemperature)
                    this.AddActiveExtruderHeatup(plasticSlot, headTemperature);
                break;
            case ISEMPPComposite compositeSlot:
                var composite = compositeSlot.CompositeValues;
                var nozzleTemperature = helperWrapper.GetNozzleTemp(composite, CurrentLayer, bixx);
                if (compositeSlot.GetMaterialHeadTemperatureInt() != nozzleTemperature)
                    this.AddActiveExtruderHeatup(compositeSlot, nozzleTemperature);
                break;
        }
    }

    [ExcludeFromCodeCoverage]
    private int SelectMaterialTotal(IMaterial settings)
    {
        // Layers up to and including InitialLayersCount use the initial-layer bed temperature. For
        // example, with a count of 2, layer 2 uses the initial value and layer 3 uses
        // BedTemperature.
        if (CurrentLayer > settings.InitialLayersCount)
            return settings.BedTemperature.Total;
        return settings.InitialLayerBedTemperature.Total;
    }

    [ExcludeFromCodeCoverage]
    public void AddBedHeatupFast()
    {
        switch (lastSlot)
        {
            case ISEMPPPlastic plasticSlot:
                var material = plasticSlot.PlasticValues;
                var plasticBedTemperature = SelectMaterialTotal(material);
                // Comparing with State's bed temperature avoids emitting a block that would repeat
                // the current setting.
                if (State.GetBedTempInt() != plasticBedTemperature)
                    this.AddBedHeatup(plasticBedTemperature);
                break;
            case ISEMPPComposite compositeSlot:
                var settings = compositeSlot.CompositeValues;
                var compositeBedTemperature = SelectMaterialTotal(settings);
                if (State.GetBedTempInt() != compositeBedTemperature)
                    this.AddBedHeatup(compositeBedTemperature);
                break;
        }
    }

    [ExcludeFromCodeCoverage]
    public void AddChamberHeatupFast()
    {
        // Reads the chamber temperature from the material whatever kind the slot is, so unlike the
        // bed and nozzle methods this does not branch on slot type.
        int chamberTemp = lastSlot.GetMaterial().ChamberTemperature.Total;
        if (State.GetChamberTempInt() != chamberTemp)
            this.AddChamberHeatup(chamberTemp);
    }

    [ExcludeFromCodeCoverage]
    public void AddSetAcceleration(int value)
    {
        // Nothing is added when the machine has acceleration disabled or the value is unchanged.
        // Updating State after the block means a repeated call with the same value emits nothing.
        if (!sessionSet.GetMachineSettings().EnableAcceleration.Total || State.GetAccelerationInt() == value)
            return;
        Acceleration block = blockFactory.CreateAccelerationBlock(value);
        this.AddBlock(block);
        State.SetAcceleration(value);
    }

    [ExcludeFromCodeCoverage]
    public void AddSetJerk(int value)
    {
        // Follows the same pattern as acceleration: gated by the EnableJerk setting and skipped
        // when State already holds the value.
        if (!sessionSet.GetMachineSettings().EnableJerk.Total || State.GetJerkInt() == value)
            return;
        Jerk block = blockFactory.CreateJerkBlock(value);
        this.AddBlock(block);
        State.SetJerk(value);
    }

    public void AddLayerCount(int layerCounts)
    {
        LayersCount block = blockFactory.CreateLayerCount(layerCounts);
        this.AddBlock(block);
    }

    public void AddCurrentLayer(int layerNumber, float zMM, string? pauseGCode = null)
    {
        CurrentLayer block = blockFactory.CreateCurrentLayer(layerNumber, zMM);
        // The pause code is attached after the factory creates the block, and may be null.
        block.PauseGCode = pauseGCode;
        this.AddBlock(block);
    }

    public void AddCurrentMacroLayer(int macroLayerNumber, float zMM)
    {
        CurrentMacroLayer block = blockFactory.CreateCurrentMacroLayer(macroLayerNumber, zMM);
        this.AddBlock(block);
    }

    public void AddParking()
    {
        Parking block = blockFactory.CreateParking();
        this.AddBlock(block);
    }
    
    public void AddUnparking()
    {
        // Unparking is suppressed by the DontUnpark setting, while AddParking always emits its
        // block.
        if (sessionSet.GetMachineSettings().DisableParkNozzle == DisableParkNozzle.DontUnpark)
            return;
        Unparking block = blockFactory.CreateUnparking();
        this.AddBlock(block);
    }

    [ExcludeFromCodeCoverage]
    public void AddCommand(string command)
    {
        RawCommand block = blockFactory.CreateRawCommandBlock(command);
        this.AddBlock(block);
    }

    public ModelPathPointD CurrentPositionMM
    {
        get { return currentPositionMm; }
        private set { currentPositionMm = value; }
    }

    private void AddMicroLayerContours(IReadOnlyList<MicroLayerContours>? contours)
    {
        if (contours == null)
            return;
        // The position of each entry in the list becomes its layer index in layerCaches. A null
        // list leaves the caches untouched.
        for (var index = 0; index < contours.Count; ++index)
        {
            MicroLayerContours microLayerContours = contours[index];
            SetModelTravelContours(index, ToSurfaceGeometryD(microLayerContours.SurfaceContours), ToSurfaceGeometryD(microLayerContours.ContourManufacturingContours), ToSurfaceGeometryD(microLayerContours.ExtraContours));
        }
    }

    public void SetModelTravelContours(int layerIndex, SurfaceGeometryD islands, SurfaceGeometryD shrinked, SurfaceGeometryD expanded)
    {
        // Assigning by index replaces any cached clip inputs already stored for that layer.
        layerCaches[layerIndex] = ClipInputs.Create(ToStructWithIndexedPoints(islands), ToStructWithIndexedPoints(shrinked), ToStructWithIndexedPoints(expanded));
    }

    private void AddArcMove2(
        ISEMPPPlastic slot,
        ModelPathPointD currentPosition,
        ModelPathPointD endPoint,
        ModelPathPointD currentUsedPosition,
        ArcMoveType gCommand,
        double extrusionDelta,
        double modelMoveSpeed,
        ref ModelPathPointD modelCurrentPosition,
        double nominalLineWidthMM,
        double nominalLineHeightMM,
        bool noCommandIncrement = false)
    {
        // When noCommandIncrement is true, no extrusion is counted, no velocities are computed,
        // and extruderValues and lastSlot stay as they were. Only the block and the position
        // change.
        if (!noCommandIncrement)
            State.GetExtruder(slot.MaterialId).Plastic.AddExtrusion(extrusionDelta);

        var modelArcMoveD = ModelArcMoveD.Create(currentPosition, endPoint, currentUsedPosition, gCommand, modelMoveSpeed, extrusionDelta, 0.0, nominalLineWidthMM, nominalLineHeightMM);
        if (!noCommandIncrement)
        {
            // The velocities are first limited by the material's maximum flow for this extrusion
            // and time, and are then smoothed, but only when the arc actually extrudes.
            modelArcMoveD.CalcVelocities(CalcMaxFlowVelocity(modelMoveSpeed, slot.PlasticValues.FilamentDiameter.Total, extrusionDelta, slot.PlasticValues.MaximumFlow.Total, modelArcMoveD.GetTime()));
            if (extrusionDelta > 0.0)
                modelArcMoveD.CalcVelocities(this.CalcModelSmoothedVelocitiesMMPerSecond(modelArcMoveD.Velocities));
        }
        this.AddBlock(modelArcMoveD);

        // Both the caller's ref position and the builder's CurrentPositionMM move to the arc end,
        // so the next move starts from there.
        modelCurrentPosition = endPoint;
        SetPosition(modelCurrentPosition);
        if (!noCommandIncrement)
        {
            extruderValues[slot.MaterialId] = extrusionDelta;
            lastSlot = slot;
        }
    }
    
    private void SetScaledPosition(ScaledPoint position)
    {
        // Scaled coordinates are tenths of a millimetre, so X = 125 becomes 12.5 mm. The
        // isAbsolute flag is cleared here, while SetPosition sets it.
        CurrentPositionMM = new ModelPathPointD((double) position.X / (double) 10, (double) position.Y / (double) 10, (double) position.Z / (double) 10);
        isAbsolute = false;
    }

    private void SetPosition(ModelPathPointD position)
    {
        CurrentPositionMM = position;
        isAbsolute = true;
    }

    /// <summary>
    /// Converts the end point from tenths of a millimetre the same way SetScaledPosition does. It
    /// passes the last extrusion value recorded for the slot's material together with the arc
    /// limits and flow limits.
    /// </summary>
    internal SegmentState CreateTravelPlan(ISEMPPPlastic slot, ScaledPoint endPoint, ClipInputs clipInputs) =>
        RectangleBorderLine.Create(CurrentPositionMM, new ModelPathPointD((double)endPoint.X / (double)10, (double)endPoint.Y / (double)10, (double)endPoint.Z / (double)10), clipInputs, extruderValues[slot.MaterialId],
            sessionSet.GetPrinterParams().ArcMoveEnd_MaxArcLength, sessionSet.GetPrinterParams().ArcMoveEnd_ChordLength,
            sessionSet.GetPrinterParams().ArcMoveEnd_MaxArcSegments, slot.PlasticValues.FilamentDiameter.Total, slot.PlasticValues.MaximumFlow.Total, this.PreviewSpeed);

    /// <summary>
    /// Continues from an earlier SegmentState instead of starting fresh. Unlike CreateTravelPlan,
    /// it takes no maximum arc length.
    /// </summary>
    internal ModelPathInfo CreateTravelRoute(ISEMPPPlastic slot, SegmentState previous, ScaledPoint endPoint, ClipInputs clipInputs) =>
        RectangleBorderLine.CreateFromPrev(previous, CurrentPositionMM, new ModelPathPointD((double) endPoint.X / (double) 10, (double) endPoint.Y / (double) 10, (double) endPoint.Z / (double) 10), clipInputs, extruderValues[slot.MaterialId],
            sessionSet.GetPrinterParams().ArcMoveEnd_ChordLength, sessionSet.GetPrinterParams().ArcMoveEnd_MaxArcSegments,
            slot.PlasticValues.FilamentDiameter.Total, slot.PlasticValues.MaximumFlow.Total, this.PreviewSpeed);

    public void AddModelMove(ISEMPPPlastic slot, ModelPathSegmentD segment, double extrusionDeltaPlastic, double speed, ref ModelPathPointD currentPosition, double nominalLineWidthMM, double nominalLineHeightMM)
    {
        State.GetExtruder(slot.MaterialId).Plastic.AddExtrusion(extrusionDeltaPlastic);

        // The move works on the result of Copy with its Start moved to currentPosition, so the
        // block begins where the head actually is.
        var modelSegment = segment.Copy();
        modelSegment.Start = currentPosition;
        // Extrusion length is computed from the original segment's length, not from the adjusted
        // copy.
        var modelMove = ModelMoveD.Create(modelSegment, speed, extrusionDeltaPlastic, 0.0, CalcExtrusionLength(segment.GetLength(), nominalLineWidthMM), CalcFilamentMass(nominalLineHeightMM));
        modelMove.CalcArcVelocity(CalcMaxFlowVelocity(modelMove.GetArcVelocities(), slot.PlasticValues.FilamentDiameter.Total, modelMove.GetLength(), slot.PlasticValues.MaximumFlow.Total, modelMove.GetTime()));

        // Smoothing applies only to moves of non-zero length.
        if (modelMove.GetLength() > 0.0)
            modelMove.CalcArcVelocity(this.CalcModelSmoothedVelocitiesMMPerSecond(modelMove.GetArcVelocities()));
        this.AddBlock(modelMove);

        currentPosition = modelSegment.End;
        SetPosition(currentPosition);
        // The per-material value stored here is what CreateTravelPlan and CreateTravelRoute read
        // later.
        extruderValues[slot.MaterialId] = extrusionDeltaPlastic;
        lastSlot = slot;
    }

    public void AddModelTravel(ISEMPP slot, ModelPathPointD endPoint, bool doZHop, ref ModelPathPointD currentPosition, int? travelSpeedXY = null)
    {
        // Near-equal points produce no blocks and leave the position unchanged.
        if (ModelPathPointD.NearEquals(currentPosition, endPoint))
            return;
        var endPointA = currentPosition;
        bool movesXY = endPointA.X != endPoint.X || endPointA.Y != endPoint.Y;
        // A Z-hop is used only when requested, when the move changes X or Y, and when the slot is
        // plastic. ZHop is in tenths of a millimetre, so 4 gives 0.4 mm.
        var zHop = doZHop && movesXY && slot is ISEMPPPlastic isemppPlastic ? (double)isemppPlastic.PlasticValues.ZHop.Total / (double)10 : 0.0;
        if (zHop > 0.0)
        {
            AddZHopTravel(new[] { endPoint }, endPoint.Z, zHop, travelSpeedXY ?? sessionSet.GetMachineSettings().RapidMoveSpeed.Total, ref currentPosition);
            return;
        }
        // Rising is done before the XY move and descending after it. For example, going from Z 1.0
        // to 0.6 moves in XY at 1.0 and then drops to 0.6. Going to Z 1.4 lifts first and then
        // moves in XY at 1.4.
        var liftZ = endPoint.Z - endPointA.Z;
        if (liftZ > 0.0)
        {
            var liftedPoint = endPointA;
            liftedPoint.Z = endPointA.Z + liftZ;
            AddLinearMove(liftedPoint, sessionSet.GetMachineSettings().RapidMoveSpeedZ.Total, ref currentPosition);
        }
        if (movesXY)
        {
            var targetModelPoint = endPoint;
            // The XY move keeps the current Z, which already includes any lift done above.
            targetModelPoint.Z = currentPosition.Z;
            AddLinearMove(targetModelPoint, travelSpeedXY ?? sessionSet.GetMachineSettings().RapidMoveSpeed.Total, ref currentPosition);
        }
        if (currentPosition.Z > endPoint.Z)
            AddLinearMove(endPoint, sessionSet.GetMachineSettings().RapidMoveSpeedZ.Total, ref currentPosition);
    }

    /// <summary>
    /// Emits a plain move block with no extrusion and advances both the caller's position and
    /// CurrentPositionMM.
    /// </summary>
    private void AddLinearMove(ModelPathPointD point, double modelMoveSpeed, ref ModelPathPointD currentPosition)
    {
        this.AddBlock(ModelMoveD.Create(currentPosition, point, modelMoveSpeed));
        currentPosition = point;
        SetPosition(currentPosition);
    }

    /// <summary>
    /// Works like GetTimeForSegments, but each segment's time is its length over its own Speed,
    /// falling back to moveSpeed, rounded to 2 decimals. For example, 10 mm at speed 40 gives 0.25.
    /// Gaps between paths use the rapid speed.
    /// </summary>
    public double GetModelTimeForSegments(IReadOnlyList<List<ModelPathSegmentD>> paths, int moveSpeed)
    {
        double segmentsTimeEstimation = 0.0;
        for (int i = 0; i < paths.Count - 1; i += 1)
        {
            segmentsTimeEstimation += Math.Round(paths[i][paths[i].Count - 1].End.Distance(paths[i + 1][0].Start) / sessionSet.GetMachineSettings().RapidMoveSpeed.Total, 2);
        }
        foreach (var polygon in paths)
            segmentsTimeEstimation += polygon.Sum(segment => Math.Round(ModelPathSegmentD.Length(segment) / (segment.Speed ?? moveSpeed), 2));
        return segmentsTimeEstimation;
    }
}
