/*
 * Turns a triangle mesh into contour layers and plans the list of print heights, each with entry
 * flags and a session set. SliceModel builds one MeshProcessingLayer per requested height in
 * microns (thousandths of a model unit) and intersects the facets. When the profile does not slice
 * to full height, it copies the top contour upward; it then drops polygons with fewer than three
 * points, flattens Z and patches walls in parallel. GetLayerDataForModel and GetLayerDataForMask
 * both lead into GetLayerDataForTriangleModel. That method packs profile values into a
 * LayerSliceContext, emits a base layer and then either uniform or variable layers. Entry maps
 * supply the sorted sub-layer offsets within a layer, and each emitted record resolves its own
 * session set from its height in microns.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using g3;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.Slicer;

public static partial class SlicerHelper
{
    private const double ScaleFactor = 0.001;
    private const double ShrinkOffset = 0.0025;

    #region Slicing Operation
    /// <summary>
    /// Overload with no cancellation. zUMs are heights in microns, since the top-of-model pass
    /// divides layer Z by 1000 before comparing it with vertex Z.
    /// </summary>
    public static List<MeshProcessingLayer> SliceModel(ITriangleEntity trianglesModel, List<int> zUMs, SessionSet sessionSet, GenerationService generationData)
    {
        return SliceModel(trianglesModel, zUMs, sessionSet, generationData, CancellationToken.None);
    }

    /// <summary>
    /// Runs the passes in a fixed order: contours must exist before small islands are filtered, and
    /// every layer is filtered and flattened before the parallel patcher starts. Progress rises by
    /// one per layer in the island pass and again in the patcher, so a full run adds twice the
    /// layer count. Layers come back in zUMs order, and a cancelled token surfaces as
    /// OperationCanceledException from whichever pass is running.
    /// </summary>
    public static List<MeshProcessingLayer> SliceModel(ITriangleEntity trianglesModel, List<int> zUMs, SessionSet sessionSet, GenerationService generationData, CancellationToken cancellationToken)
    {
        // initial values
        var layers = new List<MeshProcessingLayer>();
        cancellationToken.ThrowIfCancellationRequested();

        // intersection calculations
        var intersectionOffset = sessionSet.ProfilePP.OutlineCount <= ConstantProvider.NumericConstants(15)
            ? ConstantProvider.NumericConstants(7)
            : ConstantProvider.NumericConstants(249);

        // Pass 1 : preparing the layers
        foreach (var zUM in zUMs)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Every layer gets the same intersection offset, one of two preset values picked by
            // comparing the profile's outline count with a threshold. Duplicate heights in zUMs
            // produce duplicate layers.
            layers.Add(new MeshProcessingLayer(zUM, intersectionOffset));
        }

        // Pass 2 : calculation slice contours
        STAGE_0_FACETS_TO_CONTOURS(layers, trianglesModel, sessionSet, cancellationToken);

        // Pass 3 : filtering out small wall parts
        APPLY_REMOVE_SMALL_ISLANDS(layers, cancellationToken, () =>
        {
            generationData.CurrentProgress++;
        });

        // Pass 4 : flattening the contour points onto the layer plane
        APPLY_ROUNDING(layers, cancellationToken);

        // Pass 5 : patching the layers in parallel
        STAGE_1_5_DEFECT_PATCHER(layers, cancellationToken, () =>
        {
            // This callback runs on parallel worker threads, once for each patched layer.
            generationData.CurrentProgress++;
        });

        return layers;
    }
    #endregion

    #region Static PostProcess Region
    /// <summary>
    /// Replaces each contour point with one that keeps X and Y and has Z set to 0, so later polygon
    /// steps work in the plane while the layer's own Z still records the height. Cancellation is
    /// checked per vertex, so a stop can leave a layer partly flattened.
    /// </summary>
    private static void APPLY_ROUNDING(List<MeshProcessingLayer> layers, CancellationToken cancellationToken)
    {
        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();

            foreach (var polygon in layer.PolygonList)
            {
                for (var vertexCounter = 0; vertexCounter < polygon.Count; ++vertexCounter)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    polygon[vertexCounter] = new(polygon[vertexCounter].X, polygon[vertexCounter].Y, 0);
                }
            }
        }
    }

    /// <summary>
    /// Keeps only polygons with at least three points, since fewer cannot enclose an area. The
    /// predicate runs lazily inside ToList, which is where its cancellation checks fire. A layer
    /// with no polygons ends up with an empty list, and progress is reported after each layer
    /// however many polygons were dropped.
    /// </summary>
    private static void APPLY_REMOVE_SMALL_ISLANDS(List<MeshProcessingLayer> layers, CancellationToken cancellationToken, Action progressIncrement = null)
    {
        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();

            layer.PolygonList = layer.PolygonList.Where(island =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return island.Count > 2;
            }).ToList();
            cancellationToken.ThrowIfCancellationRequested();

            if (progressIncrement is not null) progressIncrement();
        }
    }
    #endregion

    #region Modules
    private static void STAGE_0_FACETS_TO_CONTOURS(List<MeshProcessingLayer> layers, ITriangleEntity trianglesModel, SessionSet sessionSet, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var calculator = new FacetBorderIntersectionCalculator(trianglesModel, cancellationToken);
        calculator.Calculate(layers, cancellationToken);
        // When slicing does not run to full height, layers above the mesh's highest vertex receive
        // copies of the highest contour inside the model.
        if (!sessionSet.ProfilePP.SliceToFullHeight)
        {
            STAGE_1_ADD_THE_MISSING_SLICE_EDGES(layers, trianglesModel, cancellationToken);
        }
    }

    /// <summary>
    /// Finds the highest layer at or below the mesh's top vertex and duplicates its segments onto
    /// every layer above that top, re-stamped with the upper layer's height. Example: a top vertex
    /// at Z 10.0 with layers at 9800, 10000 and 10200 picks 10000 as the source, and the 10200
    /// layer gains copies at Z 10.2. Segments are appended, so anything a target layer already held
    /// stays.
    /// </summary>
    private static void STAGE_1_ADD_THE_MISSING_SLICE_EDGES(IReadOnlyList<MeshProcessingLayer> layers, ITriangleEntity trianglesModel, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Without layers or faces there is nothing to copy, and this also keeps Max below from
        // running on an empty sequence.
        if (layers.Count == 0 || trianglesModel.Faces.Count == 0) return;

        // Only vertices referenced by faces count, so unreferenced vertices cannot raise the top.
        var maxVertexZ = trianglesModel.Faces.SelectMany(face => face.vertexIndex).Max(i => trianglesModel.Vertices[i].Z);
        MeshProcessingLayer topLayer = null;

        // Search for the highest layer inside the model
        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Layer Z is in microns and is scaled to model units before the comparison. A layer
            // exactly at the top vertex counts as inside.
            if (!(layer.Z / 1000d <= maxVertexZ)) continue;

            if (topLayer is null || layer.Z > topLayer.Z)
            {
                topLayer = layer;
            }
        }

        // If no layer was found or it holds no contour, return
        if (topLayer is null || topLayer.Z <= 0 || topLayer.SegmentList.Count == 0) return;

        // Copy the top contour to every layer above the model
        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // This is the search test inverted, so the source layer is never a target and its
            // SegmentList is not modified while being enumerated.
            if (layer.Z / 1000d <= maxVertexZ) continue;

            var layerZ = layer.Z / 1000d;
            foreach (var facet in topLayer.SegmentList)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Only Z changes; X, Y and every id are carried over, so the copies still refer to
                // the same mesh vertices, edges and face.
                layer.SegmentList.Add(new()
                {
                    Start = new(facet.Start.X, facet.Start.Y, layerZ),
                    End = new(facet.End.X, facet.End.Y, layerZ),
                    StartVertexId = facet.StartVertexId,
                    EndVertexId = facet.EndVertexId,
                    StartEdgeId = facet.StartEdgeId,
                    EndEdgeId = facet.EndEdgeId,
                    SourceFaceIndex = facet.SourceFaceIndex
                });
            }
        }
    }

    /// <summary>
    /// Patches each layer independently on at most ProcessorCount threads. The thread count drops
    /// further when the layer count divided by a preset constant is smaller, but never below one.
    /// Partitioner.Create with load balancing hands out layers in small chunks so one slow layer
    /// does not hold back a worker's whole range. Cancellation through ParallelOptions makes
    /// ForEach throw OperationCanceledException, and layers already patched stay patched.
    /// </summary>
    private static void STAGE_1_5_DEFECT_PATCHER(List<MeshProcessingLayer> layers, CancellationToken cancellationToken, Action progressIncrement)
    {
        var maxDegreeOfParallelism = Math.Min(Environment.ProcessorCount, Math.Max(1, layers.Count / ConstantProvider.GetConstant(2)));
        var options = new ParallelOptions { MaxDegreeOfParallelism = maxDegreeOfParallelism, CancellationToken = cancellationToken };
        cancellationToken.ThrowIfCancellationRequested();

        Parallel.ForEach(Partitioner.Create(layers, true), options, layer =>
        {
            cancellationToken.ThrowIfCancellationRequested();
            StageWallPatcher(layer, cancellationToken);
            progressIncrement?.Invoke();
        });
    }
    #endregion

    #region Wrapper Functions
    /// <summary>
    /// Overload with no cancellation.
    /// </summary>
    public static List<LayerData> GetLayerDataForModel(ITriangleModel triangleModel, SessionSet sessionSet, int modelMax)
    {
        return GetLayerDataForModel(triangleModel, sessionSet, modelMax, CancellationToken.None);
    }

    /// <summary>
    /// Resolves each layup rule of the model to its session set once. It then gives
    /// GetLayerDataForTriangleModel a resolver that looks up the rule at a height, which every
    /// caller in this file passes in microns. The base sessionSet applies when the height has no
    /// rule, the model returns no rule list, or the rule is not in the map. ToDictionary throws if
    /// the rule list holds the same rule twice.
    /// </summary>
    public static List<LayerData> GetLayerDataForModel(ITriangleModel triangleModel, SessionSet sessionSet, int modelMax, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var ruleToSessionSetDictionary = triangleModel.GetLayupRuleList()?.ToDictionary(rule => rule, rule => GetSessionSourceForRule(sessionSet, rule));
        return GetLayerDataForTriangleModel(height =>
        {
            cancellationToken.ThrowIfCancellationRequested();

            var rule = triangleModel.GetLayupRuleAtHeight(height);
            return rule is not null && ruleToSessionSetDictionary is not null && ruleToSessionSetDictionary.TryGetValue(rule, out var ruleSessionSet)
                ? ruleSessionSet
                : sessionSet;
        }, sessionSet, modelMax, cancellationToken);
    }

    public static (List<LayerData>, SessionSet) GetLayerDataForMask(ITriangleMask triangleMask, SessionSet sessionSet, int modelMax)
    {
        return GetLayerDataForMask(triangleMask, sessionSet, modelMax, CancellationToken.None);
    }

    /// <summary>
    /// Resolves one session set from the mask's reference rule and uses it for every height, also
    /// returning it so the caller knows which set applied. Heights, layer count and the full-height
    /// flag still come from the passed sessionSet. Entry options and per-layer session sets come
    /// from the resolved set.
    /// </summary>
    public static (List<LayerData>, SessionSet) GetLayerDataForMask(ITriangleMask triangleMask, SessionSet sessionSet, int modelMax, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var sessionSetResolved = triangleMask.LayeringRefferenceRule is null ? sessionSet : GetSessionSourceForRule(sessionSet, triangleMask.LayeringRefferenceRule);
        return (GetLayerDataForTriangleModel(_ => sessionSetResolved, sessionSet, modelMax, cancellationToken), sessionSetResolved);
    }
    #endregion

    #region Layer Generator Wrapper
    /// <summary>
    /// Packs profile values into a context that uses two units. Doubles are in model units:
    /// ScaleFactor holds the layer height, plus Offset and EndOffset. Ints are in microns:
    /// StepSize, StartLayer, EndLayer and MaxHeight. StepSize and StartLayer are truncated by the
    /// int cast, while EndLayer goes through ToMicrons.
    /// </summary>
    private static LayerSliceContext GetSlicedData(Func<double, SessionSet> layupRuleProvider, SessionSet sessionSet, int modelMax)
    {
        var profile = sessionSet.ProfilePP;
        var output = new LayerSliceContext
        {
            SessionResolver = layupRuleProvider,
            ScaleFactor = profile.LayerHeight,
            StepSize = (int)(profile.LayerHeight * 1000),
            Offset = profile.BaseHeight,
            StartLayer = (int)(profile.BaseHeight * 1000),
            EndOffset = profile.EndHeight,
            EndLayer = profile.EndHeight.ToMicrons(),
            HasTopSkin = profile.UseTopSkin,
            IsInverted = profile.IsInverted,
            UseBottomEdge = profile.UseBottomEdge,
            LayerCount = profile.LayerCount
        };

        // With no layer count and a top skin or inverted profile, slicing starts from the end
        // height. Offset and StartLayer move to the end values, the end offset becomes a preset
        // value and EndLayer becomes 0.
        if (output.LayerCount == 0 && (output.HasTopSkin || output.IsInverted))
        {
            output.Offset = output.EndOffset;
            output.EndOffset = ConstantProvider.NumericConstants(7);
            output.StartLayer = output.EndLayer;
            output.EndLayer = 0;
        }

        output.MaxHeight = modelMax;
        // Ceiling counts a final partial step when slicing to full height, and floor stops at the
        // last whole step. Example: modelMax 10000, StartLayer 0 and StepSize 300 give 33.3, so 34
        // or 33.
        output.IterationCount = profile.SliceToFullHeight
            ? (int)Math.Ceiling((double)(modelMax - output.StartLayer) / output.StepSize)
            : (int)Math.Floor((double)(modelMax - output.StartLayer) / output.StepSize);
        // When there is no end layer, the start layer stands in for the end band. Example:
        // modelMax 10000, StartLayer 0, EndLayer 600 and StepSize 300 give ceil(9400/300) = 32,
        // plus ceil(600/300) = 2, plus 1, for 35 TotalLayers.
        var endLayers = output.EndLayer != 0 ? output.EndLayer : output.StartLayer;
        output.TotalLayers = (int)Math.Ceiling((double)(modelMax - output.StartLayer - output.EndLayer) / output.StepSize)
            + (int)Math.Ceiling((double)endLayers / output.StepSize)
            + 1;

        // Entry options come from the profile that applies at the start layer, which can differ
        // from the base profile when layup rules apply. Only the first and second entries are
        // validated against the step size.
        var startProfile = layupRuleProvider(output.StartLayer).ProfilePP;
        SliceValidation.ValidateEntryStep(StringTable.GetFormatString(173259), output.StepSize, startProfile.UseFirstEntry, startProfile.FirstEntryCount);
        SliceValidation.ValidateEntryStep(StringTable.GetFormatString(173267), output.StepSize, startProfile.UseSecondEntry, startProfile.SecondEntryCount);
        output.FirstEntryOption = CreateEntryOption(startProfile.UseFirstEntry, startProfile.FirstEntryCount);
        output.SecondEntryOption = CreateEntryOption(startProfile.UseSecondEntry, startProfile.SecondEntryCount);
        output.ThirdEntryOption = CreateEntryOption(startProfile.UseThirdEntry, startProfile.ThirdEntryCount);
        // The count mode is read from the base profile, while both counts come from the start
        // profile.
        output.FourthEntryOption = profile.FourthEntryCountMode == EntryCountMode.FollowFirstEntry
            ? CreateEntryOption(startProfile.UseFourthEntry, startProfile.FirstEntryCount)
            : CreateEntryOption(startProfile.UseFourthEntry, startProfile.FourthEntryCount);
        return output;
    }

    /// <summary>
    /// Key says whether the entry is enabled and Value holds its subdivision count. A disabled
    /// entry always carries 0, so its configured count is never used.
    /// </summary>
    private static KeyValuePair<bool, int> CreateEntryOption(bool enabled, int count)
    {
        if (!enabled)
        {
            return new KeyValuePair<bool, int>(false, 0);
        }
        return new KeyValuePair<bool, int>(true, count);
    }

    /// <summary>
    /// The base layer is always first in the list. The rest are appended in loop order by the
    /// variable generator when there is a top skin or inversion, and by the uniform generator
    /// otherwise.
    /// </summary>
    private static List<LayerData> GetLayerDataForTriangleModel(Func<double, SessionSet> layupRuleProvider, SessionSet sessionSet, int modelMax, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var sliceData = GetSlicedData(layupRuleProvider, sessionSet, modelMax);
        var layers = new List<LayerData>
        {
            GenerateBaseLayer(sliceData)
        };

        if (sliceData.HasTopSkin || sliceData.IsInverted)
        {
            GenerateVariableLayers(sliceData, sessionSet, layers, cancellationToken);
        }
        else
        {
            GenerateUniformLayers(sliceData, sessionSet, layers, cancellationToken);
        }
        cancellationToken.ThrowIfCancellationRequested();
        return layers;
    }

    /// <summary>
    /// The base layer sits at Offset and takes its session set from the start layer height. Without
    /// a layer count it gets every enabled entry flag but no FullLayer. Otherwise it gets FullLayer
    /// plus the first, third and fourth entries, never the second or extra.
    /// </summary>
    private static LayerData GenerateBaseLayer(LayerSliceContext sliceData)
    {
        var sessionSet = sliceData.SessionResolver(sliceData.StartLayer);
        var layerData = new LayerData
        {
            Height = sliceData.Offset,
            SessionSet = sessionSet
        };
        layerData.LayerEntity = sliceData.LayerCount == 0 ? GetEnabledEntries(sessionSet) : GetBaseLayerEntries(sessionSet);
        return layerData;
    }

    private static LayerEntity GetBaseLayerEntries(SessionSet sessionSet)
    {
        var profile = sessionSet.ProfilePP;
        var entity = LayerEntity.FullLayer;
        if (profile.UseFirstEntry)
        {
            entity |= LayerEntity.FirstEntry;
        }
        if (profile.UseThirdEntry)
        {
            entity |= LayerEntity.ThirdEntry;
        }
        if (profile.UseFourthEntry)
        {
            entity |= LayerEntity.FourthEntry;
        }
        return entity;
    }

    private static LayerEntity GetEnabledEntries(SessionSet sessionSet)
    {
        var profile = sessionSet.ProfilePP;
        var entity = LayerEntity.None;
        if (profile.UseFirstEntry)
        {
            entity |= LayerEntity.FirstEntry;
        }
        if (profile.UseSecondEntry)
        {
            entity |= LayerEntity.SecondEntry;
        }
        if (profile.UseThirdEntry)
        {
            entity |= LayerEntity.ThirdEntry;
        }
        if (profile.UseFourthEntry)
        {
            entity |= LayerEntity.FourthEntry;
        }
        if (profile.UseExtraEntry)
        {
            entity |= LayerEntity.ExtraEntry;
        }
        return entity;
    }

    /// <summary>
    /// Emits layers for indices 0 through IterationCount inclusive. When not slicing to full
    /// height, it stops once a layer top passes MaxHeight by more than a preset fraction of a step.
    /// Example: StartLayer 0, StepSize 300, Offset 0 and ScaleFactor 0.3 give index 2 a top of 900,
    /// a base of 0.6 and layer number 3. The session set at the layer top decides which entries
    /// exist, and each record resolves its own again.
    /// </summary>
    private static void GenerateUniformLayers(LayerSliceContext sliceData, SessionSet sessionSet, List<LayerData> layers, CancellationToken cancellationToken)
    {
        for (var layerIndex = 0; layerIndex <= sliceData.IterationCount; layerIndex++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var layerNumber = layerIndex + 1;
            var layerTop = sliceData.StartLayer + (layerIndex + 1) * sliceData.StepSize;
            if (!sessionSet.ProfilePP.SliceToFullHeight
                && layerTop > sliceData.MaxHeight + sliceData.StepSize / ConstantProvider.GetConstant(5))
            {
                break;
            }

            var layerSessionSet = sliceData.SessionResolver(layerTop);
            var layerBase = sliceData.ScaleFactor * layerIndex + sliceData.Offset;
            foreach (var entry in GetOrderedEntries(sliceData, layerSessionSet))
            {
                cancellationToken.ThrowIfCancellationRequested();
                AddEntryLayer(sliceData, layers, entry, layerBase, layerNumber);
            }
        }
    }

    /// <summary>
    /// Without bottom edge, every entry is kept as is. With it, layers numbered below LayerCount
    /// keep only entries that carry a first or third flag, unchanged. From LayerCount on, only
    /// entries with a first flag survive, reduced to FirstEntry plus FullLayer if present. Example:
    /// FirstEntry|FourthEntry|FullLayer becomes FirstEntry|FullLayer, and SecondEntry|FullLayer is
    /// dropped.
    /// </summary>
    private static void AddEntryLayer(LayerSliceContext sliceData, List<LayerData> layers, KeyValuePair<double, LayerEntity> entry, double layerBase, int layerNumber)
    {
        var height = layerBase + entry.Key;
        // The int cast truncates toward zero, so a height a hair below a micron boundary through
        // floating-point error resolves one micron lower.
        var heightInMicrons = (int)(height * 1000);
        var sessionSet = sliceData.SessionResolver(heightInMicrons);
        if (!sliceData.UseBottomEdge)
        {
            layers.Add(new LayerData { Height = height, LayerEntity = entry.Value, SessionSet = sessionSet });
            return;
        }

        var isFullLayer = (entry.Value & LayerEntity.FullLayer) != 0;
        var hasFirstEntry = (entry.Value & LayerEntity.FirstEntry) != 0;
        var hasThirdEntry = (entry.Value & LayerEntity.ThirdEntry) != 0;
        if (layerNumber < sliceData.LayerCount)
        {
            if (hasFirstEntry || hasThirdEntry)
            {
                layers.Add(new LayerData { Height = height, LayerEntity = entry.Value, SessionSet = sessionSet });
            }
            return;
        }

        if (!hasFirstEntry)
        {
            return;
        }

        var entity = LayerEntity.FirstEntry;
        if (isFullLayer)
        {
            entity |= LayerEntity.FullLayer;
        }
        layers.Add(new LayerData { Height = height, LayerEntity = entity, SessionSet = sessionSet });
    }

    /// <summary>
    /// Walks TotalLayers positions, with the same early stop as the uniform generator. With a layer
    /// count, index LayerCount - 1 receives the end-band entries and every other index gets regular
    /// entries. Without a layer count, index 0 is skipped because the base layer already covers it.
    /// </summary>
    private static void GenerateVariableLayers(LayerSliceContext sliceData, SessionSet sessionSet, List<LayerData> layers, CancellationToken cancellationToken)
    {
        for (var layerIndex = 0; layerIndex < sliceData.TotalLayers; layerIndex++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var (layerTop, layerBase) = GetLayerPosition(sliceData, layerIndex);
            var layerSessionSet = sliceData.SessionResolver(layerTop);
            if (!sessionSet.ProfilePP.SliceToFullHeight
                && layerTop > sliceData.MaxHeight + sliceData.StepSize / ConstantProvider.GetConstant(5))
            {
                break;
            }

            if (sliceData.LayerCount != 0)
            {
                if (layerIndex != sliceData.LayerCount - 1)
                {
                    AddLayerEntries(sliceData, layers, layerSessionSet, layerBase, cancellationToken);
                }
                else
                {
                    AddFinalLayerEntries(sliceData, layers, layerSessionSet, layerBase, layerTop, cancellationToken);
                }
            }
            else if (layerIndex > 0)
            {
                AddLayerEntries(sliceData, layers, layerSessionSet, layerBase, cancellationToken);
            }
        }
    }

    /// <summary>
    /// Returns the top in microns and the base in model units. Indices above the layer count minus
    /// a preset constant add EndLayer to the top and multiply by the index rather than index + 1.
    /// Bases past the final layer index add EndOffset and use one step less. Example: LayerCount 3,
    /// Offset 0, ScaleFactor 0.3 and EndOffset 0.6 put index 2 at 0.6 and index 3 at 0.6 + 0.6 =
    /// 1.2. With LayerCount 0 every index takes the second form, so index 1 starts at Offset +
    /// EndOffset.
    /// </summary>
    private static (double layerTop, double layerBase) GetLayerPosition(LayerSliceContext sliceData, int layerIndex)
    {
        var layerCount = sliceData.LayerCount;
        double layerTop;
        if (layerIndex > layerCount - ConstantProvider.GetConstant(5))
        {
            layerTop = sliceData.StartLayer + sliceData.EndLayer + layerIndex * sliceData.StepSize;
        }
        else
        {
            layerTop = sliceData.StartLayer + (layerIndex + 1) * sliceData.StepSize;
        }

        var layerBase = layerIndex <= layerCount - 1
            ? sliceData.Offset + layerIndex * sliceData.ScaleFactor
            : sliceData.Offset + sliceData.EndOffset + (layerIndex - 1) * sliceData.ScaleFactor;
        return (layerTop, layerBase);
    }

    /// <summary>
    /// The passed session set only decides which entries exist. Each record then resolves its
    /// session set at its own truncated micron height.
    /// </summary>
    private static void AddLayerEntries(LayerSliceContext sliceData, List<LayerData> layers, SessionSet sessionSet, double layerBase, CancellationToken cancellationToken)
    {
        foreach (var entry in GetOrderedEntries(sliceData, sessionSet))
        {
            cancellationToken.ThrowIfCancellationRequested();

            var height = layerBase + entry.Key;
            var heightInMicrons = (int)(height * 1000);
            layers.Add(new LayerData
            {
                Height = height,
                LayerEntity = entry.Value,
                SessionSet = sliceData.SessionResolver(heightInMicrons)
            });
        }
    }

    /// <summary>
    /// Emits the end-band entries in ascending offset order, adding ExtraEntry from the entry that
    /// carries FullLayer onward. For first, second and third entries, spacing is the offset in
    /// microns minus the previous offset of the same kind, starting from 0 at the layer base.
    /// Entries that lack that kind get null. Example: first-entry samples at 0.125, 0.25, 0.375 and
    /// 0.5 each get a spacing of 125.
    /// </summary>
    private static void AddFinalLayerEntries(LayerSliceContext sliceData, List<LayerData> layers, SessionSet sessionSet, double layerBase, double layerTop, CancellationToken cancellationToken)
    {
        var entries = GetOrderedEndEntries(sliceData, sessionSet);
        var fullLayerReached = false;
        var lastFirstEntry = 0;
        var lastSecondEntry = 0;
        var lastThirdEntry = 0;
        foreach (var entry in entries)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var height = layerBase + entry.Key;
            var heightInMicrons = (int)(height * 1000);
            // Convert.ToInt32 rounds to the nearest integer, ties to even, so offsets built from
            // micron samples map back to the same micron instead of being truncated.
            var entryOffset = Convert.ToInt32(entry.Key * 1000);
            if ((entry.Value & LayerEntity.FullLayer) != 0)
            {
                fullLayerReached = true;
            }

            var entity = entry.Value;
            if (fullLayerReached)
            {
                entity |= LayerEntity.ExtraEntry;
            }

            int? firstEntrySpacing = null;
            if ((entry.Value & LayerEntity.FirstEntry) != 0)
            {
                firstEntrySpacing = entryOffset - lastFirstEntry;
                lastFirstEntry = entryOffset;
            }

            int? secondEntrySpacing = null;
            if ((entry.Value & LayerEntity.SecondEntry) != 0)
            {
                secondEntrySpacing = entryOffset - lastSecondEntry;
                lastSecondEntry = entryOffset;
            }

            int? thirdEntrySpacing = null;
            if ((entry.Value & LayerEntity.ThirdEntry) != 0)
            {
                thirdEntrySpacing = entryOffset - lastThirdEntry;
                lastThirdEntry = entryOffset;
            }

            layers.Add(new LayerData
            {
                Height = height,
                LayerEntity = entity,
                SessionSet = sliceData.SessionResolver(heightInMicrons),
                FirstEntrySpacing = firstEntrySpacing,
                SecondEntrySpacing = secondEntrySpacing,
                ThirdEntrySpacing = thirdEntrySpacing
            });
        }

        // A closing full layer at layerTop, converted from microns to model units, is added only
        // when no emitted entry carried FullLayer.
        if (!fullLayerReached)
        {
            layers.Add(CreateFinalLayer(sliceData, sessionSet, layerTop / 1000));
        }
    }

    /// <summary>
    /// The closing layer carries every enabled entry flag plus FullLayer and uses the passed
    /// session set rather than resolving one for its height.
    /// </summary>
    private static LayerData CreateFinalLayer(LayerSliceContext sliceData, SessionSet sessionSet, double height)
    {
        return new LayerData
        {
            Height = height,
            LayerEntity = GetEnabledEntries(sessionSet) | LayerEntity.FullLayer,
            SessionSet = sessionSet
        };
    }

    /// <summary>
    /// Sorting by offset makes sub-layers come out bottom to top. When enabled, the extra entry is
    /// a single step at the full layer height. It fills both extra slots, and ORing the same flag
    /// twice changes nothing.
    /// </summary>
    private static IOrderedEnumerable<KeyValuePair<double, LayerEntity>> GetOrderedEntries(LayerSliceContext sliceData, SessionSet sessionSet)
    {
        var extraEntry = CreateEntryOption(sessionSet.ProfilePP.UseExtraEntry, 1);
        var entries = BuildEntryMap(sliceData.ScaleFactor, sliceData.FirstEntryOption, sliceData.SecondEntryOption, extraEntry, sliceData.ThirdEntryOption, extraEntry, sliceData.FourthEntryOption);
        return entries.OrderBy(entry => entry.Key);
    }

    /// <summary>
    /// Works like GetOrderedEntries, but for the end band, whose offsets span EndOffset rather than
    /// one layer height.
    /// </summary>
    private static IOrderedEnumerable<KeyValuePair<double, LayerEntity>> GetOrderedEndEntries(LayerSliceContext sliceData, SessionSet sessionSet)
    {
        var extraEntry = CreateEntryOption(sessionSet.ProfilePP.UseExtraEntry, 1);
        var entries = BuildEndEntryMap(sliceData.ScaleFactor, sliceData.EndOffset, sliceData.FirstEntryOption, sliceData.SecondEntryOption, extraEntry, sliceData.ThirdEntryOption, extraEntry, sliceData.FourthEntryOption);
        return entries.OrderBy(entry => entry.Key);
    }

    /// <summary>
    /// Maps each sub-layer offset within one layer to the OR of every entry kind that lands there.
    /// An enabled option with count n adds offsets layerHeight * k / n for k = 1..n, rounded to a
    /// preset number of digits so equal offsets from different options share one key. A count of 0
    /// adds nothing. Example: layerHeight 0.3 with first count 3 and second count 2 gives 0.1
    /// First, 0.15 Second, 0.2 First and 0.3 First|Second|FullLayer.
    /// </summary>
    private static Dictionary<double, LayerEntity> BuildEntryMap(double layerHeight, KeyValuePair<bool, int> firstEntry, KeyValuePair<bool, int> secondEntry, KeyValuePair<bool, int> extraEntry, KeyValuePair<bool, int> thirdEntry, KeyValuePair<bool, int> secondExtraEntry, KeyValuePair<bool, int> fourthEntry)
    {
        var entries = new Dictionary<double, LayerEntity>();

        void AddEntry(double height, LayerEntity entity)
        {
            entries[height] = entries.TryGetValue(height, out var existing) ? existing | entity : entity;
        }

        void AddSteps(KeyValuePair<bool, int> option, LayerEntity entity)
        {
            if (!option.Key)
            {
                return;
            }

            var stepHeight = layerHeight / option.Value;
            for (var step = 1; step <= option.Value; step++)
            {
                AddEntry(Math.Round(stepHeight * step, ConstantProvider.GetConstant(12)), entity);
            }
        }

        AddSteps(firstEntry, LayerEntity.FirstEntry);
        AddSteps(secondEntry, LayerEntity.SecondEntry);
        AddSteps(extraEntry, LayerEntity.ExtraEntry);
        AddSteps(secondExtraEntry, LayerEntity.ExtraEntry);
        AddSteps(thirdEntry, LayerEntity.ThirdEntry);
        AddSteps(fourthEntry, LayerEntity.FourthEntry);

        // The compound assignment reads the key first, so some enabled option must have produced
        // an entry at exactly layerHeight, or KeyNotFoundException is thrown.
        entries[layerHeight] |= LayerEntity.FullLayer;
        return entries;
    }

    /// <summary>
    /// Maps end-band offsets to entry kinds. First, second and third entries use micron samples
    /// spread evenly across endOffset. Fourth entries use whole steps of layerHeight / count that
    /// fit inside endOffset. FullLayer sits at endOffset rounded to a micron. Example: endOffset
    /// 0.6, layerHeight 0.3 and fourth count 2 give fourth entries at 0.15, 0.3, 0.45 and 0.6.
    /// </summary>
    private static Dictionary<double, LayerEntity> BuildEndEntryMap(double layerHeight, double endOffset, KeyValuePair<bool, int> firstEntry, KeyValuePair<bool, int> secondEntry, KeyValuePair<bool, int> extraEntry, KeyValuePair<bool, int> thirdEntry, KeyValuePair<bool, int> secondExtraEntry, KeyValuePair<bool, int> fourthEntry)
    {
        var entries = new Dictionary<double, LayerEntity>();

        void AddEntry(double height, LayerEntity entity)
        {
            entries[height] = entries.TryGetValue(height, out var existing) ? existing | entity : entity;
        }

        void AddSamples(KeyValuePair<bool, int> option, LayerEntity entity)
        {
            if (!option.Key)
            {
                return;
            }

            var stepHeight = layerHeight / option.Value;
            foreach (var sample in ComputeSampleIndices(endOffset, layerHeight, stepHeight))
            {
                AddEntry(sample / 1000d, entity);
            }
        }

        AddSamples(firstEntry, LayerEntity.FirstEntry);
        AddSamples(secondEntry, LayerEntity.SecondEntry);
        AddSamples(thirdEntry, LayerEntity.ThirdEntry);

        if (fourthEntry.Key)
        {
            var stepHeight = layerHeight / fourthEntry.Value;
            // Floor keeps fourth entries inside endOffset, dropping any partial final step.
            var stepCount = Math.Floor(endOffset / stepHeight);
            for (var step = 1; step <= stepCount; step++)
            {
                AddEntry(Math.Round(stepHeight * step, ConstantProvider.GetConstant(12)), LayerEntity.FourthEntry);
            }
        }

        AddEntry(Convert.ToInt32(endOffset * 1000) / 1000d, LayerEntity.FullLayer);
        return entries;
    }

    /// <summary>
    /// Splits length into evenly spaced integer samples in microns. The sample count is the step
    /// count times the sub-steps per step, both found by integer ceiling division. Inputs are first
    /// rounded to whole microns, and any non-positive value yields an empty array. Example: length
    /// 0.5, step 0.3 and sub-step 0.15 give 2 steps of 2 sub-steps, so 4 samples at 125, 250, 375
    /// and 500. Samples are spread across the length, not placed on sub-step multiples.
    /// </summary>
    internal static IReadOnlyList<int> ComputeSampleIndices(double length, double stepSize, double subStepSize)
    {
        var lengthInMicrons = Convert.ToInt32(length * 1000);
        var stepInMicrons = Convert.ToInt32(stepSize * 1000);
        var subStepInMicrons = Convert.ToInt32(subStepSize * 1000);
        if (lengthInMicrons <= 0 || stepInMicrons <= 0 || subStepInMicrons <= 0)
        {
            return Array.Empty<int>();
        }

        var stepCount = (lengthInMicrons + stepInMicrons - 1) / stepInMicrons;
        var subStepsPerStep = (stepInMicrons + subStepInMicrons - 1) / subStepInMicrons;
        var sampleCount = stepCount * subStepsPerStep;
        var samples = new int[sampleCount];
        for (var sample = 1; sample <= sampleCount; sample++)
        {
            samples[sample - 1] = Convert.ToInt32((double)lengthInMicrons * sample / sampleCount);
        }
        // The last sample is pinned to the full length so rounding cannot leave the end short.
        samples[sampleCount - 1] = lengthInMicrons;
        return samples;
    }
    #endregion

    #region Island Expansion
    /// <summary>
    /// Treats the first polygon of each island as its outline and the rest as holes. It offsets the
    /// outline by outerExpansion and the holes by holesExpansion, then subtracts the offset holes
    /// from the outline. An island whose offset outline comes back empty is dropped together with
    /// its holes. Surviving polygons are pooled and regrouped by ToIslands, so the output grouping
    /// is recomputed rather than kept from the input.
    /// </summary>
    public static List<List<List<ScaledPoint>>> ProcessIslandExpansion(List<List<List<ScaledPoint>>> islands, int outerExpansion = 0, int holesExpansion = 0)
    {
        // With no expansion the input list itself is returned, so changes made through the result
        // also show in the caller's list.
        if (outerExpansion == 0 && holesExpansion == 0)
        {
            return islands;
        }

        var expandedPolygons = new List<List<ScaledPoint>>();
        foreach (var island in islands)
        {
            var islandPolygons = new List<List<ScaledPoint>>();
            if (outerExpansion != 0)
            {
                var expandedOutline = island[0].Offset(outerExpansion, ConstantProvider.GetConstant(2), false);
                if (!SafeListExtension.TrueAny(expandedOutline))
                {
                    continue;
                }
                islandPolygons.AddRange(expandedOutline);
            }
            else
            {
                islandPolygons.Add(island[0]);
            }

            if (holesExpansion != 0)
            {
                var expandedHoles = island.Skip(1).ToList().Offset(holesExpansion, ConstantProvider.GetConstant(2), false);
                islandPolygons = PolygonHelper.MakeAHugeMess<List<ScaledPoint>>(islandPolygons.Difference(expandedHoles, ConstantProvider.GetConstant(2), false, false));
            }
            else
            {
                islandPolygons.AddRange(island.Skip(1));
            }

            expandedPolygons.AddRange(islandPolygons);
        }

        return expandedPolygons.ToIslands();
    }
    #endregion

    #region Nested Data Containers
    /// <summary>
    /// Carries one slicing run's parameters between the layer generators, filled by GetSlicedData
    /// and then only read.
    /// </summary>
    internal sealed class LayerSliceContext
    {
        /// <summary>
        /// Holds the profile's layer height in model units; the generators step layer bases by it.
        /// </summary>
        public double ScaleFactor;
        public int StepSize;
        public double Offset;
        public int StartLayer;
        public double EndOffset;
        public int EndLayer;
        public bool HasTopSkin;
        public bool IsInverted;
        public bool UseBottomEdge;
        public int LayerCount;
        public int MaxHeight;
        public int IterationCount;
        public int TotalLayers;
        /// <summary>
        /// Key means enabled and Value is the number of subdivisions per layer height.
        /// </summary>
        public KeyValuePair<bool, int> FirstEntryOption;
        public KeyValuePair<bool, int> SecondEntryOption;
        public KeyValuePair<bool, int> ThirdEntryOption;
        public KeyValuePair<bool, int> FourthEntryOption;
        /// <summary>
        /// Takes a height in microns and returns the session set that applies there.
        /// </summary>
        public Func<double, SessionSet> SessionResolver;
    }
    #endregion
}
