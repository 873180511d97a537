using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using System.Collections.Generic;
using LayerEntity = Aura2.Slicer.LayerEntity;

namespace Aura2.EntityFiller
{
    #region Data Classes

    /// <summary>
    /// Layer data needed specifically for support generation and diagnostics.
    /// This class provides structured access to layer information including geometry data
    /// and region classification needed for optimal support structure placement.
    /// </summary>
    public partial class SupportLayerData : ILayerEntity
    {
        #region Public Properties

        /// <summary>
        /// Zero-based index of the current layer in the print sequence.
        /// Layer 0 is the first layer printed (bottom of the object).
        /// </summary>
        public int LayerIndex { get; private set; }

        /// <summary>
        /// Absolute Z position of this layer in micrometers (10^-6 meters).
        /// This is the cumulative height from the build plate including all previous layers.
        /// </summary>
        public int AbsoluteZUM { get; private set; }

        /// <summary>
        /// Zero-based index of the object layer this support layer relates to.
        /// May differ from LayerIndex if object layers have different heights than support layers.
        /// </summary>
        public int ObjectLayerIndex { get; private set; }

        /// <summary>
        /// Absolute Z position of the associated object layer in micrometers.
        /// Used for precise vertical alignment between support and object geometry.
        /// </summary>
        public int ObjectLayerAbsoluteZUM { get; private set; }

        /// <summary>
        /// Indicates if this layer contains only support geometry without object above it.
        /// Used for support-only regions that may not have corresponding object layers.
        /// </summary>
        public bool IsSupportOnlyLayer { get; private set; }

        /// <summary>
        /// Layer entity containing node collections and slicing metadata.
        /// </summary>
        public LayerEntity LayerEntity { get; private set; }

        /// <summary>
        /// Layer boundaries with minimal inset for precise line generation.
        /// Preserves thin features and sharp corners for detailed support structures.
        /// </summary>
        public List<List<List<ScaledPoint>>> BorderInset0 { get; private set; }

        /// <summary>
        /// Total horizontal area occupied by the model at this Z level.
        /// Represents the volumetric cross-section rather than just surface boundaries.
        /// </summary>
        public List<List<List<ScaledPoint>>> ModelOccupiedArea { get; private set; }

        /// <summary>
        /// Areas where support generation is explicitly prohibited.
        /// User-defined exclusion zones for protecting sensitive areas or accommodating specific printing requirements.
        /// </summary>
        public List<List<List<ScaledPoint>>> SupportBlocker { get; private set; }

        /// <summary>
        /// Areas where support generation is forcibly enabled.
        /// User-defined area for forcefully enabling support structures.
        /// </summary>
        public List<List<List<ScaledPoint>>> SupportEnforcer { get; private set; }

        /// <summary>
        /// Contains information about each part: the center of the Part (extension to the nearest zeros of the XY axis), length in the direction of Z
        /// </summary>
        public List<SupportPartData> SupportParts { get; private set; }

        /// <summary>
        /// This is not assigned in the constructor and stays null until set.
        /// </summary>
        internal ClipBoundsInfo SupportPathData { get; set; }

        /// <summary>
        /// This list is created by its initializer rather than the constructor, so it is never null
        /// after construction either.
        /// </summary>
        internal List<List<List<ScaledPoint>>> SupportInsetAreas { get; set; } = new List<List<List<ScaledPoint>>>();


        /// <summary>
        /// Collection of support islands generated from this layer's support requirements.
        /// </summary>
        public List<ISupportIsland> SupportIslandThick { get; set; }
        /// <summary>
        /// This list and the interface island list below both start empty in the constructor, the
        /// same as SupportIslandThick.
        /// </summary>
        public List<ISupportIsland> SupportIslandThin { get; set; }
        public List<ISupportIsland> SupportIslandInterface { get; set; }


        /// <summary>
        /// If the relation between model and support area is classic
        /// this will be support transition area from support and model structure aere
        /// </summary>
        public List<List<List<ScaledPoint>>> ClassicSupportTransitionArea { get; set; }

        /// <summary>
        /// for Support top (opposite to top contact) area for printing interface layer
        /// </summary>
        public List<List<List<ScaledPoint>>> TopInterfaceSupportArea { get; set; }

        /// <summary>
        /// top (opposite to top contact) area for printing interface layer in machine bridge mode
        /// </summary>
        public List<List<List<ScaledPoint>>> BottomInterfaceSupportArea { get; set; }

        /// <summary>
        /// support transition area from support and model structure aere for Tree Classic support
        /// </summary>
        public List<List<List<ScaledPoint>>> TreeSupportTransitionArea { get; set; }

