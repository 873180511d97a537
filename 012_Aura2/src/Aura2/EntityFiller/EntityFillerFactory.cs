/*
 * Builds the micro-layer objects, fiber infill producers and cellular infill producers used by the
 * entity filler, behind the IEntityFillerFactory interface. The micro-layer and per-pattern fiber
 * methods are plain constructor calls that forward every argument unchanged.
 * CreateFiberInfillProducer reads the fiber infill type from the session settings and passes the
 * call on to one of the pattern-specific creators on a factory supplied by the caller.
 * CreateCellularInfillProducer maps an InfillType to a concrete producer, and a short overload
 * fills the extra pattern parameters with fixed values. Enum values that no switch lists yield
 * null rather than an exception.
 */
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

/// <summary>
/// The class has no fields, so one instance can serve any number of callers; each method either
/// calls a constructor directly or switches on an enum.
/// </summary>
[ExcludeFromCodeCoverage]
public class EntityFillerFactory : IEntityFillerFactory
{
    /// <summary>
    /// The micro-layer creators take a factory argument eff and pass it to the new object, so the
    /// object carries whatever factory the caller chose, not necessarily this instance. Arguments
    /// are forwarded in the order they arrive.
    /// </summary>
    public MicroLayerMacro CreateMicroLayerMacro(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff) => new MicroLayerMacro(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
    /// <summary>
    /// Takes the same argument list as the macro variant; only the constructed type differs.
    /// </summary>
    public MicroLayerRegular CreateMicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff) => new MicroLayerRegular(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
    /// <summary>
    /// macroLayrIndex is forwarded in the same position as macroLayerIndex in the two creators
    /// above.
    /// </summary>
    public MicroLayerFirst CreateMicroLayerFirst(int absoluteZUM, int layerIndex, int macroLayrIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff) => new MicroLayerFirst(absoluteZUM, layerIndex, macroLayrIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff);
    /// <summary>
    /// Each per-pattern fiber creator passes fiberType on to the producer; when called from
    /// CreateFiberInfillProducer, that value is the one it switched on, so the producer's fiber
    /// type matches the class chosen.
    /// </summary>
    public IFiberInfillProducer CreateFiberInfillProducerSolid(SessionSet sessionSet, ILayerStructFactory factory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) => new FiberInfillProducerSolid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
    public IFiberInfillProducer CreateFiberInfillProducerCellularRhombic(SessionSet sessionSet, ILayerStructFactory factory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) => new FiberInfillProducerCellularRhombic(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
    public IFiberInfillProducer CreateFiberInfillProducerCellularIsogrid(SessionSet sessionSet, ILayerStructFactory factory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) => new FiberInfillProducerCellularIsogrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
    public IFiberInfillProducer CreateFiberInfillProducerCellularAnisogrid(SessionSet sessionSet, ILayerStructFactory factory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) => new FiberInfillProducerCellularAnisogrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
    public IFiberInfillProducer CreateFiberInfillProducerCellularTetragrid(SessionSet sessionSet, ILayerStructFactory factory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex, FiberInfillType fiberType) => new FiberInfillProducerCellularTetragrid(sessionSet, factory, helpers, absoluteZUM, layerIndex, fiberType);
    /// <summary>
    /// Creation goes through entityFillerFactory rather than this instance, so a substituted
    /// factory decides which concrete producer is returned for each fiber type.
    /// </summary>
    public IFiberInfillProducer CreateFiberInfillProducer(SessionSet sessionSet, IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, Aura.Engine.Util.GeometryBasics.UtilHelpers helpers, long absoluteZUM, int layerIndex)
    {
        // The fiber type is the session profile's fiber infill type; the sessionSet itself is
        // what gets passed to the producer.
        var fiberType = SingletonHolder2975.GetSettings(sessionSet).InfillFType;

        // Five fiber types are handled; any other FiberInfillType value from the settings yields
        // null, so callers must check the result before using it.
        return fiberType switch
        {
            FiberInfillType.SOLID => entityFillerFactory.CreateFiberInfillProducerSolid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType),
            FiberInfillType.CELLULAR_RHOMBIC => entityFillerFactory.CreateFiberInfillProducerCellularRhombic(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType),
            FiberInfillType.CELLULAR_ISOGRID => entityFillerFactory.CreateFiberInfillProducerCellularIsogrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType),
            FiberInfillType.CELLULAR_ANISOGRID => entityFillerFactory.CreateFiberInfillProducerCellularAnisogrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType),
            FiberInfillType.CELLULAR_TETRAGRID => entityFillerFactory.CreateFiberInfillProducerCellularTetragrid(sessionSet, layerStructFactory, helpers, absoluteZUM, layerIndex, fiberType),
            _ => null,
        };
    }

    /// <summary>
    /// This overload fills the ten extra pattern parameters by position: the two lateral grid
    /// angles, the triangle side angle, the honeycomb overhang angle, the octahedral side angle and
    /// overlap percent, the cuboidal height ratio, the anchor length and the anchor maximum length
    /// come from ConstantProvider.NumericConstants, and multiLineCount is fixed at 1. Every request
    /// made through this overload therefore gets the same values; only the full overload allows
    /// others.
    /// </summary>
    public ICellularInfillProducer CreateCellularInfillProducer(Aura.Engine.Util.GeometryBasics.InfillHelper.InfillHelperPlastic infillHelper, InfillType infillType) =>
        CreateCellularInfillProducer(
            infillHelper,
            infillType,
            ConstantProvider.NumericConstants(14),
            ConstantProvider.NumericConstants(128),
            ConstantProvider.NumericConstants(45),
            ConstantProvider.NumericConstants(11),
            ConstantProvider.NumericConstants(219),
            ConstantProvider.NumericConstants(11),
            ConstantProvider.NumericConstants(2),
            1,
            ConstantProvider.NumericConstants(3),
            ConstantProvider.NumericConstants(167));

    /// <summary>
    /// Only the lateral grid, lateral triangles, lateral honeycomb, octahedral cells and cuboidal
    /// cells producers use the extra parameters, and the lateral grid and lateral honeycomb
    /// producers share multiLineCount and the anchor lengths; every other type ignores them.
    /// ADAPTIVECUBIC and SUPPORTCUBIC build the same class, differing only in the flag (false and
    /// true). LIGHTNING is built without infillHelper, and any InfillType not listed returns null.
    /// </summary>
    public ICellularInfillProducer CreateCellularInfillProducer(Aura.Engine.Util.GeometryBasics.InfillHelper.InfillHelperPlastic infillHelper, InfillType infillType,
        double lateralGridAngle1Degree,
        double lateralGridAngle2Degree,
        double lateralTrianglesSideAngleDegree,
        double lateralHoneycombOverhangAngleDegree,
        double octahedralCellsSideAngleDegree,
        double octahedralCellsMinLayerOverlapPercent,
        double cuboidalCellsHeightRatio,
        int multiLineCount,
        double anchorLengthMM,
        double anchorMaximumLengthMM) =>
        infillType switch
        {
            InfillType.LINE => new CellularInfillProducerLine(infillHelper),
            InfillType.ALTERNATINGLINE => new CellularInfillProducerAlternatingLine(infillHelper),
            InfillType.GRID => new CellularInfillProducerGrid(infillHelper),
            InfillType.TRIANGLES => new CellularInfillProducerTriangle(infillHelper),
            InfillType.ZIGZAG => new CellularInfillProducerZigZag(infillHelper),
            InfillType.CONCENTRIC => new CellularInfillProducerConcentric(infillHelper),
            InfillType.HONEYCOMB => new CellularInfillProducerHoneycomb(infillHelper),
            InfillType.TRIHEXAGON => new CellularInfillProducerTriHexagon(infillHelper),
            InfillType.GYROID => new CellularInfillProducerGyroid(infillHelper),
            InfillType.THREEDHONEYCOMB => new CellularInfillProducer3DHoneycomb(infillHelper),
            InfillType.CUBIC => new CellularInfillProducerCubic(infillHelper),
            InfillType.ADAPTIVECUBIC => new CellularInfillProducerAdaptiveCubic(infillHelper, false),
            InfillType.SUPPORTCUBIC => new CellularInfillProducerAdaptiveCubic(infillHelper, true),
            InfillType.CROSSHATCH => new CellularInfillProducerCrossHatch(infillHelper),
            InfillType.DIAMOND => new CellularInfillProducerDiamond(infillHelper),
            InfillType.TPMSFK => new CellularInfillProducerTPMSFK(infillHelper),
            InfillType.PRIMITIVE => new CellularInfillProducerPrimitive(infillHelper),
            InfillType.NEOVIUS => new CellularInfillProducerNeivus(infillHelper),
            InfillType.LIDINOID => new CellularInfillProducerLidinoid(infillHelper),
            InfillType.HILBERTCURVE => new CellularInfillProducerHilbertCurve(infillHelper),
            InfillType.ARCHIMEDEANCHORDS => new CellularInfillProducerArchimedeanChords(infillHelper),
            InfillType.OCTAGRAMSPIRAL => new CellularInfillProducerOctagramSpiral(infillHelper),
            InfillType.LATERALGRID => new CellularInfillProducerLateralGrid(infillHelper, lateralGridAngle1Degree, lateralGridAngle2Degree, multiLineCount, anchorLengthMM, anchorMaximumLengthMM),
            InfillType.LATERALTRIANGLES => new CellularInfillProducerLateralTriangles(infillHelper, lateralTrianglesSideAngleDegree),
            InfillType.LATERALHONEYCOMB => new CellularInfillProducerLateralHoneycomb(infillHelper, lateralHoneycombOverhangAngleDegree, multiLineCount, anchorLengthMM, anchorMaximumLengthMM),
            InfillType.OCTAHEDRALCELLS => new CellularInfillProducerOctahedralCells(infillHelper, octahedralCellsSideAngleDegree, octahedralCellsMinLayerOverlapPercent),
            InfillType.CUBOIDALCELLS => new CellularInfillProducerCuboidalCells(infillHelper, cuboidalCellsHeightRatio),
            InfillType.LATERALZIGZAG => new CellularInfillProducerLateralZigZag(infillHelper),
            InfillType.LATERALDIAGONAL => new CellularInfillProducerLateralDiagonal(infillHelper),
            InfillType.LIGHTNING => new CellularInfillProducerLightning(),
            _ => null,
        };
}
