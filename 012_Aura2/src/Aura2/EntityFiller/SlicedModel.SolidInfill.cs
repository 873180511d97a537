/*
 * Fills the solid regions of each sliced micro layer with skin patterns. GenerateSolidInfillAsync
 * regroups all micro layers by their Layer value and hands the groups to ProcessLayerGroups. That
 * method fills groups in parallel and the layers within a group in sequence. Each parallel work
 * item builds its own seven SolidSkinConfig objects from the current session settings and passes
 * them to FillEntity, which skips raft layers and otherwise dispatches to a macro or regular
 * routine. Those routines run up to seven Infill passes, each gated by an area flag on the layer,
 * and signal a GenerationStage to the GenerationService after each pass in a fixed order.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Slicer;
using Clipper2Lib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    /// <summary>
    /// Asynchronously generates solid infill patterns for the layers of the model.
    /// </summary>
    public async Task GenerateSolidInfillAsync(Dictionary<int, List<List<List<ScaledPoint>>>>? areasInset0, GenerationService generationData,
        CancellationToken token = default)
    {
        // layerGroups is flattened into one array so that layers from every group can be regrouped
        // by their Layer value.
        var micro = layerGroups.Flatten().ToArray();

        // Each group becomes one work item, so all micro layers sharing a Layer value are filled
        // by one thread, in their flattened order. Nothing is awaited, so all filling completes
        // before the method returns, and exceptions, including cancellation, are carried by the
        // returned task.
        ProcessLayerGroups(micro.GroupBy(x => x.Layer).Select(x => x.ToList()).ToArray(), generationData, token);
    }
    
    /// <summary>
    /// Runs one work item per group on up to ProcessorCount threads. The load-balancing partitioner
    /// hands out items dynamically, which suits groups of uneven size. A cancelled token stops new
    /// items from starting and makes Parallel.ForEach throw OperationCanceledException.
    /// </summary>
    private void ProcessLayerGroups(List<MicroLayerBase>[] layers, GenerationService generationData, CancellationToken token)
    {
        Parallel.ForEach(Partitioner.Create(layers, loadBalance: true), new ParallelOptions
        {
            MaxDegreeOfParallelism = Environment.ProcessorCount,
            CancellationToken = token
        }, micro =>
        {
            // The seven configs are built fresh inside each work item, so threads never share a
            // config instance and each one reads the session settings anew. FillEntity takes them
            // by position as settings through settings6.
            SolidSkinConfig? solidTopSkinLayer = BuildBaseSkinConfig();
            SolidSkinConfig? solidSkinLayer = BuildTopSkinConfig();
            SolidSkinConfig? solidInfillLayer = BuildBottomSkinConfig();
            SolidSkinConfig? solidOverhangLayer = BuildInnerSkinConfig();
            SolidSkinConfig? interfaceTopSkinLayer = BuildOuterSkinConfig();
            SolidSkinConfig? interfaceBottomSkinLayer = BuildSupportSkinConfig();
            SolidSkinConfig? interfaceBridgeLayer = BuildRaftSkinConfig();

            // Cancellation is checked before each layer, so a long group can stop partway through.
            foreach (var microLayerBase in micro)
            {
                token.ThrowIfCancellationRequested();
                // Layers filled this way get an empty region list and -1 for both index arguments.
                FillEntity(microLayerBase, [], -1, -1, solidTopSkinLayer, solidSkinLayer, solidInfillLayer,
                    solidOverhangLayer, interfaceTopSkinLayer, interfaceBottomSkinLayer, interfaceBridgeLayer,
                    generationData);
            }
        });
    }

    /// <summary>
    /// Pairs each micro layer with a region list from areas and with the LayerIndex of the first
    /// source layer and the first target layer in its group. The result has one entry per layer of
    /// every group, in group order. AllMicroLayers.Count is used only as the initial capacity.
    /// </summary>
    private LayerEntityInfo[] BuildLayerEntities(IReadOnlyDictionary<int, List<List<List<ScaledPoint>>>> areas, CancellationToken token)
    {
        var entities = new List<LayerEntityInfo>(AllMicroLayers.Count);
        // regionKey persists across groups and starts at -1, so every layer before the first
        // support base layer looks up key -1.
        var regionKey = -1;

        foreach (var group in layerGroups)
        {
            token.ThrowIfCancellationRequested();

            // Set to -1 when no layer in the group satisfies IsSourceLayer; the target lookup
            // below falls back to -1 the same way.
            var first = group.FirstOrDefault(IsSourceLayer);
            var firstIndex = first == null ? -1 : first.LayerIndex;

            var last = group.FirstOrDefault(IsTargetLayer);
            var lastIndex = last == null ? -1 : last.LayerIndex;

            foreach (var layer in group)
            {
                token.ThrowIfCancellationRequested();
                // A key that is absent from areas yields null regions rather than throwing.
                var regions = areas.TryGetValue(regionKey, out var found) ? found : null;
                entities.Add(new LayerEntityInfo(layer, regions, firstIndex, lastIndex));

                // The key is updated only after the current layer is added, so a layer flagged
                // both Support and SupportBase still takes the previous key, and only later layers
                // use its Id. Example: a support base layer with Id 5 followed by a layer with Id
                // 6 receive areas[-1] and areas[5] respectively, or null where a key is missing.
                if (layer.MacroType.HasFlag(LayerEntity.Support) && layer.MacroType.HasFlag(LayerEntity.SupportBase))
                {
                    regionKey = layer.Id;
                }
            }
        }

        return entities.ToArray();
    }

    /// <summary>
    /// Has the same parallel shape as ProcessLayerGroups but uses one work item per entity, so
    /// layers of one group may be filled concurrently. A single caller-supplied set of configs is
    /// read by all threads, and each entity's regions and indices are passed straight through to
    /// FillEntity.
    /// </summary>
    private void ProcessEntitiesParallel(LayerEntityInfo[] entities, SolidSkinConfig settings, SolidSkinConfig settings1,
        SolidSkinConfig settings2, SolidSkinConfig settings3, SolidSkinConfig settings4, SolidSkinConfig settings5,
        SolidSkinConfig settings6, GenerationService generationData, CancellationToken token)
    {
        Parallel.ForEach(Partitioner.Create(entities, loadBalance: true), new ParallelOptions
        {
            MaxDegreeOfParallelism = Environment.ProcessorCount,
            CancellationToken = token
        }, entity =>
        {
            token.ThrowIfCancellationRequested();
            FillEntity(entity.Layer, entity.Regions, entity.FirstIndex, entity.LastIndex, settings, settings1,
                settings2, settings3, settings4, settings5, settings6, generationData);
        });
    }
    
    /// <summary>
    /// Each Build method copies one settings family into a new SolidSkinConfig: pattern, angle
    /// increment, overlap, minimum occurrence, flow-weighted extrusion amount, layer-to-layer
    /// overlap, extra offset and scaled width. This builder, BuildBottomSkinConfig,
    /// BuildOuterSkinConfig and BuildSupportSkinConfig fix Overlap at 0 instead of reading a
    /// setting.
    /// </summary>
    private SolidSkinConfig BuildBaseSkinConfig()
    {
        SolidSkinConfig regularLayer = new();
        regularLayer.SolidInfillType = sessionSet.GetSettings().SolidRegularPattern;
        regularLayer.AngleIncrement = sessionSet.GetSettings().SolidRegularPatternAngleIncrement;
        regularLayer.Overlap = 0;
        regularLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidRegularMinimumOccurrenceMm;
        // The width is scaled, multiplied by the flow, and truncated to a long by ScaleToLong.
        regularLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidRegularExtrusionWidth, sessionSet.GetSettings().SolidRegularFlow);
        regularLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidRegularLayerOverlapBetweenInfillLayerMm;
        regularLayer.ExtraOffset = sessionSet.GetSettings().SolidRegularExtraOffset;
        regularLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidRegularExtrusionWidth);
        return regularLayer;
    }
    
    /// <summary>
    /// Reads the SolidIterative settings family, including its own layer overlap.
    /// </summary>
    private SolidSkinConfig BuildTopSkinConfig()
    {
        SolidSkinConfig iterativeLayer = new();
        iterativeLayer.SolidInfillType = sessionSet.GetSettings().SolidIterativePattern;
        iterativeLayer.AngleIncrement = sessionSet.GetSettings().SolidIterativePatternAngleIncrement;
        iterativeLayer.Overlap = sessionSet.GetSettings().SolidIterativeLayerOverlap;
        iterativeLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidIterativeMinimumOccurrenceMm;
        iterativeLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidIterativeExtrusionWidth, sessionSet.GetSettings().SolidIterativeFlow);
        iterativeLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidIterativeLayerOverlapBetweenInfillLayerMm;
        iterativeLayer.ExtraOffset = sessionSet.GetSettings().SolidIterativeExtraOffset;
        iterativeLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidIterativeExtrusionWidth);
        return iterativeLayer;
    }
    
    /// <summary>
    /// Reads the SolidInfill settings family.
    /// </summary>
    private SolidSkinConfig BuildBottomSkinConfig()
    {
        SolidSkinConfig solidInfillLayer = new();
        solidInfillLayer.SolidInfillType = sessionSet.GetSettings().SolidInfillPattern;
        solidInfillLayer.AngleIncrement = sessionSet.GetSettings().SolidInfillPatternAngleIncrement;
        solidInfillLayer.Overlap = 0;
        solidInfillLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidInfillMinimumOccurrenceMm;
        solidInfillLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidInfillExtrusionWidth, sessionSet.GetSettings().SolidInfillFlow);
        solidInfillLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidInfillLayerOverlapBetweenInfillLayerMm;
        solidInfillLayer.ExtraOffset = sessionSet.GetSettings().SolidInfillExtraOffset;
        solidInfillLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInfillExtrusionWidth);
        return solidInfillLayer;
    }
    
    /// <summary>
    /// Reads the SolidOverhang settings family, including its own layer overlap.
    /// </summary>
    private SolidSkinConfig BuildInnerSkinConfig()
    {
        SolidSkinConfig solidOverhangLayer = new();
        solidOverhangLayer.SolidInfillType = sessionSet.GetSettings().SolidOverhangPattern;
        solidOverhangLayer.AngleIncrement = sessionSet.GetSettings().SolidOverhangPatternAngleIncrement;
        solidOverhangLayer.Overlap = sessionSet.GetSettings().SolidOverhangLayerOverlap;
        solidOverhangLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidOverhangMinimumOccurrenceMm;
        solidOverhangLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidOverhangExtrusionWidth, sessionSet.GetSettings().SolidOverhangFlow);
        solidOverhangLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidOverhangLayerOverlapBetweenInfillLayerMm;
        solidOverhangLayer.ExtraOffset = sessionSet.GetSettings().SolidOverhangExtraOffset;
        solidOverhangLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidOverhangExtrusionWidth);
        return solidOverhangLayer;
    }
    
    /// <summary>
    /// Reads the SolidInterfaceTop settings family.
    /// </summary>
    private SolidSkinConfig BuildOuterSkinConfig()
    {
        SolidSkinConfig solidInfillLayer = new();
        solidInfillLayer.SolidInfillType = sessionSet.GetSettings().SolidInterfaceTopPattern;
        solidInfillLayer.AngleIncrement = sessionSet.GetSettings().SolidInterfaceTopPatternAngleIncrement;
        solidInfillLayer.Overlap = 0;
        solidInfillLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidInterfaceTopMinimumOccurrenceMm;
        solidInfillLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidInterfaceTopExtrusionWidth, sessionSet.GetSettings().SolidInterfaceTopFlow);
        solidInfillLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidInterfaceTopLayerOverlapBetweenInfillLayerMm;
        solidInfillLayer.ExtraOffset = sessionSet.GetSettings().SolidInterfaceTopExtraOffset;
        solidInfillLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInterfaceTopExtrusionWidth);
        return solidInfillLayer;
    }
    
    /// <summary>
    /// Reads the SolidInterfaceBottom settings family.
    /// </summary>
    private SolidSkinConfig BuildSupportSkinConfig()
    {
        SolidSkinConfig solidInfillLayer = new();
        solidInfillLayer.SolidInfillType = sessionSet.GetSettings().SolidInterfaceBottomPattern;
        solidInfillLayer.AngleIncrement = sessionSet.GetSettings().SolidInterfaceBottomPatternAngleIncrement;
        solidInfillLayer.Overlap = 0;
        solidInfillLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidInterfaceBottomMinimumOccurrenceMm;
        solidInfillLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidInterfaceBottomExtrusionWidth, sessionSet.GetSettings().SolidInterfaceBottomFlow);
        solidInfillLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidInterfaceBottomLayerOverlapBetweenInfillLayerMm;
        solidInfillLayer.ExtraOffset = sessionSet.GetSettings().SolidInterfaceBottomExtraOffset;
        solidInfillLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInterfaceBottomExtrusionWidth);
        return solidInfillLayer;
    }
    
    private SolidSkinConfig BuildRaftSkinConfig()
    {
        SolidSkinConfig solidInfillLayer = new();
        solidInfillLayer.SolidInfillType = sessionSet.GetSettings().SolidInterfaceBridgePattern;
        solidInfillLayer.AngleIncrement = sessionSet.GetSettings().SolidInterfaceBridgePatternAngleIncrement;
        solidInfillLayer.Overlap = sessionSet.GetSettings().SolidInterfaceBridgeLayerOverlap;
        solidInfillLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidInterfaceBridgeMinimumOccurrenceMm;
        // Performs the same computation as ScaleToLong, written inline.
        solidInfillLayer.ExtrusionAmount = (long)(SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInterfaceBridgeExtrusionWidth) * sessionSet.GetSettings().SolidInterfaceBridgeFlow);
        solidInfillLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidInterfaceBridgeLayerOverlapBetweenInfillLayerMm;
        solidInfillLayer.ExtraOffset = sessionSet.GetSettings().SolidInterfaceBridgeExtraOffset;
        solidInfillLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInterfaceBridgeExtrusionWidth);
        return solidInfillLayer;
    }
    
    private SolidSkinConfig BuildFallbackSkinConfig()
    {
        SolidSkinConfig solidInfillExtensionLayer = new();
        // The pattern is fixed to Rectilinear whatever the settings hold; every other field comes
        // from the SolidInfillExtension family.
        solidInfillExtensionLayer.SolidInfillType = SolidInfillType.Rectilinear;
        solidInfillExtensionLayer.AngleIncrement = sessionSet.GetSettings().SolidInfillExtensionPatternAngleIncrement;
        solidInfillExtensionLayer.Overlap = sessionSet.GetSettings().SolidInfillExtensionLayerOverlap;
        solidInfillExtensionLayer.MinimumOccurrenceMm = sessionSet.GetSettings().SolidInfillExtensionMinimumOccurrenceMm;
        solidInfillExtensionLayer.ExtrusionAmount = ScaleToLong(sessionSet.GetSettings().SolidInfillExtensionExtrusionWidth, sessionSet.GetSettings().SolidInfillExtensionFlow);
        solidInfillExtensionLayer.OverlapBetweenInfillLayerMm = sessionSet.GetSettings().SolidInfillExtensionLayerOverlapBetweenInfillLayerMm;
        solidInfillExtensionLayer.ExtraOffset = sessionSet.GetSettings().SolidInfillExtensionExtraOffset;
        solidInfillExtensionLayer.ExtrusionWidth = SingletonHolder3365.ToScaled(sessionSet.GetSettings().SolidInfillExtensionExtrusionWidth);

        return solidInfillExtensionLayer;
    }

    /// <summary>
    /// The cast truncates toward zero and does not round. For example, if ToScaled returned 400 and
    /// factor were 0.95, the result would be 380; with a factor of 0.999, 399.6 becomes 399.
    /// </summary>
    private static long ScaleToLong(double value, double factor)
    {
        return (long)(SingletonHolder3365.ToScaled(value) * factor);
    }

    /// <summary>
    /// Computes added coords for each layer in AllMicroLayers in order and throws at the first
    /// layer whose KnowAddedCoords is still false afterwards. Layers processed before that one keep
    /// their computed state. Cancellation is checked before each layer.
    /// </summary>
    private void EnsureLayersValid(CancellationToken token)
    {
        foreach (var microLayerBase in AllMicroLayers)
        {
            token.ThrowIfCancellationRequested();
            microLayerBase.CalculateAddedCoords();
            
            if (!microLayerBase.KnowAddedCoords)
            {
                throw new InvalidOperationException("At least one layer is not by coords calc");
            }
        }
    }
    
    /// <summary>
    /// Returns a new empty list when TrueAny finds content in neither input. When only one input
    /// has content, that one is passed to CopyAsScaled. When both do, inset followed by outset is
    /// concatenated into a new list and passed to CreateScaledPolygons.
    /// </summary>
    private static List<List<List<ScaledPoint>>> MergeRegions(List<List<List<ScaledPoint>>> inset, List<List<List<ScaledPoint>>> outset)
    {
        var hasA = inset.TrueAny();
        var hasB = outset.TrueAny();

        if (!hasA)
        {
            if (!hasB)
            {
                return [];
            }

            return CopyAsScaled(outset);
        }

        if (!hasB)
        {
            return CopyAsScaled(inset);
        }

        return CreateScaledPolygons(inset.Concat(outset).ToList());
    }

    /// <summary>
    /// A layer that is not a raft and is neither a MicroLayerMacro nor a MicroLayerRegular falls
    /// through both type checks, so it gets no fill and signals no stage.
    /// </summary>
    private void FillEntity(MicroLayerBase layer, IReadOnlyList<List<List<ScaledPoint>>> insetaA0, int layerIndex,
        int layerIteration, SolidSkinConfig? settings, SolidSkinConfig? settings1, SolidSkinConfig? settings2, SolidSkinConfig? settings3, SolidSkinConfig? settings4,
        SolidSkinConfig? settings5, SolidSkinConfig? settings6, GenerationService generationData)
    {
        // Layers flagged Raft get no fill. They mark every GenerationStage value through
        // GenerateInfillDependencies and return without infilling, so any stage gating below
        // never applies to them.
        if (layer.MacroType.HasFlag(LayerEntity.Raft))
        {
            // Enum.GetValues returns values sorted by their underlying value, so raft layers
            // signal stages in that order, not necessarily the order the fill routines use.
            var values = Enum.GetValues<GenerationStage>();
            foreach (var value in values)
            {
                Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, value);
            }
            return;
        }
        if (layer is MicroLayerMacro macro)
        {
            FillMacroEntity(macro, insetaA0, layerIndex, layerIteration, settings, settings1, settings2, settings3, settings4, settings5, settings6, generationData);
        }
        else if (layer is MicroLayerRegular regular)
        {
            FillRegularEntity(regular, insetaA0, layerIndex, layerIteration, settings, settings1, settings2, settings3, settings4, settings5, settings6, generationData);
        }
    }

    /// <summary>
    /// Runs seven passes, each followed by its stage signal. The signal is sent whether or not the
    /// pass ran, so every stage is signalled exactly once per layer, in the order Normal,
    /// Underfill, NormalSemi, UnderfillSemi, Overhang, Struts, Overfill.
    /// </summary>
    private void FillMacroEntity(MicroLayerMacro macro0, IReadOnlyList<List<List<ScaledPoint>>> inset0, int layerIndex,
        int layerIteration, SolidSkinConfig? settings, SolidSkinConfig? settings1, SolidSkinConfig? settings2, SolidSkinConfig? settings3, SolidSkinConfig? settings4,
        SolidSkinConfig? settings5, SolidSkinConfig? settings6, GenerationService generationData)
    {
        // Unlike FillRegularEntity, this first pass also requires StandardInfillLayer.
        if (macro0.StandardInfillLayer && macro0.SolidTopRegularLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Normal);

        if (macro0.SolidTopIterativeLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings1);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Underfill);

        // Each flag is paired with a config by parameter position; here SolidRegularLayerArea
        // takes settings4. Reordering the arguments at a call site therefore changes which pattern
        // fills which area.
        if (macro0.SolidRegularLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings4);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.NormalSemi);

        // The overhang area takes settings2, the third config passed in.
        if (macro0.SolidOverhangArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings2);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.UnderfillSemi);

        // The top skin area takes settings3.
        if (macro0.SolidTopSkinLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings3);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Overhang);

        // The bottom skin area takes settings5.
        if (macro0.SolidBottomSkinLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings5);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Struts);

        // This last pass has no area check, so every macro layer is filled with settings6.
        Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings6);

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Overfill);
    }

    /// <summary>
    /// Follows the same pass and stage sequence as FillMacroEntity, except that the first pass is
    /// gated only by SolidTopRegularLayerArea. Keep the two routines in step when changing the
    /// order or the config pairing.
    /// </summary>
    private void FillRegularEntity(MicroLayerRegular macro0, IReadOnlyList<List<List<ScaledPoint>>> inset0, int layerIndex,
        int layerIteration, SolidSkinConfig? settings, SolidSkinConfig? settings1, SolidSkinConfig? settings2, SolidSkinConfig? settings3, SolidSkinConfig? settings4,
        SolidSkinConfig? settings5, SolidSkinConfig? settings6, GenerationService generationData)
    {
        if (macro0.SolidTopRegularLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Normal);

        if (macro0.SolidTopIterativeLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings1);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Underfill);

        if (macro0.SolidRegularLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings4);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.NormalSemi);

        if (macro0.SolidOverhangArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings2);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.UnderfillSemi);

        if (macro0.SolidTopSkinLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings3);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Overhang);

        if (macro0.SolidBottomSkinLayerArea)
        {
            Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings5);
        }

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Struts);

        // As in the macro routine, this final pass runs for every regular layer with settings6.
        Slicer.Tools.InfillSolidSkin.Infill(macro0, sessionSet, settings6);

        Slicer.Tools.InfillSolidSkin.GenerateInfillDependencies(generationData, GenerationStage.Overfill);
    }
}