        /// <summary>
        /// This group of internal area lists, except SupportSkinAreas, starts empty in the
        /// constructor rather than null.
        /// </summary>
        internal List<List<List<ScaledPoint>>> SupportBodyAreas { get; set; }

        internal List<List<List<ScaledPoint>>> SupportRoofAreas { get; set; }

        internal List<List<List<ScaledPoint>>> SupportFloorAreas { get; set; }
        internal List<List<List<ScaledPoint>>> SupportWallAreas { get; set; }
        internal List<List<List<ScaledPoint>>> SupportTipAreas { get; set; }

        internal List<List<List<ScaledPoint>>> SupportBaseAreas { get; set; }
        internal List<List<List<ScaledPoint>>> SupportBridgeAreas { get; set; }
        /// <summary>
        /// This is the only area list of this group that the constructor leaves unset, so it stays
        /// null until something assigns it.
        /// </summary>
        internal List<List<List<ScaledPoint>>> SupportSkinAreas { get; set; }

        /// <summary>
        /// Индекс слоя поддержки Индекс слоя для вычисления путей или для генерации
        /// </summary>
        public int SupportPathLayerIndex { get; set; }

        /// <summary>
        /// Индекс слоя Support interface где контакт поддержки и обекта печати
        /// </summary>
        public int ClassicSupportInterfaceLayerIndex { get; set; }

        /// <summary>
        /// Индекс слоя Support bottom interface где контакт поддержки и обекта печати
        /// </summary>
        public int ClassicSupportBottomInterfaceLayerIndex { get; set; }

        /// <summary>
        /// высота слоя для классический поддержки в микронах
        /// </summary>
        public int ClassicSupportLayerHeightUM { get; set; }

        /// <summary>
        /// высота Top Contact слоев для классический поддержки в микронах
        /// </summary>
        public int ClassicTopContactLayerHeightUM { get; set; }


        /// <summary>
        /// высота Bottom Contact слоев для классический поддержки в микронах
        /// </summary>
        public int ClassicBottomContactLayerHeightUM { get; set; }


        /// <summary>
        /// область для контакта нижних слоев
        /// </summary>
        public List<List<List<ScaledPoint>>> ClassicBottomContactSupportArea { get; set; }

        /// <summary>
        /// This starts empty in the constructor and pairs with HasSupportRegions below.
        /// </summary>
        internal List<PathLayout> SupportRegionList { get; set; }


        internal bool HasSupportRegions { get; set; }

        /// <summary>
        /// Pre-calculated expanded polygons for model extrusion during support generation.
        /// Total (Infill + Support + Roof + Floor + Bridge)
        /// </summary>
        public List<List<List<ScaledPoint>>> ExtrudableOutlines { get; set; }

        /// <summary>
        /// Collection of previous layers boundaries for inter-layer analysis.
        /// normals (List 0-3)
        /// </summary>
        public List<List<List<ScaledPoint>>> LayerOutlinesBelow { get; set; }

        /// <summary>
        /// Все нижние слои (от слоя i - 1 до слоя 0) для отслеживания вытянутых коллоннн поддержки до контакта с положением в просранстве.
        /// </summary>
        internal IReadOnlyList<List<List<List<ScaledPoint>>>> SupportOutlineSeries { get; set; }

        /// <summary>
        /// Each entry pairs a layer index with that layer's transition area. Like the other series
        /// here it is null until assigned, because the constructor does not set it.
        /// </summary>
        internal IReadOnlyList<(int layerIndex, List<List<List<ScaledPoint>>> ClassicSupportTransitionArea)> SupportHeightSeries { get; set; }

        /// <summary>
        /// AbsoluteZUM (cumulative Z height) for each entry in SupportOutlineSeries, where SupportOutlineSeries[0] is the lowest layer.
        /// </summary>
        internal IReadOnlyList<double> SupportOffsetSeries { get; set; }

        #endregion

        #region Region Classification Properties

        /// <summary>
        /// Regions that form overhangs - areas not adequately supported by the layer below.
        /// These regions require support structures to print successfully.
        /// </summary>
        public List<OverhangRegion> OverhangRegions { get; set; }

        /// <summary>
        /// Regions that are adequately supported by either the layer below or build plate.
        /// These regions can be printed without support structures.
        /// </summary>
        public List<OverhangRegion> NormalRegions { get; set; }

        /// <summary>
        /// Specialized overhangs where a significant portion extends outward like a cantilever.
        /// These regions require dense support structures due to extended unsupported length.
        /// </summary>
        public List<OverhangRegion> CantileverRegions { get; set; }

