/*
 * Builds support geometry for a batch of support layers and then fills each model's support
 * layers. FillLayerGroups runs three steps in a fixed order: FillModelPoints resets and computes
 * each layer's model paths, ApplyLayerSettings sizes each supported entry's extent, and
 * FillSupportLayersForSameModel runs once per model. Every step reads the session's OutputSettings
 * and checks the cancellation token inside its loops, so a cancelled run stops with an exception
 * part-way through.
 */
#nullable enable

using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.PostProcessors;
using Aura2.SettingsDB.Models;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Numerics;
using System.Text.Json;
using System.Threading;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Aura2.EntityFiller
{
    public partial class SlicedModelsCollection
    {
        private void FillLayerGroups(List<SupportLayerData> layersToFill, SupportLayerIndex modelList, bool addOffset, bool activateOffset, BoundingBox platformBounds, CancellationToken cancellationToken, Action? onLayerFinishedCallBack = null)
        {
            // Model paths must be filled before the per-model pass, which works on layers these
            // two calls have already changed.
            FillModelPoints(layersToFill, modelList, cancellationToken);
            ApplyLayerSettings(layersToFill, modelList, addOffset, activateOffset, cancellationToken);

            // GroupBy keeps the first-seen order of ModelId values and the original order of
            // layers within each group, so each model gets exactly one call with its layers in
            // input order.
            foreach (var layers in layersToFill.GroupBy(q => q.ModelId)) //start foreach grouped same model
            {
                cancellationToken.ThrowIfCancellationRequested();
                FillSupportLayersForSameModel(layers.ToList(), modelList, addOffset, activateOffset, platformBounds, cancellationToken, onLayerFinishedCallBack);
            }
        }

        private void FillModelPoints(List<SupportLayerData> layersToFill, SupportLayerIndex modelList, CancellationToken cancellationToken)
        {
            List<List<List<ScaledPoint>>>? supportPaths = null;

            // The reset comes before the early return, so every layer leaves this method with a
            // fresh empty list even when no support paths are built.
            foreach (var supportLayerData in layersToFill) // init layerData
            {
                supportLayerData.ModelPaths = new List<List<List<ScaledPoint>>>();
            }

            // Paths are skipped only when support structures are off and the raft layer count is
            // also at or below the configured constant; either condition alone still builds paths.
            if (!sessionSet.OutputSettings.SupportStructures && sessionSet.OutputSettings.SupportRaftLayers <= ConstantProvider.NumericConstants(7)) return;

            // Each layer expands into the supported entries that GetModelLayersToFill reports for
            // it, flattened into one list.
            var collection = layersToFill.SelectMany(modelList.GetModelLayersToFill).ToList();

            // allPolys starts empty for each SupportData.Id, so clipping never reaches across
            // different support layers.
            foreach (var supportLayerModelsGroup in collection.GroupBy(q => q.SupportData.Id)) //start foreach grouped same model
            {

                var allPolys = new List<List<List<ScaledPoint>>>();
                var directPolys = supportLayerModelsGroup.Where(q => q.IsDirect).SelectMany(q => q.DirectLayers).ToList();

                // Only negative entries get support paths; the direct entries in the group serve
                // only as clipping input.
                foreach (var supportEntry in supportLayerModelsGroup.Where(q => q.IsNegative))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var otherPolys = supportLayerModelsGroup.Where(q => q != supportEntry).SelectMany(q => q.NegativeLayers).ToList();

                    supportPaths = BuildSupportPaths(supportEntry.DirectLayers, supportEntry.SupportData, cancellationToken);
                    // Each entry is clipped against the group's direct layers, the other entries'
                    // negative layers and the paths already built in this group. With entries A
                    // then B, A's result excludes B's negative layers, and B's result also
                    // excludes A's finished paths, so the order of the group decides who keeps
                    // shared area.
                    supportPaths = Holder1952.ApplyBooleanArea(supportPaths,
                        Holder1632.Merge(Holder1632.Merge(directPolys, otherPolys, ConstantProvider.GetConstant(0) != 0), allPolys, ConstantProvider.GetConstant(0) != 0),
                        ConstantProvider.GetConstant(3),
                        ConstantProvider.GetConstant(0) != 0,
                        ConstantProvider.GetConstant(0) != 0);
                    supportEntry.SupportPaths = supportPaths;
                    supportEntry.SupportBounds = SingletonHolder5622.Measure(supportPaths);
                    // Results from every negative entry are added to the shared
                    // SupportData.ModelPaths, not replaced.
                    supportEntry.SupportData.ModelPaths = Holder1632.Merge(supportEntry.SupportData.ModelPaths, supportPaths, ConstantProvider.GetConstant(3) != 0);

                    allPolys = Holder1632.Merge(allPolys, supportPaths, ConstantProvider.GetConstant(3) != 0);
                }
            }
        }

        /// <summary>
        /// Merges the micro-layer contours of the layer with its input polygons and offsets them by
        /// SupportGap in scaled units before simplifying. FillWorld then combines these with the
        /// model paths, and the result is cut to sessionSet.PlatformPaths.
        /// </summary>
        private List<List<List<ScaledPoint>>> BuildSupportPaths(List<List<List<ScaledPoint>>> modelPaths, SupportLayerData supportLayerData, CancellationToken cancellationToken)
        {
            var supportPolys = SingletonHolder2865.Simplify(PathClipper3.Offset(
                Holder1632.Merge(CollectMicroLayerContours(supportLayerData.Layer), supportLayerData.InputPolys, ConstantProvider.GetConstant(3) != 0),
                SingletonHolder3365.ToScaled(sessionSet.OutputSettings.SupportGap),
                ConstantProvider.GetConstant(3),
                ConstantProvider.GetConstant(0) != 0));

            // A fixed-offset setting swaps the configured XY distance for a constant.
            var offset = sessionSet.OutputSettings.SupportUseFixedOffset ? ConstantProvider.NumericConstants(54) : sessionSet.OutputSettings.SupportXYDistance;

            return Holder1972.IntersectArea(
                StaticSlot109.FillWorld(modelPaths, supportPolys, offset, sessionSet.OutputSettings.SupportOffset, cancellationToken),
                sessionSet.PlatformPaths);
        }

        private void ApplyLayerSettings(IReadOnlyList<SupportLayerData> layersToFill, SupportLayerIndex modelList, bool addOffset, bool activateOffset, CancellationToken cancellationToken)
        {
            foreach (var supportLayerData in layersToFill) // init layerData
            {
                var supportedLayerData = modelList.GetModelLayersToFill(supportLayerData);

                foreach (var supportedLayer in supportedLayerData)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // Entries with no direct layers get no extent calculation.
                    if (!supportedLayer.DirectLayers.TrueAny())
                        continue;

                    // Negative entries follow addOffset and Direct entries follow activateOffset;
                    // every other kind gets a flag from a constant instead.
                    var useOffset = supportedLayer.Kind switch
                    {
                        SupportKind2.Negative => addOffset,
                        SupportKind2.Direct => activateOffset,
                        SupportKind2.Mask or SupportKind2.Bridge => ConstantProvider.GetConstant(0) != 0,
                        _ => ConstantProvider.GetConstant(3) != 0
                    };

                    // For example, a Raft entry without offset uses SupportOffsetForMask even when
                    // ExtrusionLimit is 0, because only non-raft entries with a zero limit get
                    // SupportOffset.
                    var thickness = useOffset
                        ? sessionSet.OutputSettings.SupportOffsetForNegative
                        : (supportLayerData.ExtrusionLimit == 0 && supportedLayer.Kind != SupportKind2.Raft)
                            ? sessionSet.OutputSettings.SupportOffset
                            : sessionSet.OutputSettings.SupportOffsetForMask;

                    try
                    {
                        ExtentCalculator.Calculate(thickness, supportedLayer.Extent);
                    }
                    catch (ArgumentException ex)
                    {
                        // The rethrow keeps the original exception as the inner one and adds the
                        // thickness, kind, model id and extent to the message, with a
                        // parameter-name string picked by useOffset.
                        throw new ArgumentException($"[Model List] Thickness:{thickness} " +
                        $"Kind:{supportedLayer.Kind} " +
                        $"Id:{supportedLayer.ModelId} " +
                        $"supportedLayer Count:{supportedLayer.Extent}",
                        useOffset ? StringTable.GetFormatString(43699) : StringTable.GetFormatString(43847), ex);
                    }
                }

            }
        }

        /// <summary>
        /// A null sequence counts as empty and null islands are skipped. Island and top segments go
        /// into one list before merging into polygons of the given width.
        /// </summary>
        private static List<List<List<ScaledPoint>>> CollectIslandSegments(IEnumerable<ISupportIsland> islands, int width, CancellationToken cancellationToken)
        {
            // Width is checked before any island is read, so a bad width throws even for an empty
            // sequence.
            ValidateLayerIndex(width);

            var segmentsList = new List<List<Segment>>();

            foreach (var island in islands ?? Array.Empty<ISupportIsland>())
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (island is null)
                    continue;

                if (island.IslandSegments.TrueAny())
                    segmentsList.AddRange(island.IslandSegments);

                if (island.TopSegments.TrueAny())
                    segmentsList.AddRange(island.TopSegments);

            }

            return segmentsList.MergeSegmentsIntoPolys(width, cancellationToken);
        }

        private static void ValidateLayerIndex(int width)
        {
            // Widths at or below the threshold constant are rejected, not clamped.
            if (width <= ConstantProvider.GetConstant(3))
                throw new ArgumentOutOfRangeException(nameof(width));
        }
    }
}
