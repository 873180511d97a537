/*
 * Builds support islands for the layers of sliced models and gathers per-layer island data from
 * many print layers. FillSupportLayers first empties every model's support polygons, then takes
 * one of three paths: the multi-colour single-nozzle mode, a lone model with zero spacing, or the
 * general case. The general case gives lower-support islands to the models that carry support,
 * then builds per-model islands from the points in supportPointsByModel. GenerateModelLayersAsync
 * and BuildSliceMapAsync collect data from each print layer and merge it by integer layer index.
 * Each then returns, per print layer, a dictionary holding only that layer's entry, or an empty
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Aura2.Aura.Engine;

namespace Aura2.EntityFiller;

public partial class SlicedModelsCollection
{
    #region Methods

    /// <summary>
    /// supportPointsByModel maps a model to a pair: Item1 holds inner points and Item2 holds
    /// boundary points. Either may be null, and only the multi-colour branch checks for null.
    /// Results are written onto the models themselves as LowerSupportIslands, SupportIslands and
    /// BoundarySupportIslands.
    /// </summary>
    internal void FillSupportLayers(
	    List<SupportLayerData> models,
	    List<List<List<ScaledPoint>>> supportPointsForLowerModel,
	    Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>?, List<List<List<ScaledPoint>>>?)>
		    supportPointsByModel,
	    BoundingBox bounds,
	    CancellationToken cancellationToken)
    {
	    // Later steps read SupportPolygons, and the linear branch overwrites it, so each call
	    // starts from an empty list rather than one left by an earlier call.
	    foreach (var model in models)
	    {
		    model.SupportPolygons = new();
	    }

	    if (sessionSet.Settings.ExtruderMode == ExtruderMode.MultiColorOneNozzle)
	    {
		    // The Count check comes first, so First() is never reached on an empty list.
		    if (models.Count == 1 && models.First().Spacing == 0)
		    {
			    var beginModel = models.FirstOrDefault();
				var supportPoints = supportPointsForLowerModel;
				// A model's own boundary points (Item2) join the lower-model points only when it
				// carries the Support flag and has an entry in the map.
				if (beginModel!.LayerEntities.HasFlag(LayerEntity.Support) &&
						supportPointsByModel.TryGetValue(beginModel, out var pointsForCurrentOrder))
				{
					supportPoints = supportPointsForLowerModel.PlusEq(pointsForCurrentOrder.Item2, false);
				}
				
				supportPoints = supportPoints.SupportThinWallFix(beginModel, sessionSet.Settings.BrimMinOffsetMm); 
				
				// This path runs only for linear support when the layer depth equals the support
				// density, and only when a brim is on or the minimum brim radius exceeds 7.0.
				if (sessionSet.Settings.SupportMode == SupportMode.Linear &&
				    beginModel.LayerDepth == beginModel.SupportDensity)
				{
					if (sessionSet.Settings.BrimEnable || sessionSet.Settings.BrimMinRadius > 7.0)
					{
						// The points inside the layer mask become support paths, while the rest
						// stay as points. The final point set is the outer part plus those paths,
						// and the layer mask is rebuilt from RectMasks.
						var maskedPoints = supportPoints.IntersectArea(beginModel.LayerMask);
						var outerPoints = supportPoints.ApplyBooleanArea(maskedPoints, 0, true, true);
						var supportPaths = BuildSupportPaths(maskedPoints, beginModel, cancellationToken);
						beginModel.SupportPolygons = supportPaths.ApplyBooleanArea(outerPoints, 0, true, true);
						beginModel.LayerMask = beginModel.RectMasks.ToLayerMask();
						supportPoints = outerPoints.PlusEq(supportPaths, false);
					}
				}

				if (supportPoints.TrueAny())
				{
					Debug.AppendToLog(beginModel, sessionSet.Settings.BrimMinOffsetMm, StringTable.GetFormatString(43586));
				}

				// Only one model is present here, so models.Last() is beginModel.
				beginModel.LowerSupportIslands =
					SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
						supportPoints, models.Last().LayerDepth, models.Last().Spacing,
						SupportIslandType.NormalLevelTwo, bounds,
						models.Last().SupportDensity, false, null, null);
				return;
		    }

		    // Models with no map entry are skipped. Inner points give masked level-one islands,
		    // and boundary points go through AddSupportIslands. Infill points are appended as
		    // level-three islands, with the list created if it is null.
		    foreach (var model in models)
		    {
			    if (model == null)
				    continue;
			    if (supportPointsByModel.TryGetValue(model, out var pointsForOrders))
			    {
				    var innerPoints = pointsForOrders.Item1;
				    var boundaryPoints = pointsForOrders.Item2;
				    if (innerPoints != null && innerPoints.Count > 0)
				     {
					     Debug.AppendToLog(model, sessionSet.Settings.LogLayerIndex, "Supports Cj");
					     model.LowerSupportIslands = SupportIslandByPointUtils.GetMaskedSupportIsland(
						     entityFillerHelper, sessionSet, innerPoints, model.LayerDepth,
				                model.Spacing, SupportIslandType.NormalLevelOne, bounds, model.SupportDensity,
				                model.LayerMask, model.InFillTransforms, null);
				     }
				     if (boundaryPoints != null && boundaryPoints.Count > 0)
				     {
					     Debug.AppendToLog(model, sessionSet.Settings.LogBoundaryLayerIndex, "Supports Cj Boundaries");
					     AddSupportIslands(model, boundaryPoints,
						     bounds);
				     }
				    if (model.InFillPoints.TrueAny())
				    {
					    model.SupportIslands ??= new List<ISupportIsland>();
					    model.SupportIslands.AddRange(
						    SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
							    model.InFillPoints, model.LayerDepth, model.Spacing,
							    SupportIslandType.NormalLevelThree, bounds,
							    model.SupportDensity, false, model.InFillMask, model.PrintLayerGenerationIndex));
				    }
			    }
		    }

		    return;
	    }

	    // Unlike the multi-colour path, this uses the indexer, so a model flagged Support must
	    // have an entry or a KeyNotFoundException is thrown.
	    if (models.Count == 1 && models.First().Spacing == 0)
	    {
		    var beginModel = models.FirstOrDefault();
		    var supportPoints = supportPointsForLowerModel;
			if (beginModel!.LayerEntities.HasFlag(LayerEntity.Support))
		    {
			    supportPoints = supportPointsForLowerModel.PlusEq(supportPointsByModel[beginModel].Item2, false);
		    }

		    supportPoints = supportPoints.SupportThinWallFix(beginModel, sessionSet.Settings.BrimMinOffsetMm);
		    beginModel.LowerSupportIslands =
			    SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
				    supportPoints, models.Last().LayerDepth, models.Last().Spacing,
				    SupportIslandType.NormalLevelTwo, bounds,
				    models.Last().SupportDensity, false,
				    null, models.Last().PrintLayerGenerationIndex);
		    return;
	    }

	    // If no model carries the Support flag, the last model alone receives lower-support
	    // islands.
	    var supportModels = models.Where(x => x.LayerEntities.HasFlag(LayerEntity.Support)).ToList();
	    if (!supportModels.TrueAny())
	    {
		    var lastModel = models.LastOrDefault();
		    if (lastModel != null)
			    supportModels.Add(lastModel);
	    }

	    foreach (var supportModel in supportModels)
	    {
		    var supportBoundary = supportPointsForLowerModel.ApplyBooleanArea(supportModel.SupportPolygons, 2, true, false);
		    supportModel.LowerSupportIslands = SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
			    supportBoundary, supportModel.LayerDepth, supportModel.Spacing,
			    SupportIslandType.NormalLevelOne, bounds, supportModel.SupportDensity, false, null,
			    supportModel.PrintLayerGenerationIndex);
	    }

	    foreach (var model in models)
	    {
		    if (!model.LayerEntities.HasFlag(LayerEntity.Support))
			    continue;
		    if (supportPointsByModel.TryGetValue(model, out var pointsByModel))
		    {
			    var boundarySupport = pointsByModel.Item2;
			    // Item1 is combined with the lower-model points and then offset before it becomes
			    // level-four islands. This assignment replaces any SupportIslands built earlier.
			    var support = pointsByModel.Item1.ApplyBooleanArea(supportPointsForLowerModel, 2, false, false);
			    support = support.OffsetArea(2, false, 194, 195);
			    model.SupportIslands = SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
				    support, model.LayerDepth, model.Spacing, SupportIslandType.NormalLevelFour,
				    bounds, model.SupportDensity, false, null, model.PrintLayerGenerationIndex);
			    model.BoundarySupportIslands = SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
				    boundarySupport, model.LayerDepth, model.Spacing, SupportIslandType.NormalLevelFive,
				    bounds, model.SupportDensity, false, null, model.PrintLayerGenerationIndex);

			    // Level-three islands from polygons and infill are appended to the list that was
			    // just assigned.
			    if (model.SupportPolygons.TrueAny())
			    {
				    model.SupportIslands.AddRange(SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
					    model.SupportPolygons, model.LayerDepth, model.Spacing, SupportIslandType.NormalLevelThree,
					    bounds, model.SupportDensity, false, null, model.PrintLayerGenerationIndex));
			    }

			    if (model.InFillPoints.TrueAny())
			    {
				    model.SupportIslands.AddRange(SupportIslandByPointUtils.GetSupportIsland(entityFillerHelper, sessionSet,
					    model.InFillPoints, model.LayerDepth, model.Spacing, SupportIslandType.NormalLevelThree,
					    bounds, model.SupportDensity, false, model.InFillMask, model.PrintLayerGenerationIndex));
			    }
		    }
	    }
    }

    private async Task<List<Dictionary<int, List<IModelPrintLayer>>>> GenerateModelLayersAsync(
	    List<ISlicedModel> printLayers, GenerationService generationService, BoundingBox bounds, int stackWhyLayerCost, CancellationToken cancellationToken = default)
    {
	    // CollectData runs for each print layer on the thread pool. Layers that are not
	    // SupportData pass null through the as cast. The multi-colour branch passes its enable
	    // flag as an extra argument.
	    var dictIslandsByZ = (await Task.WhenAll(printLayers.Select(x =>
		    Task.Run(() =>
		    {
			    if (sessionSet is { MultiColorOneNozzleEnable: true })
			    { 
					return x.CollectData(
					    EntityFillerHelper.GetListPoints(
						    EntityFillerHelper.GetListPoints(entityFillerHelper, sessionSet, (x as SupportData)),
						    LayerEntity.Support, sessionSet.MultiColorOneNozzleEnable,
						    sessionSet.SupportMode == SupportMode.Marks), bounds);
			    }
			    return x.CollectData(
				    EntityFillerHelper.GetListPoints(
					    EntityFillerHelper.GetListPoints(entityFillerHelper, sessionSet, (x as SupportData)),
					    LayerEntity.Support, sessionSet.SupportMode == SupportMode.Marks), bounds);
		    }, cancellationToken)))).ToList();

	    // Entries from all layers are grouped by layer index and their lists concatenated. For
	    // example, {5:[a]} and {5:[b],6:[c]} become {5:[a,b],6:[c]}.
	    var islandsByZ = dictIslandsByZ.SelectMany(x => x)
		    .GroupBy(x => x.Key)
		    .ToDictionary(x => x.Key, x => x.SelectMany(y => y.Value).ToList());

	    var result = await Task.WhenAll(printLayers.Select(x => Task.Run(() =>
	    {
		    // The layer index is the floored millimetre-to-layer cast plus stackWhyLayerCost. A
		    // null sessionSet makes both heights 0.
		    var zLayer = (int)Math.Floor(GenerationService.CastMmToLayer(x.GlobalLayerDepth, sessionSet?.LayerHeightMm ?? 0, 
			    sessionSet?.FirstLayerHeightMm ?? 0)) + stackWhyLayerCost;
		    if (islandsByZ.TryGetValue(zLayer, out var islands))
		    {
			    // Print layers that map to the same index receive the same list instance.
			    return new Dictionary<int, List<IModelPrintLayer>> { { zLayer, islands } };
		    }

		    return new Dictionary<int, List<IModelPrintLayer>>();
	    }, cancellationToken)));

	    return result.ToList();
    }

    private static async Task<List<Dictionary<int, List<List<List<ScaledPoint>>>>>> BuildSliceMapAsync(
	    List<ISlicedModel> printLayers, GenerationService generationService, CancellationToken cancellationToken)
    {
	    // CollectData takes NormalModels for SupportData and the flattened Support lists for a
	    // SlicedPrintLayer that has them. It takes an empty list otherwise.
	    var dictIslandsByZ = printLayers.Select(x => x.CollectData(x switch
	    {
		    SupportData sup => sup.NormalModels,
		    SlicedPrintLayer {Support: not null} arr => arr.Support.SelectMany(y => y)
			    .Select(z => z.ToList())
			    .ToList(),
		    _ => []
	    })).ToList();
	    
	    var dictIslandsMergedByZ = FilterFirstIsland(dictIslandsByZ);

	    // The Select is deferred and only runs at the ToList in the return.
	    var result = printLayers.Select(x =>
	    {
		    // Unlike GenerateModelLayersAsync, this adds no offset and uses the cast overload
		    // without layer heights.
		    var zLayer = (int)Math.Floor(GenerationService.CastMmToLayer(x.GlobalLayerDepth));
		    if (dictIslandsMergedByZ.TryGetValue(zLayer, out var islands))
		    {
			    return new Dictionary<int, List<List<List<ScaledPoint>>>> { { zLayer, islands } };
		    }

		    return new Dictionary<int, List<List<List<ScaledPoint>>>>();
	    });
	    
	    return result.ToList();
    }

    /// <summary>
    /// Every key from every dictionary is kept, and lists under the same key are concatenated in
    /// input order. The result dictionary is rebuilt on each pass.
    /// </summary>
    private static Dictionary<int, List<List<List<ScaledPoint>>>> FilterFirstIsland(
	    List<Dictionary<int, List<List<List<ScaledPoint>>>>> islandsByZ)
    {
	    var result = new Dictionary<int, List<List<List<ScaledPoint>>>>();
	    foreach (var dict in islandsByZ)
	    {
		    var concat = result.Concat(dict);
		    result = concat.GroupBy(x => x.Key)
			    .ToDictionary(x => x.Key, x => x.SelectMany(y => y.Value).ToList());
	    }

	    return result;
    }
    #endregion
}