        /// <summary>
        /// Small sharp tail regions that may require special treatment during support generation.
        /// </summary>
        public List<OverhangRegion> SharpTailsRegions { get; set; }

        #endregion

        #region Geometry Constraint Properties

        /// <summary>
        /// Areas that must not have support structures generated.
        /// Includes user-defined blockers and automatic avoidance zones.
        /// </summary>
        public List<List<List<ScaledPoint>>> CollisionAreas { get; set; }

        /// <summary>
        /// Regions where support structures can be effectively placed.
        /// Calculated from overhang regions minus collision areas and minimum support size requirements.
        /// </summary>
        public List<List<List<ScaledPoint>>> SupportPlaceableAreas { get; set; }

        /// <summary>
        /// Areas that must be avoided for support structures, typically expanded collision areas
        /// to ensure adequate clearance from sensitive features.
        /// </summary>
        public List<List<List<ScaledPoint>>> SupportAvoidanceAreas { get; set; }

        /// <summary>
        /// Regions classified as bridges based on bridge angle detection - areas that can be
        /// printed as unsupported bridges rather than requiring full support structures.
        /// from the list of overhangs.. result.OverhangRegions * result.BridgeRegions = result.BridgeAnglebasedRegions
        /// </summary>
        public List<List<List<ScaledPoint>>> BridgeRegions { get; set; }

        /// <summary>
        /// Irregular shaped areas from layer -1 to 0 that are forcefully required to be supported first, if they are not supported
        /// or they are not fully supported by the model, then they will be generated.
        /// reserveSupportAreas as input. support will generate easily for that.
        /// Created in importer handler
        /// If there are currently collision objects then ignore those areas while inserting
        /// first 30 layers only
        /// </summary>
        public List<List<List<ScaledPoint>>> Enforcers { get; set; }

        /// <summary>
        /// for the first 30 layers, irregular shaped areas to not generate any range support, along with any support material that happens to fall inside. 
        /// If a range support previously existed, it will be completely deleted.
        /// Created in importer handler
        /// </summary>
        public List<List<List<ScaledPoint>>> Blockers { get; set; }

        /// <summary>
        /// The height of this layer in micrometers (μm).
        /// </summary>
        public int LayerHeightUM { get; set; }

        /// <summary>
        /// Layer height in millimeters (computed from LayerHeightUM).
        /// </summary>
        public double LayerHeightMM
        {
            // This is derived from LayerHeightUM on every read, so LayerHeightUM is the single
            // stored value and this property holds no state of its own.
            get => LayerHeightUM.UMToMM();
            // The converted value is cast to int, which truncates toward zero. Any fractional
            // micrometre from the millimetre input is dropped, so a set followed by a get may not
            // return the exact value that was set.
            set => LayerHeightUM = (int)value.InMms();
        }

        /// <summary>
        /// This is not set in the constructor, so it is false until assigned, while its area list
        /// below starts empty.
        /// </summary>
        public bool NeedExtraTreeSupportWall { get; set; }

        public List<List<List<ScaledPoint>>> ExtraTreeSupportWallAreas { get; set; }


        /// <summary>
        /// In Hybrid Mode these are the normal extensions from printable model area. Mostly this is the normal model expansion area outer Loop
        /// </summary>
        public List<List<List<ScaledPoint>>> HybridNormalSupportAreas { get; set; }

        /// <summary>
        /// In Hybrid Mode these are the normal extensions from printable model area. Mostly this is the normal model expansion area outer Loop
        /// </summary>
        public List<List<List<ScaledPoint>>> HybridNormalInterfaceAreas { get; set; }

