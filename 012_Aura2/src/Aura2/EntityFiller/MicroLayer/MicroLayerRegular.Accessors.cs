using System.Collections.Generic;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer
{
    // The skin areas MicroLayerRegular assigns and subtracts from its solid area are the base
    // layer's skin infill areas (the same seven, in the same order, as the base properties), its
    // rebuilt total is the layer's TotalSolidArea that every RebuildTotalSolidArea produces, and the
    // source macro layer indices are the base's; MicroLayerRegular.cs reads and writes them under
    // these names.
    public partial class MicroLayerRegular
    {
        private List<List<List<ScaledPoint>>> _topMostSkin { get => TopMostSkinInfillArea; set => TopMostSkinInfillArea = value; }
        private List<List<List<ScaledPoint>>> _topIntermediateSkin { get => TopIntermediateSkinInfillArea; set => TopIntermediateSkinInfillArea = value; }
        private List<List<List<ScaledPoint>>> _bridgeUnderTopIntermediateSkin { get => BridgeUnderTopIntermediateSkinInfillArea; set => BridgeUnderTopIntermediateSkinInfillArea = value; }
        private List<List<List<ScaledPoint>>> _bottomMostSkin { get => BottomMostSkinInfillArea; set => BottomMostSkinInfillArea = value; }
        private List<List<List<ScaledPoint>>> _bottomIntermediateSkin { get => BottomIntermediateSkinInfillArea; set => BottomIntermediateSkinInfillArea = value; }
        private List<List<List<ScaledPoint>>> _overhang { get => OverhangInfillArea; set => OverhangInfillArea = value; }
        private List<List<List<ScaledPoint>>> _solidAboveOverhang { get => SolidAboveOverhangInfillArea; set => SolidAboveOverhangInfillArea = value; }
        private List<List<List<ScaledPoint>>> _totalCalculatedSolidArea { get => TotalSolidArea; set => TotalSolidArea = value; }
        private int _topIntermediateSourceMacroLayerIndex { get => TopIntermediateSkinSourceMacroLayerIndex; set => TopIntermediateSkinSourceMacroLayerIndex = value; }
        private int _bottomIntermediateSourceMacroLayerIndex { get => BottomIntermediateSkinSourceMacroLayerIndex; set => BottomIntermediateSkinSourceMacroLayerIndex = value; }

        // The layer's own entity, session set and internal masks.
        private LayerEntity _layerEntity => LayerEntity;
        private SessionSet _sessionSet => SessionSet;
        private List<InternalMask> _internalMasks => InternalMasks;

        // The area booleans MicroLayerBase calls through Holder1952/Holder1972, called here without
        // the holder: what is left of the subject outside the clip, and the overlap of two areas.
        private static List<List<List<ScaledPoint>>> ApplyBooleanArea(List<List<List<ScaledPoint>>> subject, List<List<List<ScaledPoint>>> clip, int distance, bool first, bool second) =>
            Holder1952.ApplyBooleanArea(subject, clip, distance, first, second);

        private static List<List<List<ScaledPoint>>> IntersectArea(List<List<List<ScaledPoint>>> subject, List<List<List<ScaledPoint>>> clip) =>
            Holder1972.IntersectArea(subject, clip);
    }
}
