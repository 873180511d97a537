/*
 * Builds tree support geometry for a list of layers and returns, per layer, the support and
 * supporter outlines. The pipeline runs in a fixed order: validate the layers, optionally check
 * the overhang bounding box, analyse micro layers, build support layouts, derive supporter layouts
 * from them, process regions, then connect, fill and smooth before building the result.
 * Cancellation is checked after each stage. ScanLayerItemsAsync scans adjacent micro-layer pairs
 * in parallel and merges the resulting layouts. FindContactPointsAsync runs the synchronous
 * contact search on the thread pool inside a processing scope.
 */
using ClipperLib;
using System.Linq;
using System.Numerics;
using System.Reflection.PortableExecutable;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Models;

#nullable enable

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Detects overhang areas, analyses the micro layers and synthesizes the support structure for every layer.
        /// </summary>
        public static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> supportStructure, List<List<List<ScaledPoint>>> supporterStructure)>> DetectAndSynthesizeTreeSupportStructure(List<SupportLayerData> orderedLayerDatasByNewLayerIndex, SessionSet session, Action<string, int, int>? notifyCallback, CancellationToken cancel)
        {
            cancel.ThrowIfCancellationRequested();
            ValidateLayerDatas(orderedLayerDatasByNewLayerIndex);

            // Detection runs only when both settings ask for it, and here only its BBoxFound flag
            // is used, to stop early when no build area can be computed.
            if (session.AllNonNullField<SessionFlatSet>().SupportFlattenButtressWithSpike is not FlattenMethod.None && session.AllNonNullField<SessionFlatSet>().SupportEnableOverhangDetection)
            {
                OverhangDetectionResult detectionResult = await DetectOverhang(orderedLayerDatasByNewLayerIndex, session, cancel, null);
                cancel.ThrowIfCancellationRequested();
                if (!detectionResult.BBoxFound)
                {
                    throw new InvalidOperationException("Could not compute the build area from the input part. " + detectionResult.DebugInfo);
                }
            }

            // The ToList call passes a separate list to the analysis, and the progress lambda tags
            // every report with the "Layer Analysis" label; with a null notifyCallback the ?. call
            // simply skips reporting.
            List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas)> microLayerDatas =
                await AnalyzeMicrolayersAndPrepareOverlay(orderedLayerDatasByNewLayerIndex.ToList(), session, cancel, (p1, p2) => notifyCallback?.Invoke("Layer Analysis", p1, p2));
            cancel.ThrowIfCancellationRequested();

            if (session.SupportDensityIsZeroOrInfill())
            {
                SupportStructureOverlayDebugHelper.WriteFirstSeenGapOverlayToSvg(microLayerDatas, cancel);
                cancel.ThrowIfCancellationRequested();
            }

            // The checked cast throws OverflowException if the rounded setting does not fit in an
            // int, rather than wrapping to a wrong diameter.
            int halfBigNozzleDiameterMicrons = checked((int)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().HalfBigNozzleDiameterMicrons));

            // Math.Max clamps negative settings to zero, so a grid spacing of -12 becomes 0; the Z
            // and XY gaps below follow the same rule.
            long gridSpacingMicrons = System.Math.Max(0, (long)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().SupportGridSpacingMicrons));
            var buildBounds = ExtentCalculator.Compute(session.AllNonNullField<SessionFlatSet>().BedSize, session.AllNonNullField<SessionFlatSet>().BedOrigin);
            GridSettings gridSettings = new GridSettings(buildBounds, gridSpacingMicrons, session.AllNonNullField<SessionFlatSet>().SupportLineWidthMicrons, session.AllNonNullField<SessionFlatSet>().SupportPatternAngle);
            var supportGrid = gridSettings.CreateGrid();
            long supportZGapMicrons = System.Math.Max(0, (long)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().SupportZGapMicrons));
            long supportXYGapMicrons = System.Math.Max(0, (long)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().SupportXYGapMicrons));

            // Support layouts must come first because the supporter layouts on the next line are
            // computed from them.
            List<PathLayout> supportLayouts = await RunTimedAsync(StringTable.GetFormatString(48738), () => BuildSupportLayoutsAsync(microLayerDatas, halfBigNozzleDiameterMicrons, supportXYGapMicrons, session, cancel));
            cancel.ThrowIfCancellationRequested();

            List<PathLayout> supporterLayouts = await RunTimedAsync(StringTable.GetFormatString(47546), () => BuildSupporterLayoutsAsync(supportLayouts, supportGrid, buildBounds, cancel));
            cancel.ThrowIfCancellationRequested();

            BeginStage(StringTable.GetFormatString(47556));
            List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas)> supportProgressions = ProcessMicrolayerSupportRegions(
                microLayerDatas,
                supportLayouts,
                supporterLayouts,
                session.AllNonNullField<SessionFlatSet>(),
                cancel);
            EndStage(StringTable.GetFormatString(47556));
            cancel.ThrowIfCancellationRequested();

            BeginStage(StringTable.GetFormatString(47590));
            // Connecting, gap filling and smoothing all receive the same supportProgressions list
            // that BuildSupportStructureResult later reads, so they must keep this order.
            await ConnectSupportLayersAsync(supportProgressions, microLayerDatas, cancel, supportZGapMicrons, supportXYGapMicrons);
            cancel.ThrowIfCancellationRequested();

            FillSupportLayerGaps(supportProgressions, cancel);
            cancel.ThrowIfCancellationRequested();

            SmoothSupportLayers(supportProgressions, cancel);
            EndStage(StringTable.GetFormatString(47590));
            cancel.ThrowIfCancellationRequested();

            BeginStage(StringTable.GetFormatString(47397));
            var result = BuildSupportStructureResult(supportProgressions, session, cancel);
            EndStage(StringTable.GetFormatString(47397));
            return result;
        }

        private static async Task<List<PathLayout>> ScanLayerItemsAsync(
            List<(SupportLayerData layerData, SupportMicroLayerAreas microLayerAreas)> microLayerDatas,
            SessionSet session,
            CancellationToken cancel,
            long layerHeight,
            long clearance)
        {
            ArgumentNullException.ThrowIfNull(microLayerDatas);
            ArgumentNullException.ThrowIfNull(session);

            // With fewer than two layers there is no adjacent pair to scan, so an empty list is
            // returned.
            if (microLayerDatas.Count < 2)
            {
                return new List<PathLayout>();
            }

            // The first layer's one-offset index is passed to MergePathLayouts as the base index
            // for the merged layouts.
            var firstLayerIndex = microLayerDatas[0].layerData.LayerIndexOneOffset;
            int halfBigNozzleDiameterMicrons = checked((int)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().HalfBigNozzleDiameterMicrons));
            long supportZGapMicrons = System.Math.Max(0, (long)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().SupportZGapMicrons));
            int microLayerHeightMicrons = checked((int)DoubleRounder.Round(session.AllNonNullField<SessionFlatSet>().MicroLayerHeightMicrons));

            // One task per adjacent pair: 5 layers give the pairs (0,1), (1,2), (2,3) and (3,4),
            // so 4 tasks.
            List<Task<LayerBundle>> pairTasks = new List<Task<LayerBundle>>(microLayerDatas.Count - 1);
            for (int i = 0; i + 1 < microLayerDatas.Count; i++)
            {
                // The loop variable is copied so that each lambda captures its own index instead
                // of the shared i, which would have moved on by the time the task runs.
                int pairIndex = i;
                pairTasks.Add(Task.Run(() => ScanLayerPair(microLayerDatas, pairIndex, supportZGapMicrons, microLayerHeightMicrons, layerHeight, clearance, cancel), cancel));
            }

            // WhenAll returns the bundles in task order, which is the pair order, and rethrows if
            // any scan failed or was cancelled.
            LayerBundle[] bundles = await Task.WhenAll(pairTasks);
            cancel.ThrowIfCancellationRequested();

            // Bundles without segment content are dropped, and the rest are sorted by ascending
            // segment count; OrderBy is stable, so equal counts keep their pair order.
            List<LayerBundle> orderedBundles = bundles.Where(HasSegmentContent).OrderBy(CountSegmentItems).ToList();
            if (session.AllNonNullField<SessionFlatSet>().SupportEnableOverhangDetection)
            {
                // Linking is done only when overhang detection is enabled, and it runs on the
                // sorted list before any layout is built.
                LinkLayerBundles(orderedBundles, microLayerDatas, session.AllNonNullField<SessionFlatSet>().BedSize, cancel);
            }

            // Layouts are built concurrently, and the array keeps the order of orderedBundles.
            PathLayout[] layouts = await Task.WhenAll(orderedBundles.Select(bundle => BuildPathLayoutAsync(bundle, session, cancel)));
            cancel.ThrowIfCancellationRequested();

            // Only layouts with an island present reach the merge.
            return MergePathLayouts(layouts.Where(IsIslandPresent), firstLayerIndex, halfBigNozzleDiameterMicrons, cancel);
        }

        private static async Task<ContactPointsResult> FindContactPointsAsync(
            List<SupportLayerData> orderedLayerDatasByNewLayerIndex,
            SessionSet session,
            List<OverhangRegion> overhangRegions,
            CancellationToken cancel,
            Action<int, int> reportProgress)
        {
            // Because the await sits inside the using block, the processing scope is disposed only
            // after the background search has finished or thrown.
            using (CreateProcessingScope())
            {
                // Passing cancel to Task.Run also prevents the search from starting if
                // cancellation is already requested.
                return await Task.Run(() => FindContactPoints(orderedLayerDatasByNewLayerIndex, session, overhangRegions, cancel, reportProgress), cancel);
            }
        }
    }
}
