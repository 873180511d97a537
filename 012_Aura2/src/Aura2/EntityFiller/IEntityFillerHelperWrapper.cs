using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller;

/// <summary>
/// Geometry helpers used while filling layers: infill, support islands, overhangs, first layer
/// outlines.
/// </summary>
public interface IEntityFillerHelperWrapper
{
    /// <summary>
    /// Заполнение областей
    /// </summary>
    /// <param name="areasForInfill"></param>
    /// <param name="ewum"></param>
    /// <param name="angle"></param>
    /// <param name="infillExtendIntoPerimeter"></param>
    /// <returns></returns>
    public List<List<Segment>> GenerateInfill(
        List<List<List<ScaledPoint>>> areasForInfill,
        long ewum, double angle, int infillExtendIntoPerimeter);

    /// <summary>
    /// Объединение близких сегментов
    /// </summary>
    /// <param name="loops"></param>
    /// <param name="ewum"></param>
    void MergeCloseLoops(List<List<List<Segment>>> loops, int ewum);

    /// <summary>
    /// Группировка слоёв по макрослоям
    /// </summary>
    /// <param name="sm"></param>
    /// <param name="zUMs"></param>
    /// <returns></returns>
    public List<List<SupportLayerData>> GetMacroGroupsForModels(
        List<ISlicedModel> sm, List<int> zUMs);

