// File: ILayerStructFactory.cs
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.LayersStruct.PPBlocksCollection;
using EntityType = Aura2.Aura.Models.Enums.EntityType;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Creates every per-layer structure; most creators take a SessionSet, a PolygonOptimizer, the
    /// absolute Z in micrometres and a layer index.
    /// </summary>
    public interface ILayerStructFactory
    {
        /// <summary>
        /// Brim and skirt need only the session settings and a long Z in micrometres.
        /// </summary>
        IModelBrim CreateModelBrim(SessionSet sessionSet, long absoluteZUM);

        IModelSkirt CreateModelSkirt(SessionSet sessionSet, long absoluteZUM);

        /// <summary>
        /// This overload takes Z as an int and returns IModelPrintLayer; the long-Z overload
        /// further down takes layer context as well and returns IPrintLayer.
        /// </summary>
        IModelPrintLayer CreatePrintLayer(int absoluteZUM);

        /// <summary>
        /// Takes no settings or Z: both area and fullIsland are lists of point lists.
        /// </summary>
        IPrintIsland CreatePrintIsland(
            List<List<ScaledPoint>> area, 
            List<List<ScaledPoint>> fullIsland);

        /// <summary>
        /// Unlike the other inset creators, this one also receives parentMicroLayer, an
        /// IExtrusionPathProvider.
        /// </summary>
        IInset0Plastic CreateInset0Plastic(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex, IExtrusionPathProvider parentMicroLayer);

        /// <summary>
        /// The plastic and fiber X-inset creators share one parameter list.
        /// </summary>
        IInsetXPlastic CreateInsetXPlastic(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerInde);

        IInsetXFiber CreateInsetXFiber(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizer,
            long absoluteZUM,
            int layerIndex);

        /// <summary>
        /// From here through CreateMicroInfill, except CreateGapInfill, the infill creators also
        /// take an int printSpeed and a double filamentPerMM.
        /// </summary>
        ISolidInfill CreateSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        /// <summary>
        /// Gap infill takes no SessionSet; it takes an ISEMPPPlastic slot and a nominal width in
        /// micrometres instead, and sourceEntityType defaults to EntityType.GAP_INFILL.
        /// </summary>
        IGapInfill CreateGapInfill(
            PolygonOptimizer polygonOptimizerWrapper,
            ISEMPPPlastic slotP,
            long absoluteZUM,
            int layerIndex,
            long nominalWidthUM,
            int printSpeed,
            double filamentPerMM,
            EntityType sourceEntityType = EntityType.GAP_INFILL);

        /// <summary>
        /// Top solid infill has three creators, this plain one, TopMost and TopIntermediate, with
        /// identical parameters, each returning its own interface type.
        /// </summary>
        ITopSolidInfill CreateTopSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        ITopMostSolidInfill CreateTopMostSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        ITopIntermediateSolidInfill CreateTopIntermediateSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        /// <summary>
        /// Bottom solid infill follows the same three-way split as the top creators, again with
        /// identical parameters.
        /// </summary>
        IBottomSolidInfill CreateBottomSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        IBottomMostSolidInfill CreateBottomMostSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        IBottomIntermediateSolidInfill CreateBottomIntermediateSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        /// <summary>
        /// Bridge and overhang infill keep the speed and filament arguments of the solid creators.
        /// </summary>
        IBridgeSolidInfill CreateBridgeSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        IOverhangInfill CreateOverhangInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        IMicroInfill CreateMicroInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM);

        /// <summary>
        /// The overhang micro and overhang solid creators drop the printSpeed and filamentPerMM
        /// arguments the creators above take.
        /// </summary>
        IOverhangMicroInfill CreateOverhangMicroInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex);

        IOverhangSolidInfill CreateOverhangSolidInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex);

        ICellularInfill CreateCellularInfill(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex);

        /// <summary>
        /// Both fiber creators return IFiberInfill, so only the method called, cellular or solid,
        /// distinguishes the two results.
        /// </summary>
        IFiberInfill CreateFiberInfillCellular(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex);

        IFiberInfill CreateFiberInfillSolid(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex);

        /// <summary>
        /// The thick, thin and interface support island creators share parameters; layerHeightUM
        /// defaults to 0 when omitted.
        /// </summary>
        ISupportIsland CreateSupportIslandThick(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int layerHeightUM = 0
        );

        ISupportIsland CreateSupportIslandThin(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int layerHeightUM = 0
        );

        ISupportIsland CreateSupportIslandInterface(
            SessionSet sessionSet,
            PolygonOptimizer polygonOptimizerWrapper,
            long absoluteZUM,
            int layerIndex,
            int layerHeightUM = 0
        );

        /// <summary>
        /// The wipe tower needs only the session settings.
        /// </summary>
        IWipeTower CreateWipeTower(SessionSet sessionSet);

        /// <summary>
        /// Receives an ILayerStructFactory as an argument, so the layer may be built with a factory
        /// other than the one called. It also takes the macro layer index, an isLayerEntityMacro
        /// flag, a blocks builder helper and the IWipeTower wt.
        /// </summary>
        IPrintLayer CreatePrintLayer(long absoluteZUM, int layerIndex, int macroLayerIndex, bool isLayerEntityMacro,
            SessionSet sessionSet, PPBlocksCollection.IPPBlocksBuilderHelperWrapper blocksBuilderHelper,
            ILayerStructFactory layerStructFactory, IWipeTower wt);

        /// <summary>
        /// Takes a list of IPrintLayer and returns a PrintLayerMacro; layerHeight and zLevel are
        /// doubles here, not micrometre integers as in the creators above.
        /// </summary>
        PrintLayerMacro CreatePrintLayerMacro(int layerIndex, double layerHeight, double zLevel,
            List<IPrintLayer> printLayers);

        /// <summary>
        /// Fiber Preparation
        /// </summary>
        /// <param name="sessionSet">session seting</param>
        IFiberPreparation CreateFiberPreparation(SessionSet sessionSet);
    }
}
