/*
 * A support interface island. It takes its slot, extrusion width, speed and filament rate from the
 * session's current printing interface and marks itself as an interface entity. Above the first
 * layer, if a height is given, it recomputes the filament rate for that height.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
    public class SupportIslandInterface : SupportIsland
    {
        public SupportIslandInterface(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int layerHeightUM = 0)
            : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM)
        {
            SlotP = (ISEMPPPlastic)sessionSet.GetCurrentPrintingInterface();
            _ewum = SlotP.EWUM.Value;
            _speed = SlotP.Speed;
            _filamentPerMM = SlotP.FilamentFlow;
            _entityType = EntityTypeDictionary.INTERFACE;
            
            // Past layer 0 and with a positive height, the slot's FilamentFlow is replaced by a
            // rate computed for this layer's height.
            if (layerIndex > 0 && layerHeightUM > 0)
            {
                 var slotPlastic = (ISEMPPlastic)SlotP;
                 // The flow total is scaled by 256 and rounded, so 0.95 gives 243.2, which is
                 // passed as 243.
                 _filamentPerMM = Calculates.CalcFilamentPerMM(
                    layerHeightUM,
                    (int)Math.Round(slotPlastic.Flow.Value.Total * 256.0),
                    slotPlastic.FilamentCorrection.Value.Total * sessionSet.PrintingInterface.Plastiс.FilamentCorrection.Value.SafeDivisor(),
                    _ewum);
            }
        }
    }
}
