/*
 * Builds the layer-structure objects for a slice: brims, skirts, print layers, islands, insets,
 * infills, support islands, the wipe tower and fiber preparation. Each method constructs one
 * concrete class and returns it, mostly typed as its interface, and passes its arguments through
 * unchanged. Only two methods do extra work: CreatePrintIsland derives a surface geometry from the
 * full island, and the long-based CreatePrintLayer replaces the new layer's ModelPrintLayers with
 * an empty list. The methods read no fields, so calls can come in any order. Parts of one layer
 * agree on absoluteZUM and layerIndex only if the caller supplies matching values.
 */
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Cryptlex;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using EntityType = Aura2.Aura.Models.Enums.EntityType;

namespace Aura2.LayersStruct
{
    [ExcludeFromCodeCoverage]
	public partial class LayerStructFactory : ILayerStructFactory
    {
        #region print layer first
        /// <summary>
        /// The brim and the skirt both take the session settings and absoluteZUM and pass them
        /// unchanged to the new object.
        /// </summary>
        public IModelBrim CreateModelBrim(SessionSet sessionSet, long absoluteZUM)
		{
			return new ModelBrim(sessionSet, absoluteZUM);
		}

        public IModelSkirt CreateModelSkirt(SessionSet sessionSet, long absoluteZUM)
        {
			return new ModelSkirt(sessionSet, absoluteZUM);
		}
        #endregion

        #region print layer
        /// <summary>
        /// This overload takes absoluteZUM as an int, unlike the long used elsewhere, and needs no
        /// session. It builds a ModelPrintLayer, not a PrintLayer, even though it shares its name
        /// with the overload further down.
        /// </summary>
        public IModelPrintLayer CreatePrintLayer(int absoluteZUM)
        {
			return new ModelPrintLayer.ModelPrintLayer(absoluteZUM);
		}

        public IPrintIsland CreatePrintIsland(List<List<Aura2.Geometry.ScaledPoint>> area,
			List<List<Aura2.Geometry.ScaledPoint>> fullIsland)
        {
			// The surface geometry is built from fullIsland alone, wrapped by the collection
			// expression as a one-element collection, while area is passed on as given. A caller
			// that swaps the two arguments gets a surface for the wrong outline.
			return new PrintIsland(area, fullIsland, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD.FromMicrons([fullIsland]));
		}

		#region inset
		public IInset0Plastic CreateInset0Plastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, IExtrusionPathProvider parentMicroLayer = null)
        {
			// parentMicroLayer defaults to null and is passed on as is; it is accepted only by the
			// outer inset.
			return new Inset0Plastic(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, parentMicroLayer);
        }

		/// <summary>
		/// InsetXPlastic and InsetXFiber take the same four arguments and differ only in the class
		/// that is built.
		/// </summary>
		public IInsetXPlastic CreateInsetXPlastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
			return new InsetXPlastic(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
		}

		public IInsetXFiber CreateInsetXFiber(SessionSet sessionSet, PolygonOptimizer polygonOptimizer, long absoluteZUM, int layerIndex)
        {
			return new InsetXFiber(sessionSet, polygonOptimizer, absoluteZUM, layerIndex);
		}
		#endregion

		#region infill
		/// <summary>
		/// Solid infill and its top, bottom, bridge, overhang and micro variants all take
		/// printSpeed and filamentPerMM, which are handed to the constructor unchanged.
		/// </summary>
		public ISolidInfill CreateSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
			long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new SolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		/// <summary>
		/// Gap infill is the one infill built without a session. It takes the slotP settings object
		/// and nominalWidthUM instead, and sourceEntityType lets the same class record a source
		/// other than GAP_INFILL.
		/// </summary>
		public IGapInfill CreateGapInfill(PolygonOptimizer polygonOptimizerWrapper, ISEMPPPlastic slotP,
			long absoluteZUM, int layerIndex, long nominalWidthUM, int printSpeed, double filamentPerMM, EntityType sourceEntityType = EntityType.GAP_INFILL)
        {
			return new GapInfill(polygonOptimizerWrapper, slotP, absoluteZUM, layerIndex, nominalWidthUM, printSpeed, filamentPerMM, sourceEntityType);
		}