    /// <summary>
    /// ПОлучение островов поддержки с учётом маски
    /// </summary>
    /// <param name="sessionSet"></param>
    /// <param name="supportIslandsInLayer"></param>
    /// <param name="absoluteZUM"></param>
    /// <param name="layerIndex"></param>
    /// <param name="supportType"></param>
    /// <param name="globalBoundingBox"></param>
    /// <param name="treeSupportLayerHeightUM"></param>
    /// <param name="needExtraTreeSupportWall"></param>
    /// <param name="hybridNormalSupportAreas"></param>
    /// <param name="supportPathLayerIndex"></param>
    /// <returns></returns>
    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM, int layerIndex, SupportIslandType supportType,
        BoundingBox globalBoundingBox, long treeSupportLayerHeightUM,
        bool needExtraTreeSupportWall = false, List<List<List<ScaledPoint>>> hybridNormalSupportAreas = default,
        int? supportPathLayerIndex = null);

    /// <summary>
    /// Overload that takes explicit extra tree wall areas instead of a flag.
    /// </summary>
    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM, int layerIndex, SupportIslandType supportType,
        BoundingBox globalBoundingBox, long treeSupportLayerHeightUM,
        List<List<List<ScaledPoint>>> hybridNormalSupportAreas, List<List<List<ScaledPoint>>> extraTreeSupportWallAreas,
        int? supportPathLayerIndex = null);

    /// <summary>
    /// Full overload; classicBuildPlateBrim chooses whether classic support gets a brim on the
    /// plate.
    /// </summary>
    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM, int layerIndex, SupportIslandType supportType,
        BoundingBox globalBoundingBox, long treeSupportLayerHeightUM,
        List<List<List<ScaledPoint>>> hybridNormalSupportAreas, List<List<List<ScaledPoint>>> extraTreeSupportWallAreas,
        int? supportPathLayerIndex,
        bool classicBuildPlateBrim);

    /// <summary>
    /// Применение к сегментам соседних полигонов с нависанием.
    /// Для каждого полигона выполняются две фазы:
    /// 1) создание областей infill (union всех сегментов полигона → Offset(Round) → список MultiPolygon),
    /// 2) назначение Speed всем сегментам полигона.
    /// Фаза разделена для устранения race condition: все infill-области полигона
    /// должны быть созданы до начала назначения скоростей.
    /// </summary>
    /// <param name="segmentPolygonList">Список полигонов с сегментами</param>
    /// <param name="border">Контур полигонов с нависанием</param>
    /// <param name="speed">Скорость печати</param>
    public void MarkSegmentsAsOverhang(List<List<List<Segment>>> segmentPolygonList,
        List<List<List<ScaledPoint>>> border, int speed, double perimeterFlowMultiplier);

    /// <summary>
    /// Получение списков внешних (Inset0) и внутренних (InsetX)
    /// стен слоя с учётом их модификации
    /// </summary>
    /// <param name="areasAfterInset0"></param>
    /// <param name="LayerIndex"></param>
    /// <returns></returns>
    public List<List<List<ScaledPoint>>> GenerateAreaRes(
        List<List<List<List<ScaledPoint>>>> areasAfterInset0, int LayerIndex);

    /// <summary>
    /// Overload that can stop on cancellation and calls workUnitCompleted per unit for progress.
    /// </summary>
    public List<List<List<ScaledPoint>>> GenerateAreaRes(
        List<List<List<List<ScaledPoint>>>> areasAfterInset0, int LayerIndex,
        CancellationToken cancellationToken, Action workUnitCompleted);

    /// <summary>
    /// Разделение областей на регулярные и outer завивов.
    /// </summary>
    /// <param name="areas">Исходные области, которые нужно разделить.</param>
    /// <param name="prevLayerBorder">Список списков областей Inset0, из которых мы берем часть областей, чтобы образовался просвет,который будет считать, что это нависания</param>
    /// <param name="selfSupportLength">Длина зоны выдавливания на весу.</param>
    /// <returns>Кортеж списков: первый — регулярные области, второй — outer завivы.</returns>
    public (List<List<List<ScaledPoint>>> regular, List<List<List<ScaledPoint>>> overhangs)
        GetRegularAndOverhangAreas(
        List<List<List<ScaledPoint>>> areas,
        IReadOnlyList<List<List<ScaledPoint>>> prevLayerBorder,
        long overhangOffset,
        long selfSupportLength);

    /// <summary>
    /// Вычисление суммы занятых областей, начиная с микрослоя под основным микрослоем слоя.
    /// Используется для формирования списка областей, свободных для заполнения.
    /// </summary>
    /// <param name="macroLayers">Коллекция макрослоёв (List&lt;MicrolayerMacro&gt;), для которых необходимо восстановить занятые области. Это основной источник данных для реконструкции занятости.</param>
    /// <returns>Словарь, где ключ — это микрослой (структура Microlayer), а значение — список областей (List&lt;List&lt;ScaledPoint&gt;&gt;), занятых до этого микрослоя. Если по каким-то причинам область для микрослоя не была найдена, ей присваивается пустой список.</returns>
    /// <remarks>
    /// 1. Метод перебирает указанные макрослои и их микрослои, накапливая занятые области.
    /// 2. Теперь каждый микрослой использует область ПЕРЕД ним (не после), что является правильной логикой для заполнения.
    /// 3. Для первого микрослоя первого макрослоя используется пустой список.
    /// 4. В случае отсутствия данных, области возвращаются пустыми.
    /// </remarks>
    public Dictionary<MicroLayerBase, List<List<List<ScaledPoint>>>> SumAreaOcupies(
        List<MicroLayerMacro> macroLayers);

    /// <summary>
    /// Получает уникальные ZUM для моделей
    /// </summary>
    /// <param name="models"></param>
    /// <returns></returns>
    public Dictionary<int, (int, LayerEntity)> GetUniqueZUms(List<ISlicedModel> models);

    /// <summary>
    /// The key separates first layers from the others.
    /// </summary>
    public Dictionary<int, List<IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<IModelPrintLayer> pls);

    /// <summary>
    /// Outer contour of the first layer, taken from the built print layer.
    /// </summary>
    public List<List<List<ScaledPoint>>> GetOuterOnFL(IPrintLayer fl, SessionSet sessionSet);
    /// <summary>
    /// Получает outer-контур первого слоя напрямую из исходных срезов модели.
    /// Используется для определения области предварительной экструзии стержня.
    /// </summary>
    public List<List<List<ScaledPoint>>> GetOuterOnFLFromSlices(IPrintLayer fl, SessionSet sessionSet,
        List<List<List<ScaledPoint>>> slicedModelAreas);

    /// <summary>
    /// Получение сплошной области первого слоя
    /// </summary>
    /// <param name="fl"></param>
    /// <param name="sessionSet"></param>
    /// <returns></returns>
    public List<List<List<ScaledPoint>>> GetFullIslandOnFL(IPrintLayer fl, SessionSet sessionSet);
    /// <summary>
    /// Like GetFullIslandOnFL, but built from the sliced areas passed in.
    /// </summary>
    public List<List<List<ScaledPoint>>> GetFullIslandOnFLFromSlices(
        IPrintLayer fl,
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> slicedModelAreas);

    /// <summary>
    /// The factory argument creates the result object; outers are the contours it is built around.
    /// </summary>
    public IModelBrim GenerateBrim(SessionSet sessionSet, Func<IModelBrim> createBrim,
        List<List<List<ScaledPoint>>> outers);
    public IModelSkirt GenerateSkirt(SessionSet sessionSet, Func<IModelSkirt> createSkirt,
        List<List<List<ScaledPoint>>> outers);
    public IFiberPreparation GeneratePrimingLine(SessionSet sessionSet, Func<IFiberPreparation> createPrimingLine,
        List<List<List<ScaledPoint>>> outers);

}
