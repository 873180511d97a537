/*
 * Builds a thick support island for one layer: the constructor picks a filament-per-mm value and a
 * speed from machine settings by IsPlastic and by whether the layer index is zero. For layers
 * above zero with a positive layer height, it then replaces filament-per-mm with a value from
 * GetFilamentPerMM. CloneWithAbsoluteZUM goes through a private constructor that reruns that setup
 * for the new Z and layer index, then carries over the transition type and the geometry lists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;

public class SupportIslandThick : SupportIsland
{
    public SupportIslandThick(
        SessionSet sessionSet,
        PolygonOptimizer polygonOptimizerWrapper,
        long absoluteZUM,
        int layerIndex,
        int layerHeightUM = 0)
        : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM)
    {
        IsIPDP3 = SessionSet.IsIPDP3;
        _entityType = EntityType.SupportIslandThick;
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
                _filamentPerMM = SessionSet.MachineSettings.MachinePhysicalSettings.MachineFilamentFMode;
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
            _filamentPerMM = SessionSet.MachineSettings.MachinePhysicalSettings.MachineFilamentFMode;
            _speed = SessionSet.MachineSettings.MachineFeedingSettings.ExtruderFeedRateMMS;
        }

        // With the default layerHeightUM of 0, the value chosen above stands; otherwise it is
        // overwritten for every layer above zero.
        if (layerIndex > 0 && layerHeightUM > 0)
        {
            // PrintProfile must be a PlasticSettings here even when IsPlastic is false, or the
            // cast throws InvalidCastException.
            var plasticSettings = (PlasticSettings)PrintProfile;

            // Nozzle size is turned into micrometres with banker's rounding, e.g. 0.4 becomes 400.
            _filamentPerMM = GetFilamentPerMM(
                layerHeightUM,
                (int)Math.Round(plasticSettings.Nozzle.Size * 1000, MidpointRounding.ToEven),
                plasticSettings.Extrusion.ExtrusionWidth.Total *
                SessionSet.MachineSettings.MachinePlasticSettings.MachineExtrusionMultiplier,
                _ewum);
        }
    }

    [ExcludeFromCodeCoverage]
    public override ISupportIsland CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        // The clone gets settings for its own layer index, so cloning a layer-0 island to layer 3
        // switches from ExtruderSpeedMMS to ExtruderFeedRateMMS.
        return new SupportIslandThick(this, absoluteZUM, layerIndex);
    }

    /// <summary>
    /// Chaining to the public constructor reuses the source's SessionSet, optimizer and
    /// LayerHeightUM.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private SupportIslandThick(
        SupportIslandThick islandSrc,
        long absoluteZUM,
        int layerIndex)
        : this(
            islandSrc.SessionSet,
            islandSrc._polygonOptimizerWrapper,
            absoluteZUM,
            layerIndex,
            islandSrc.LayerHeightUM)
    {
        SupportTransitionType = islandSrc.SupportTransitionType;

        // Each list is copied only when TrueAny reports content; otherwise the clone keeps what
        // the constructor chain left.
        if (islandSrc.Borders.TrueAny())
        {
            // New outer and inner lists are built, so adding or removing points in the clone
            // leaves the source's lists unchanged.
            Borders = islandSrc.Borders.Select(points => points.ToList()).ToList();
        }

        if (islandSrc.Fillings.TrueAny())
        {
            Fillings = islandSrc.Fillings.Select(points => points.ToList()).ToList();
        }

        if (islandSrc.CleaningFillings.TrueAny())
        {
            CleaningFillings = islandSrc.CleaningFillings.Select(points => points.ToList()).ToList();
        }
    }
}