		public ITopSolidInfill CreateTopSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
			long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM) 
        { 
			return new TopSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public ITopMostSolidInfill CreateTopMostSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new TopMostSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
        }

		public ITopIntermediateSolidInfill CreateTopIntermediateSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new TopIntermediateSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
        }

		public IBottomSolidInfill CreateBottomSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
			long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM) 
        { 
			return new BottomSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public IBottomMostSolidInfill CreateBottomMostSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new BottomMostSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public IBottomIntermediateSolidInfill CreateBottomIntermediateSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new BottomIntermediateSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public IBridgeSolidInfill CreateBridgeSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new BridgeSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public IOverhangInfill CreateOverhangInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new OverhangInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		public IMicroInfill CreateMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
			return new MicroInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM);
		}

		/// <summary>
		/// Overhang micro infill and overhang solid infill take no speed or flow arguments, unlike
		/// the overhang infill above.
		/// </summary>
		public IOverhangMicroInfill CreateOverhangMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
			return new OverhangMicroInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
		}

		public IOverhangSolidInfill CreateOverhangSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
			return new OverhangSolidInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
		}

		/// <summary>
		/// Cellular infill, like the two fiber infills, takes only the session, the optimizer,
		/// absoluteZUM and layerIndex.
		/// </summary>
		public ICellularInfill CreateCellularInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
			return new CellularInfill(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
        }

		/// <summary>
		/// Both fiber methods return IFiberInfill, so the fill pattern is chosen by which method is
		/// called and not by the returned type.
		/// </summary>
		public IFiberInfill CreateFiberInfillCellular(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
			return new FiberInfillCellular(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
		}

		public IFiberInfill CreateFiberInfillSolid(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
		{
			return new FiberInfillSolid(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex);
		}
		#endregion

		#region supports
		/// <summary>
		/// layerHeightUM defaults to 0 for all three support kinds and is passed through. The three
		/// methods differ only in the class built, and each returns ISupportIsland.
		/// </summary>
		public ISupportIsland CreateSupportIslandThick(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int layerHeightUM = 0)
        {
			return new SupportIslandThick(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM);
		}

		public ISupportIsland CreateSupportIslandThin(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int layerHeightUM = 0)
        {
			return new SupportIslandThin(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM);
		}

		public ISupportIsland CreateSupportIslandInterface(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int layerHeightUM = 0)
        {
			return new SupportIslandInterface(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex, layerHeightUM);
		}
		#endregion

		/// <summary>
		/// The wipe tower takes only the session, and the returned object can be handed to
		/// CreatePrintLayer below as wt.
		/// </summary>
		public IWipeTower CreateWipeTower(SessionSet sessionPP)
        {
			return new WipeTower(sessionPP);
        }

		/// <summary>
		/// The layer receives a layerStructFactory parameter rather than this instance, so it
		/// builds its parts through whichever factory the caller passes.
		/// </summary>
		public IPrintLayer CreatePrintLayer(long absoluteZUM, int layerIndex, int macroLayerIndex, bool isLayerEntityMacro,
			SessionSet sessionSet,
			IPPBlocksBuilderHelperWrapper blocksBuilderHelper,
			ILayerStructFactory layerStructFactory,
			IWipeTower wt)
        {
			var resultPrintLayer = new PrintLayer.PrintLayer(absoluteZUM, layerIndex, macroLayerIndex, isLayerEntityMacro, sessionSet, blocksBuilderHelper, layerStructFactory, wt);
			// ModelPrintLayers is replaced with a new empty list after construction. As a result,
			// every layer from this method starts with no model layers, and callers can add to the
			// list at once without a null check.
			resultPrintLayer.ModelPrintLayers = new List<IModelPrintLayer>();
			return resultPrintLayer;
		}

		/// <summary>
		/// This method returns the concrete PrintLayerMacro rather than an interface. Its
		/// layerHeight and zLevel are doubles, while the other methods take absoluteZUM as a whole
		/// number.
		/// </summary>
		public PrintLayerMacro CreatePrintLayerMacro(int layerIndex, double layerHeight, double zLevel, List<IPrintLayer> printLayers)
        {
			return new PrintLayerMacro(layerIndex, layerHeight, zLevel, printLayers);
		}

		public IFiberPreparation CreateFiberPreparation(SessionSet sessionSet)
        {
			// FiberPreparation is built from the session alone.
			return new FiberPreparation(sessionSet);
		}
        #endregion
	}
}
