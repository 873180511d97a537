/*
 * Holds what one print layer contains (per-extruder entity lists, model layers, brim, skirt,
 * priming line, wipe tower and three kinds of support islands) and answers questions about that
 * content. The constructor fixes the layer's identity values and starts the support, model and
 * wipe-tower polygon collections empty, while ExtrudersEntities stays null until it is assigned.
 * Prepare passes the layer to IWipeLayer.PrepareWipeTowerBlocksWithEsmp. The two static helpers
 * feed a blocks builder: one adds a block for a model-path entity's type, and the other keeps the
 * builder's wipe-tower count in step with the printer settings for that type.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Aura2.LayersStruct.PrintLayer
{
    public class PrintLayer : IPrintLayer
    {
        public List<MarkerPartData> MarkerPartDatas { get; set; }

        public long AbsoluteZUM => absoluteZUM;

        public int LayerIndex => layerIndex;

        public int MacroLayerIndex => macroLayerIndex;

        private int PcpIndex => sessionSet.GetPcpIndex();

        public bool IsLayerEntityMacro => isLayerEntityMacro;

        public List<List<Segment>> WTPrintPolygons { get; private set; }

        public List<List<Segment>> WTPrintPolygonsBrim { get; private set; }
        public bool HasInset0 { get; set; }

        private IEnumerable<ISupportIsland> _SupportThin;
        /// <summary>
        /// Each read copies the stored sequence into a new list, so a caller gets a snapshot that
        /// later calls to SetSupportThin do not change.
        /// </summary>
        public IReadOnlyCollection<ISupportIsland> SupportThin => _SupportThin.ToList().AsReadOnly();
        public void SetSupportThin(List<ISupportIsland> thins)
        {
            // Stores the caller's list itself, not a copy.
            _SupportThin = thins;
        }

        private IEnumerable<ISupportIsland> _SupportThick;
        public IReadOnlyCollection<ISupportIsland> SupportThick => _SupportThick.ToList().AsReadOnly();
        public void SetSupportThick(List<ISupportIsland> thicks)
        {
            _SupportThick = thicks;
        }

        private List<ISupportIsland> _SupportInterface;
        /// <summary>
        /// Unlike SupportThin, this wraps the stored list without copying it, so the view shows
        /// later changes made to the list passed to SetSupportInterfaces.
        /// </summary>
        public IReadOnlyCollection<ISupportIsland> SupportInterface => _SupportInterface.AsReadOnly();
        public void SetSupportInterfaces(List<ISupportIsland> interfaces)
        {
            _SupportInterface = interfaces;
        }

        public double PrintTime { get; private set; }

        public List<ExtruderEntities> ExtrudersEntities { get; set; }

        public List<IModelPrintLayer> Models { get; set; }
        public IModelBrim ModelBrim { get; set; }
        public IModelSkirt ModelSkirt { get; set; }
        public IWipeTower WipeTower => wipeTower;
        public IFiberPreparation PrimingLine { get; set; }

        private readonly long absoluteZUM;
        private readonly int layerIndex;
        private readonly int macroLayerIndex;
        private readonly IPPBlocksBuilderHelperWrapper blocksBuilderHelper;
        private readonly IWipeTower wipeTower;
        private readonly SessionSet sessionSet;
        private readonly bool isLayerEntityMacro;

        /// <summary>
        /// wipeTower may be left null for a layer without a tower, and IsEmpty then skips the tower
        /// check.
        /// </summary>
        public PrintLayer(long absoluteZUM, int layerIndex, int macroLayerIndex, bool isLayerEntityMacro, SessionSet sessionSet, IPPBlocksBuilderHelperWrapper blocksBuilderHelper, ILayerStructFactory layerStructFactory, IWipeTower wipeTower = null)
        {
            this.absoluteZUM = absoluteZUM;
            this.layerIndex = layerIndex;
            this.sessionSet = sessionSet;
            _SupportThin = Array.Empty<ISupportIsland>();
            this.wipeTower = wipeTower;
            this.isLayerEntityMacro = isLayerEntityMacro;
            this.macroLayerIndex = macroLayerIndex;
            _SupportInterface = [];
            Models = [];
            WTPrintPolygons = [];
            WTPrintPolygonsBrim = [];
            this.blocksBuilderHelper = blocksBuilderHelper;
            _SupportThick = Array.Empty<ISupportIsland>();
        }

        /// <summary>
        /// Entities that are not IModelPathEntityD are ignored. Any other entity adds one block
        /// keyed by its entity type.
        /// </summary>
        internal static void AddModelPathEntities(IGenerateBlocks entity, IPPBlocksCollectionBuilder builder)
        {
            if (entity is not IModelPathEntityD modelPath)
            {
                return;
            }
            EntityType entityType = modelPath.GetEntityType();
            builder.AddBlock(entityType);
        }

        internal static void UpdateEntityCount(IModelPathEntityD modelPath, PrinterSettings prSet, IPPBlocksCollectionBuilder builder)
        {
            EntityType entityType = modelPath.GetEntityType();

            // Picks the settings count that matches the entity type. For example, ModelBridging
            // uses the bridging count, and any type not listed falls through to the wipe-brim
            // count.
            int wipeCountTower = entityType switch
            {
                EntityType.ModelPath => prSet.GetWipeExtrudersCount().Total,
                EntityType.ModelPathThick => prSet.GetWipeExtrudersCount().Total,
                EntityType.ModelBridging => prSet.GetExtrudersBridgingCount().Total,
                EntityType.ModelSupportPrimary => prSet.GetExtrudersPrimarySupportCount().Total,
                EntityType.ModelSupportInterface => prSet.GetExtrudersInterfaceCount().Total,
                EntityType.ModelSupportThin => prSet.GetExtrudersThinCount().Total,
                EntityType.ModelSupportThick => prSet.GetExtrudersThickCount().Total,
                EntityType.ModelThread => prSet.GetExtrudersPrintThreadCount().Total,
                EntityType.ModelTravelTower => prSet.GetExtrudersPrintTravelTowerCount().Total,
                EntityType.ModelTravelTwoExtruder => prSet.GetExtrudersPrintTravelTwoExtruderCount().Total,
                EntityType.ModelTravelExtrusionSwitching => prSet.GetExtrudersPrintTravelExtrusionSwitchingCount().Total,
                _ => prSet.GetWipeBrimExtrudersCount().Total
            };

            // SetWipeTower is called only when the value changes, so repeated calls for entities
            // of the same type leave the builder untouched.
            if (builder.WipeTower != wipeCountTower)
            {
                builder.SetWipeTower(wipeCountTower);
            }
        }

        public void Prepare(IPPBlocksCollectionBuilder builder, ref ScaledPoint point, CancellationToken token = default)
        {
            // The point is converted to a ModelPathPointD and passed by ref. The position the
            // callee leaves there is written back, so the caller continues from where the
            // wipe-tower blocks end.
            ModelPathPointD modelPos = point;
            IWipeLayer.PrepareWipeTowerBlocksWithEsmp(this, builder, ref modelPos, token);
            point = modelPos;
        }

        public bool IsEmpty()
        {
            // A null or empty ExtrudersEntities list, or one where every entity list is empty,
            // does not count as content.
            if (ExtrudersEntities is not null && ExtrudersEntities.Any())
            {
                if (ExtrudersEntities.Count(ee => ee.Entities.Count > 0) != 0)
                {
                    return false;
                }
            }

            if (WipeTower is not null)
            {
                // The tower counts as content only when some island has a non-null Inset0 whose
                // left, right or far perimeter paths report any. Islands with a null Inset0 are
                // ignored.
                if (WipeTower.PrintIslands.Count((pi) => pi.Inset0 is { }
                    && (pi.Inset0.LeftPerimetersPaths.TrueAny()
                        || pi.Inset0.RightPerimetersPaths.TrueAny()
                        || pi.Inset0.FarPerimetersPaths.TrueAny()
                        )) != 0)
                {
                    return false;
                }
            }

            // Each support check returns false as soon as it finds content, so the order of these
            // three checks does not change the result.
            if (_SupportInterface.TrueAny())
            {
                return false;
            }
            if (_SupportThick.TrueAny())
            {
                return false;
            }
            if (_SupportThin.TrueAny())
            {
                return false;
            }

            // Reached only when none of the extruder entities, the wipe tower or the support lists
            // held anything.
            return true;
        }

        /// <summary>
        /// Both methods are true when at least one model reports reinforced insets or infills. The
        /// TrueAny guard comes first, so a layer with no models gives false.
        /// </summary>
        public bool HasReinforcedInsets() => Models.TrueAny() && Models.Count(m => m.IsThereReinforcedInsets()) > 0;
        public bool HasReinforcedInfills() => Models.TrueAny() && Models.Count(m => m.IsThereReinforcedInfills()) > 0;


        /// <summary>
        /// Pairs an extruder with the entities it prints on this layer. IsEmpty reads
        /// Entities.Count, so Entities must be set on every element stored in ExtrudersEntities.
        /// </summary>
        public struct ExtruderEntities
        {
            public ISEMPP Extruder { readonly get; set; }
            public List<IGenerateBlocks> Entities { readonly get; set; }
        }
    }
}
