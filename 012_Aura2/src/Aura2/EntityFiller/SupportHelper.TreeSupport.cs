/*
 * Builds per-layer support geometry for a set of slices, choosing a strategy from the session's
 * support type. For the tree type it runs five awaited stages in order, each feeding its result
 * into the next: overhang detection, contact points, dropping nodes to the bed, smoothing, and
 * drawing circles. The finished polygon groups are then handed to a multithreaded Clipper pass. A
 * failed stage raises InvalidOperationException, and a stage that yields too little switches to
 * block support. Other types go to standard generation, and small-tower prints use their own tree
 * path.
 */
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using ClipperLib;
using System;
using Path = System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>;
using Paths = System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Threading;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Returns a dictionary from each layer's data to a pair of path lists, produced by
        /// whichever path is chosen below. The grouped plates are passed through to the
        /// small-tower, branch-height, block-fallback and final Clipper steps.
        /// </summary>
        private async static Task<Dictionary<SupportLayerData, (List<Paths>, List<Paths>)>> TreeSupport(
            Action<string, int, int> reportProgress,
            List<SupportLayerData> slices,
            CancellationToken cancellationToken,
            SessionSet settings,
            List<List<SupportLayerData>> groupedPlates)
        {
            // Checks for cancellation before any settings are read or applied.
            cancellationToken.ThrowIfCancellationRequested();

            var supportSettings = settings.GetSettings();
            var supportType = supportSettings.SupportType;
            // Runs before the branch on support type, so every path below, including None, starts
            // after these two calls.
            ApplySupportSettings(supportSettings);
            // Tree supports use their own spacing value, while every other type uses the general
            // spacing.
            var supportSpacing = supportType == SupportType.Ghs7 ? supportSettings.TreeSupportSpacing : supportSettings.SupportSpacing;
            // The flag is true only for SupportType.None.
            SetSupportSpacing(supportSpacing, supportType == SupportType.None);

            if (supportType == SupportType.Ghs7)
            {
                if (supportSettings.PrerinserectType == PrerinserectType.SmallTower)  // 如果当前需要支撑的是小塔，则使用原有的小塔填充策略
                {
                    return await TreeSupportForSmallTower(slices, groupedPlates, settings, cancellationToken, reportProgress);
                }


                using IDisposable timer = Prof.Timing();

                // 阶段 1: 悬垂检测
                var overhangResult = await DetectOverhangsAboveBottom(slices, settings, cancellationToken, (progress) => reportProgress?.Invoke("生成内部支撑", progress, 100));

                cancellationToken.ThrowIfCancellationRequested();
                cancellationToken.ThrowIfCancellationRequested();

                // Cancellation is checked before failure, so a cancelled run throws
                // OperationCanceledException and not this error.
                if (!overhangResult.Success)
                {
                    throw new InvalidOperationException($"[支撑] 悬垂检测失败: {overhangResult.ErrorMessage}");
                }

                // 阶段 2: 生成接触点
                var contactPointsResult = await GenerateContactPoints(slices, overhangResult.OverhangIndex, settings, cancellationToken, (progress, total) => reportProgress?.Invoke("生成内部支撑", progress, total));

                cancellationToken.ThrowIfCancellationRequested();

                if (!contactPointsResult.Success)
                {
                    throw new InvalidOperationException($"[支撑] 生成接触点失败: {contactPointsResult.ErrorMessage}");
                }

                // The tree configuration is built only after contact points exist and is reused in
                // the final Clipper pass.
                var treeSupportConfig = GenerateTreeSupportSetting(settings);
                // Branch heights are computed before the contact-point count is checked, so this
                // step also runs when the block fallback follows.
                CalculateBranchHeights(slices, groupedPlates, contactPointsResult, treeSupportConfig);


                // When ShouldGenerateSupport rejects the count, the tree pipeline stops and block
                // support is produced instead. The same test is repeated after dropping and after
                // smoothing.
                if (!ShouldGenerateSupport(contactPointsResult.TotalContactPoints))
                {
                    return UseBlackBlockSupport(slices, groupedPlates, cancellationToken);
                }


                // 阶段 3: 下落节点
                var dropNodesResult = await DropNodesToBed(slices, contactPointsResult, settings, cancellationToken, null, (progress, total) => reportProgress?.Invoke("生成内部支撑", progress + 10, 100));

                cancellationToken.ThrowIfCancellationRequested();
                cancellationToken.ThrowIfCancellationRequested();

                if (!dropNodesResult.Success)
                {
                    throw new InvalidOperationException($"[支撑] 节点下落失败: {dropNodesResult.ErrorMessage}");
                }

                if (!ShouldGenerateSupport(dropNodesResult.TotalDropNodes))
                {
                    return UseBlackBlockSupport(slices, groupedPlates, cancellationToken);
                }


                // 阶段 4: 平滑节点
                var smoothNodesResult = await SmoothDropNodesWithGridCollisionAlt(dropNodesResult, settings, slices, cancellationToken, null, (progress, total) => reportProgress?.Invoke("生成内部支撑", progress + 20, 100));


                cancellationToken.ThrowIfCancellationRequested();
                cancellationToken.ThrowIfCancellationRequested();

                if (!smoothNodesResult.Success)
                {
                    throw new InvalidOperationException($"[支撑] 节点平滑失败: {smoothNodesResult.ErrorMessage}");
                }

                if (!ShouldGenerateSupport(smoothNodesResult.TotalSmoothedNodes))
                {
                    return UseBlackBlockSupport(slices, groupedPlates, cancellationToken);
                }

                // 阶段 5: 支撑区域成型
                var drawCirclesResult = await DrawCirclesFromSmoothedNodes(smoothNodesResult, slices, settings, cancellationToken, null, reportProgress);

                cancellationToken.ThrowIfCancellationRequested();
                cancellationToken.ThrowIfCancellationRequested();

                if (!drawCirclesResult.Success)
                {
                    throw new InvalidOperationException($"[支撑] 支撑区域成型失败: {drawCirclesResult.ErrorMessage}");
                }

                var layerSupportPolygonGroups = drawCirclesResult.LayerSupportPolygonGroups;
                // An empty set of layer polygon groups also falls back to block support.
                if (layerSupportPolygonGroups?.Count == 0)
                {
                    return UseBlackBlockSupport(slices, groupedPlates, cancellationToken);
                }

                // The progress callback switches to a new label at the same +20 offset.
                return ClipperPolygonHelper.ProcessNestedSlicesMultiThreaded(layerSupportPolygonGroups, slices, treeSupportConfig, true, cancellationToken, (progress, total) => reportProgress?.Invoke("颜色投影", progress + 20, 100));
            }
            else
            {
                // Every non-tree support type, None included, ends here.
                return await GenerateStandardSupport(slices, settings, cancellationToken, reportProgress);
            }
        }
    }
}
