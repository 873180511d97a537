/*
 * Declares the factory that builds the objects filling a layer: macro, regular and first micro
 * layers, fibre infill producers for each fibre pattern, and cellular plastic infill producers.
 * Every micro layer creator and the generic fibre creator receive a factory of this type, so the
 * object they build can make further objects through it. Fibre producers take the session, the
 * layer-struct factory, the helpers, and the layer's absolute Z and index.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.EntityFiller.MicroLayer;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Aura2.Aura.Models.Enums;


namespace Aura2.EntityFiller;

public interface IEntityFillerFactory
{
    /// <summary>
    /// The three micro layer creators share one signature. Here absoluteZUM is an int, while the
    /// fibre producers take a long under the same name.
    /// </summary>
    MicroLayerMacro CreateMicroLayerMacro(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity,
        ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
        IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff
    );
    MicroLayerRegular CreateMicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity,
        ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
        IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff
    );

    MicroLayerFirst CreateMicroLayerFirst(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity,
        ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
        IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff
    );

    /// <summary>
    /// Generic fibre producer. Unlike the typed creators below, it takes no FiberInfillType but
    /// does receive the filler factory.
    /// </summary>
    IFiberInfillProducer CreateFiberInfillProducer(SessionSet sessionSet, IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, UtilHelpers helpers, long absoluteZUM,
        int layerIndex);
    /// <summary>
    /// There is one creator for each of the five FiberInfillType members (solid, rhombic, isogrid,
    /// anisogrid, tetragrid). Each still takes the type as a parameter.
    /// </summary>
    IFiberInfillProducer CreateFiberInfillProducerSolid(
        SessionSet sessionSet,
        ILayerStructFactory factory,
        UtilHelpers helpers,
        long absoluteZUM,
        int layerIndex,
        FiberInfillType fiberType);

    IFiberInfillProducer CreateFiberInfillProducerCellularRhombic(
        SessionSet sessionSet,
        ILayerStructFactory factory,
        UtilHelpers helpers,
        long absoluteZUM,
        int layerIndex,
        FiberInfillType fiberType);

    IFiberInfillProducer CreateFiberInfillProducerCellularIsogrid(
        SessionSet sessionSet,
        ILayerStructFactory factory,
        UtilHelpers helpers,
        long absoluteZUM,
        int layerIndex,
        FiberInfillType fiberType);

    IFiberInfillProducer CreateFiberInfillProducerCellularAnisogrid(
        SessionSet sessionSet,
        ILayerStructFactory factory,
        UtilHelpers helpers,
        long absoluteZUM,
        int layerIndex,
        FiberInfillType fiberType);

    IFiberInfillProducer CreateFiberInfillProducerCellularTetragrid(
        SessionSet sessionSet,
        ILayerStructFactory factory,
        UtilHelpers helpers,
        long absoluteZUM,
        int layerIndex,
        FiberInfillType fiberType);

    /// <summary>
    /// Short form that takes only the plastic infill helper and the pattern.
    /// </summary>
    ICellularInfillProducer CreateCellularInfillProducer(
    InfillHelperPlastic infillHelper,
    InfillType infillType);

    /// <summary>
    /// Full form that adds the lateral, octahedral and cuboidal cell angles and ratios, a
    /// multi-line count and anchor lengths. Angles are in degrees and lengths in millimetres, as
    /// the parameter names state.
    /// </summary>
    ICellularInfillProducer CreateCellularInfillProducer(
        InfillHelperPlastic infillHelper,
        InfillType infillType,
        double lateralGridAngle1Degree,
        double lateralGridAngle2Degree,
        double lateralTrianglesSideAngleDegree,
        double lateralHoneycombOverhangAngleDegree,
        double octahedralCellsSideAngleDegree,
        double octahedralCellsMinLayerOverlapPercent,
        double cuboidalCellsHeightRatio,
        int multiLineCount,
        double anchorLengthMM,
        double anchorMaximumLengthMM);
}