        /// <summary>
        /// This is set from AbsoluteZUM at construction but has a public setter. It can therefore
        /// drift from AbsoluteZUM; for example, 200 µm at construction gives 0.2 mm until something
        /// overwrites it.
        /// </summary>
        public double PrintZMM { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SupportLayerData class.
        /// Sets up all collections and region classifications needed for support generation analysis.
        /// </summary>
        public SupportLayerData(int layerIndex,
                                int absoluteZUM,
                                LayerEntity layerEntity,
                                List<List<List<ScaledPoint>>> borderInset0,
                                List<List<List<ScaledPoint>>> modelOccupiedArea,
                                List<List<List<ScaledPoint>>> supportBlocker,
                                List<List<List<ScaledPoint>>> supportEnforcer,
                                List<SupportPartData> supportParts = null,
                                int? objectLayerIndex = null,
                                bool isSupportOnlyLayer = false,
                                int? objectLayerAbsoluteZUM = null)
        {
            this.LayerIndex = layerIndex;
            this.AbsoluteZUM = absoluteZUM;
            // The object layer index falls back to this layer's own index when none is given, so
            // the two only differ when the caller passes an explicit value.
            this.ObjectLayerIndex = objectLayerIndex ?? layerIndex;
            // Like the index above, the object Z falls back to this layer's own AbsoluteZUM when
            // omitted, which keeps support and object geometry at the same height by default.
            this.ObjectLayerAbsoluteZUM = objectLayerAbsoluteZUM ?? absoluteZUM;
            this.IsSupportOnlyLayer = isSupportOnlyLayer;
            // PrintZMM is computed once here from absoluteZUM. AbsoluteZUM has a private setter,
            // but PrintZMM can be assigned later, so the two are not kept in step after
            // construction.
            this.PrintZMM = absoluteZUM.UMToMM();
            this.LayerEntity = layerEntity;

            // Store geometry data
            this.BorderInset0 = borderInset0;
            // ModelOccupiedArea is replaced by an empty list when null, so readers never get null
            // here even if the caller had no model area for this layer.
            this.ModelOccupiedArea = modelOccupiedArea ?? new List<List<List<ScaledPoint>>>();
            this.SupportBlocker = supportBlocker;
            this.SupportEnforcer = supportEnforcer;
            // SupportParts gets an empty list when the optional argument is omitted, so iterating
            // it needs no null check.
            this.SupportParts = supportParts ?? new List<SupportPartData>();

            // From here on, each collection starts as a new empty list for this instance. Because
            // no list is shared between layers, filling one layer's regions cannot leak into
            // another's.
            this.ExtrudableOutlines = new List<List<List<ScaledPoint>>>();
            this.LayerOutlinesBelow = new List<List<List<ScaledPoint>>>();

            this.OverhangRegions = new List<OverhangRegion>();
            this.NormalRegions = new List<OverhangRegion>();
            this.CantileverRegions = new List<OverhangRegion>();
            this.SharpTailsRegions = new List<OverhangRegion>();

            this.CollisionAreas = new List<List<List<ScaledPoint>>>();
            this.SupportPlaceableAreas = new List<List<List<ScaledPoint>>>();
            this.SupportAvoidanceAreas = new List<List<List<ScaledPoint>>>();
            this.BridgeRegions = new List<List<List<ScaledPoint>>>();
            this.Enforcers = new List<List<List<ScaledPoint>>>();
            this.Blockers = new List<List<List<ScaledPoint>>>();
            this.ExtraTreeSupportWallAreas = new List<List<List<ScaledPoint>>>();

            this.SupportIslandThick = new List<ISupportIsland>();
            this.SupportIslandThin = new List<ISupportIsland>();
            this.SupportIslandInterface = new List<ISupportIsland>();

            this.ClassicSupportTransitionArea = new List<List<List<ScaledPoint>>>();
            this.TopInterfaceSupportArea = new List<List<List<ScaledPoint>>>();
            this.BottomInterfaceSupportArea = new List<List<List<ScaledPoint>>>();
            this.TreeSupportTransitionArea = new List<List<List<ScaledPoint>>>();
            this.SupportBodyAreas = new List<List<List<ScaledPoint>>>();
            this.SupportRoofAreas = new List<List<List<ScaledPoint>>>();
            this.SupportFloorAreas = new List<List<List<ScaledPoint>>>();
            this.SupportWallAreas = new List<List<List<ScaledPoint>>>();
            this.SupportTipAreas = new List<List<List<ScaledPoint>>>();
            this.SupportBaseAreas = new List<List<List<ScaledPoint>>>();
            this.SupportBridgeAreas = new List<List<List<ScaledPoint>>>();

            // By default the path layer index is this layer's own index. It only points elsewhere
            // once a later step reassigns it.
            this.SupportPathLayerIndex = layerIndex;
            // Both classic interface indices start at 0, which is also a valid layer index, so 0
            // alone does not show that a value was never assigned.
            this.ClassicSupportInterfaceLayerIndex = 0;
            this.ClassicSupportBottomInterfaceLayerIndex = 0;
            // Only the classic support layer height is reset here. The top and bottom contact
            // heights keep the int default of 0 until assigned.
            this.ClassicSupportLayerHeightUM = 0;
            this.ClassicBottomContactSupportArea = new List<List<List<ScaledPoint>>>();

            // The region list starts empty and the flag below starts false. Both have setters, and
            // the constructor does not keep them consistent with each other afterwards.
            this.SupportRegionList = new List<PathLayout>();
            this.HasSupportRegions = false;
        }

        #endregion
    }
    #endregion
}
