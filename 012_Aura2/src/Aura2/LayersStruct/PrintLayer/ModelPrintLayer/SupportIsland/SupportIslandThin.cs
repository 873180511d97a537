/*
 * Builds a thin support island for one layer with the same selection as the thick kind, except
 * that layers above zero start from MachineFilamentSSMode. For layers above zero with a positive
 * layer height, that value is then recomputed with GetFilamentPerMM. ConfigureSupportTransition
 * turns an already built island on layer 1 or higher into a transition. It recomputes _ewum,
 * filament-per-mm and speed, and it reads SupportTransitionType at call time to pick the speed.
 */
using System;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;

public class SupportIslandThin : SupportIsland
{
    public SupportIslandThin(
        SessionSet sessionSet,
        Aura2.Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer polygonOptimizerWrapper,
        long absoluteZUM,
        int layerIndex,
        int layerHeightUM = 0)
        : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM)
    {
        IsIPDP3 = SessionSet.IsIPDP3;
        _entityType = EntityType.SupportIslandThin;
        _ewum = SessionSet.MachineSettings.MachinePhysicalSettings.MachineEwumSupport;

        if (!IsPlastic)
        {
            if (layerIndex == 0)
            {
                _filamentPerMM = SessionSet.MachineSettings.MachinePhysicalSettings.MachineFilamentFModeZero;
                _speed = SessionSet.MachineSettings.MachineFeedingSettings.ExtruderSpeedMMS;
            }
            else
            {
                _filamentPerMM = SessionSet.MachineSettings.MachinePhysicalSettings.MachineFilamentSSMode;
                _speed = SessionSet.MachineSettings.MachineFeedingSettings.ExtruderFeedRateMMS;
            }
        }
        else if (layerIndex == 0)
        {
            _filamentPerMM = SessionSet.PrintProfile.Supports.SupportFlowZero.GetExtruderFilamentPerMM(SessionSet.MachineSettings.MachinePhysicalSettings.MachineEwumSupport);
            _speed = SessionSet.MachineSettings.MachineFeedingSettings.ExtruderSpeedMMS;
        }
        else
        {
            _filamentPerMM = SessionSet.MachineSettings.MachinePhysicalSettings.MachineFilamentSSMode;
            _speed = SessionSet.MachineSettings.MachineFeedingSettings.ExtruderFeedRateMMS;
        }

        if (layerIndex > 0 && layerHeightUM > 0)
        {
            // PrintProfile must be a PlasticSettings here, or the cast throws
            // InvalidCastException.
            var plasticSettings = (PlasticSettings)PrintProfile;

            _filamentPerMM = GetFilamentPerMM(
                layerHeightUM,
                (int)Math.Round(plasticSettings.Nozzle.Size * 1000, MidpointRounding.ToEven),
                plasticSettings.Extrusion.ExtrusionWidth.Total *
                SessionSet.MachineSettings.MachinePlasticSettings.MachineExtrusionMultiplier,
                _ewum);
        }
    }

    public override void ConfigureSupportTransition(bool useInterfaceFlow)
    {
        // Layer 0 and negative indexes are rejected before any field changes.
        if (LayerIndex <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(LayerIndex), LayerIndex, "Supports transition can only be delivered to layer 1+");
        }

        _entityType = EntityType.SupportTransitionThin;
        // The same flag picks both _ewum and the extrusion multiplier, so interface flow changes
        // both inputs to GetFilamentPerMM together.
        _ewum = useInterfaceFlow
            ? SessionSet.MachineSettings.MachinePhysicalSettings.MachineEwumInterface
            : SessionSet.MachineSettings.MachinePhysicalSettings.MachineEwumSupport;

        var extrusionMultiplier = useInterfaceFlow
            ? SessionSet.MachineSettings.MachinePlasticSettings.MachineMaterialInterfaceFlow
            : SessionSet.MachineSettings.MachinePlasticSettings.MachineExtrusionMultiplier;

        var plasticSettings = (PlasticSettings)PrintProfile;

        // Unlike the constructor, this recalculation has no LayerHeightUM > 0 check, so a zero
        // height is passed on as is.
        _filamentPerMM = GetFilamentPerMM(
            LayerHeightUM,
            (int)Math.Round(plasticSettings.Nozzle.Size * 1000, MidpointRounding.ToEven),
            plasticSettings.Extrusion.ExtrusionWidth.Total * extrusionMultiplier,
            _ewum);

        // A SupportTransitionType of 0 keeps ExtruderSpeedMMS; any other value uses
        // ClearCircleExtruderSpeedMMS.
        _speed = SupportTransitionType == 0
            ? SessionSet.MachineSettings.MachineFeedingSettings.ExtruderSpeedMMS
            : SessionSet.MachineSettings.MachineFeedingSettings.ClearCircleExtruderSpeedMMS;
    }
}
