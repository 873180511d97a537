/*
 * Wraps EntityFillerHelper's static geometry and layer routines in an instance that implements
 * IEntityFillerHelperWrapper. Each method forwards its arguments to one static call and returns
 * that call's result. The constructor's dependencies are supplied to the static calls that need
 * them, so callers never pass them: the infill helper util and polygon optimizer from UtilHelpers,
 * the support helper wrapper, and the layer struct factory. No state changes after construction,
 * and no call has to come before another.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Aura2.EntityFiller;

/// <summary>
/// Thin instance wrapper over EntityFillerHelper's static methods so geometry steps can be injected and
/// mocked; it adds no logic of its own, which is why it is excluded from coverage.
/// </summary>
[ExcludeFromCodeCoverage]
public class EntityFillerHelperWrapper : IEntityFillerHelperWrapper
{
    /// <summary>
    /// Supplies InfillHelperUtil to GenerateInfill and PolygonOptimizer to the support-island
    /// calls; no other method here reads it.
    /// </summary>
    private readonly UtilHelpers _helpers;
    /// <summary>
    /// Used only by the support-island overloads, which pass it into
    /// EntityFillerHelper.GetSupportIslands.
    /// </summary>
    private readonly ISupportHelperWrapper _supportHelperWrapper;
    /// <summary>
    /// Like the support helper wrapper, it is passed only to the support-island overloads.
    /// </summary>
    private readonly ILayerStructFactory _layerStructFactory;
    public EntityFillerHelperWrapper(UtilHelpers helpers, ISupportHelperWrapper supportHelperWrapper, ILayerStructFactory layerStructFactory)
    {
        _helpers = helpers;
        _supportHelperWrapper = supportHelperWrapper;
        _layerStructFactory = layerStructFactory;
    }

    /// <summary>
    /// Forwards to GenerateLineInfill, adding the injected InfillHelperUtil as the last argument.
    /// </summary>
    public List<List<Segment>> GenerateInfill(List<List<List<ScaledPoint>>> areasForInfill, long lineWidth, double angle, int infillExtendIntoPerimeter)
    {
        return EntityFillerHelper.GenerateLineInfill(areasForInfill, lineWidth, angle, infillExtendIntoPerimeter, _helpers.InfillHelperUtil);
    }

    /// <summary>
    /// The call returns void, so any effect reaches the caller only through the loops list passed
    /// in.
    /// </summary>
    public void MergeCloseLoops(List<List<List<Segment>>> loops, int lineWidth)
    {
        EntityFillerHelper.MergeCloseLoops(loops, lineWidth);
    }

    /// <summary>
    /// Returns void like MergeCloseLoops, so any marking shows up only through the segment lists
    /// passed in.
    /// </summary>
    public void MarkSegmentsAsOverhang(List<List<List<Segment>>> segmentPolygonList,
    List<List<List<ScaledPoint>>> border,
    int speed,
    double perimeterFlowMultiplier)
    {
        EntityFillerHelper.MarkSegmentsAsOverhang(segmentPolygonList, border, speed, perimeterFlowMultiplier);
    }

    public List<List<List<ScaledPoint>>> GenerateAreaRes(List<List<List<List<ScaledPoint>>>> areasAfterInset0, int layerIndex)
    {
        return EntityFillerHelper.GenerateAreaRes(areasAfterInset0, layerIndex);
    }

    /// <summary>
    /// The cancellable overload passes the token and the per-work-unit callback on unchanged; the
    /// overload above takes neither.
    /// </summary>
    public List<List<List<ScaledPoint>>> GenerateAreaRes(List<List<List<List<ScaledPoint>>>> areasAfterInset0, int layerIndex, CancellationToken cancellationToken, Action workUnitCompleted)
    {
        return EntityFillerHelper.GenerateAreaRes(areasAfterInset0, layerIndex, cancellationToken, workUnitCompleted);
    }

    public (List<List<List<ScaledPoint>>> regular, List<List<List<ScaledPoint>>> overhangs) GetRegularAndOverhangAreas(
        List<List<List<ScaledPoint>>> areas,
        IReadOnlyList<List<List<ScaledPoint>>> prevLayerBorder,
        long overhangOffset,
        long selfSupportLength)
    {
        return EntityFillerHelper.GetRegularAndOverhangAreas(areas, prevLayerBorder, overhangOffset, selfSupportLength);
    }

    /// <summary>
    /// The names differ: this forwards to EntityFillerHelper.GetMacroGroupsForSupports.
    /// </summary>
    public List<List<SupportLayerData>> GetMacroGroupsForModels(List<ISlicedModel> sm, List<int> zUMs)
    {
        return EntityFillerHelper.GetMacroGroupsForSupports(sm, zUMs);
    }

    /// <summary>
    /// Takes a bool needExtraTreeSupportWall in place of a list of extra wall areas, and forwards
    /// to the helper overload that accepts that bool, not to the classicBuildPlateBrim form below.
    /// </summary>
    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM,
        int layerIndex,
        SupportIslandType supportType,
        BoundingBox globalBoundingBox,
        long treeSupportLayerHeightUM,
        bool needExtraTreeSupportWall = false,
        List<List<List<ScaledPoint>>>? hybridNormalSupportAreas = null,
        int? supportPathLayerIndex = null)
    {
        return EntityFillerHelper.GetSupportIslands(sessionSet, _helpers.PolygonOptimizer, _supportHelperWrapper, _layerStructFactory, supportIslandsInLayer, absoluteZUM, layerIndex, supportType, globalBoundingBox, treeSupportLayerHeightUM, needExtraTreeSupportWall, hybridNormalSupportAreas, supportPathLayerIndex);
    }

    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM,
        int layerIndex,
        SupportIslandType supportType,
        BoundingBox globalBoundingBox,
        long treeSupportLayerHeightUM,
        List<List<List<ScaledPoint>>>? hybridNormalSupportAreas,
        List<List<List<ScaledPoint>>>? extraTreeSupportWallAreas,
        int? supportPathLayerIndex = null)
    {
        // The named classicBuildPlateBrim argument exists only on the next overload, so this call
        // resolves to it with the flag fixed to true. Callers that need false must call that
        // overload directly.
        return GetSupportIslands(sessionSet,
            supportIslandsInLayer,
            absoluteZUM,
            layerIndex,
            supportType,
            globalBoundingBox,
            treeSupportLayerHeightUM,
            hybridNormalSupportAreas,
            extraTreeSupportWallAreas,
            supportPathLayerIndex, classicBuildPlateBrim: true);
    }

    /// <summary>
    /// The full form: the polygon optimizer, support helper wrapper and layer factory are inserted
    /// before the caller's arguments, and every other argument, classicBuildPlateBrim included,
    /// goes on unchanged.
    /// </summary>
    public List<ISupportIsland> GetSupportIslands(
        SessionSet sessionSet,
        List<List<List<ScaledPoint>>> supportIslandsInLayer,
        long absoluteZUM,
        int layerIndex,
        SupportIslandType supportType,
        BoundingBox globalBoundingBox,
        long treeSupportLayerHeightUM,
        List<List<List<ScaledPoint>>>? hybridNormalSupportAreas,
        List<List<List<ScaledPoint>>>? extraTreeSupportWallAreas,
        int? supportPathLayerIndex,
        bool classicBuildPlateBrim)
    {
        return EntityFillerHelper.GetSupportIslands(sessionSet,
            _helpers.PolygonOptimizer,
            _supportHelperWrapper,
            _layerStructFactory,
            supportIslandsInLayer,
            absoluteZUM,
            layerIndex,
            supportType,
            globalBoundingBox,
            treeSupportLayerHeightUM,
            hybridNormalSupportAreas,
            extraTreeSupportWallAreas,
            supportPathLayerIndex,
            classicBuildPlateBrim);
    }


    /// <summary>
    /// This method is spelled SumAreaOcupies but forwards to EntityFillerHelper.SumAreaOccupies.
    /// </summary>
    public Dictionary<MicroLayer.MicroLayerBase, List<List<List<ScaledPoint>>>> SumAreaOcupies(
        List<MicroLayer.MicroLayerMacro> macroLayers)
    {
        return EntityFillerHelper.SumAreaOccupies(macroLayers);
    }

    public Dictionary<int, (int, LayerEntity)> GetUniqueZUms(List<ISlicedModel> models)
    {
        return EntityFillerHelper.GetUniqueZUms(models);
    }

    public Dictionary<int, List<LayersStruct.PrintLayer.ModelPrintLayer.IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<LayersStruct.PrintLayer.ModelPrintLayer.IModelPrintLayer> pls)
    {
        return EntityFillerHelper.SplitPrintLayersToFirstAndOther(pls);
    }

    public List<List<List<ScaledPoint>>> GetOuterOnFL(LayersStruct.PrintLayer.IPrintLayer fl, SessionSet sessionSet)
    {
        return EntityFillerHelper.GetOuterOnFL(fl, sessionSet);
    }

    /// <summary>
    /// Like GetOuterOnFL, but the caller supplies slicedModelAreas for the helper to work from.
    /// </summary>
    public List<List<List<ScaledPoint>>> GetOuterOnFLFromSlices(LayersStruct.PrintLayer.IPrintLayer fl, SessionSet sessionSet, List<List<List<ScaledPoint>>> slicedModelAreas)
    {
        return EntityFillerHelper.GetOuterOnFLFromSlices(fl, sessionSet, slicedModelAreas);
    }

    public List<List<List<ScaledPoint>>> GetFullIslandOnFL(LayersStruct.PrintLayer.IPrintLayer fl, SessionSet sessionSet)
    {
        return EntityFillerHelper.GetFullIslandOnFL(fl, sessionSet);
    }

    /// <summary>
    /// The FromSlices counterpart of GetFullIslandOnFL, with the sliced areas supplied by the
    /// caller.
    /// </summary>
    public List<List<List<ScaledPoint>>> GetFullIslandOnFLFromSlices(LayersStruct.PrintLayer.IPrintLayer fl, SessionSet sessionSet, List<List<List<ScaledPoint>>> slicedModelAreas)
    {
        return EntityFillerHelper.GetFullIslandOnFLFromSlices(fl, sessionSet, slicedModelAreas);
    }

    /// <summary>
    /// The caller's createBrim delegate is passed on unchanged, so the concrete brim object comes
    /// from the caller, not from this class. GenerateSkirt and GeneratePrimingLine follow the same
    /// pattern.
    /// </summary>
    public LayersStruct.PrintLayerFirst.IModelBrim GenerateBrim(SessionSet sessionSet, Func<LayersStruct.PrintLayerFirst.IModelBrim> createBrim, List<List<List<ScaledPoint>>> outers)
    {
        return EntityFillerHelper.GenerateBrim(sessionSet, createBrim, outers);
    }

    public LayersStruct.PrintLayerFirst.IModelSkirt GenerateSkirt(SessionSet sessionSet, Func<LayersStruct.PrintLayerFirst.IModelSkirt> createSkirt, List<List<List<ScaledPoint>>> outers)
    {
        return EntityFillerHelper.GenerateSkirt(sessionSet, createSkirt, outers);
    }

    public LayersStruct.PrintLayerFirst.IFiberPreparation GeneratePrimingLine(SessionSet sessionSet, Func<LayersStruct.PrintLayerFirst.IFiberPreparation> createPrimingLine, List<List<List<ScaledPoint>>> outers)
    {
        return EntityFillerHelper.GeneratePrimingLine(sessionSet, createPrimingLine, outers);
    }
}
