/*
 * Describes one model's slice within a layer: its print islands, height, object id and marker
 * data, along with emptiness and reinforcement checks.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer
{
    public interface IModelPrintLayer
    {
        public List<IPrintIsland> Islands { get; set; }
        public int AbsoluteZUM { get; }
        public int ObjectId { set; get; }
        public bool IsEmpty();
        public bool HasReinforcedInsets();
        public bool HasReinforcedInfills();
        List<MarkerPartData> MarkerPartDatas { get; set; }
    }
}
