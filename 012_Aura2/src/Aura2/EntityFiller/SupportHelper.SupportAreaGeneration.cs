/*
 * Builds per-layer support regions from layer contours in two ways. GenerateSupportAreaAsync runs
 * layer groups in parallel. Inside each group it walks the layers bottom to top, passing each
 * step's contour and self-supported area on to the next step, and it records results in a shared
 * dictionary under a lock. The other way first offsets every layer's contour
 * (GenerateLayerOffsetsForSupportsAsync). FillAbovePartArea then sets AboveArea on those results,
 * and FillTopContactAreaAsync reads that AboveArea, so it must run afterwards.
 * ComputeTopContactAreas and UnionContourAreas hold the polygon steps shared by the top-contact
 * code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// For every layer in a group of two or more, the result holds ([contour], area). Below the
        /// top of the group, the area is the AboveArea from BuildTopContactAreaAsync; for the top
        /// layer it is that call's SelfSupportArea. Groups run in parallel, but layers inside a
        /// group run strictly in order, because each step needs the SelfSupportArea of the step
        /// before. A single-layer group adds no entry. Dictionary.Add throws on a duplicate key, so
        /// a layer must not appear in more than one group.
        /// </summary>
        public static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> GenerateSupportAreaAsync(List<SupportLayerData> layers, List<List<SupportLayerData>> layerGroups, SessionSet sessionSet, CancellationToken token, Action<string, int, int>? layerProgressCallback = null)
        {
            token.ThrowIfCancellationRequested();

            var parallelOptions = new ParallelOptions()
            {
                CancellationToken = token,
                MaxDegreeOfParallelism = AuraEngine.ProcessorCount,
            };

            int counter = -1;
            var microlayersAreaData = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();

            await Parallel.ForEachAsync(layerGroups, parallelOptions, async (group, token) =>
            {
                token.ThrowIfCancellationRequested();

                // A DeviceParameters is built per group from sessionSet, so parallel groups share
                // no parameter object.
                var deviceParameters = new DeviceParameters(sessionSet);
                var lowerLayerContour = GetLayerPathsFunc(group[0]);
                // The bottom layer's starting self-supported area is its contour offset by the
                // larger filter column size. For example, X=300 and Y=200 give an offset of 300
                // with mitered corners.
                var lowerSelfSupportArea = OffsetPathsInPlace(lowerLayerContour, Math.Max(deviceParameters.SupportFilterColumnX, deviceParameters.SupportFilterColumnY), ClipperOffset.JoinType.Miter, ClipperOffset.EndType.Polygon);

                for (int i = 1; i < group.Count; i++)
                {
                    token.ThrowIfCancellationRequested();

                    var lowerLayer = group[i - 1];
                    var upperLayer = group[i];
                    var currentLayerContour = GetLayerPathsFunc(upperLayer);
                    var (excludeArea, blockerArea, enforcerArea) = GetAboveAndBelowParts(upperLayer);
                    var lowerLayerTouchPoints = GetTouchPoints(lowerLayer);
                    var upperLayerTouchPoints = GetTouchPoints(upperLayer);

                    var touchEnforcerArea = GetArea(upperLayerTouchPoints.enforcer, deviceParameters.SupportFilterColumnX, deviceParameters.SupportFilterColumnY);
                    var touchBlockerArea = GetArea(upperLayerTouchPoints.blocker, deviceParameters.SupportFilterColumnX, deviceParameters.SupportFilterColumnY);

                    // Touch-point enforcer areas are added to enforcerArea, and touch-point
                    // blocker areas are added to excludeArea rather than blockerArea. Both lists
                    // go into ProcessSupportLayer and BuildTopContactAreaAsync with these
                    // additions.
                    enforcerArea.AddRange(touchEnforcerArea);
                    excludeArea.AddRange(touchBlockerArea);

                    // layerIndex is i, the position inside this group, not an index across all
                    // layers.
                    await Patterns.Support.SupportProcessor.ProcessSupportLayer(lowerLayer, upperLayer, excludeArea, enforcerArea, blockerArea, layerIndex: i, deviceParameters, upperLayerTouchPoints, lowerLayerTouchPoints, token);

                    int lowerLayerSelfSupportDistance;
                    // The distance is the machine value plus the lower layer's upper bonus, e.g.
                    // 400 + 50 = 450.
                    lowerLayerSelfSupportDistance = deviceParameters.SelfSupportDistanceByMachine + lowerLayer.SelfSupportBonusUpper;

                    var result = await BuildTopContactAreaAsync(i, lowerLayerContour, lowerSelfSupportArea, currentLayerContour, excludeArea, blockerArea, enforcerArea, lowerLayerSelfSupportDistance, deviceParameters.SupportExtendDistance, token);
                    // Dictionary is not thread-safe, so every Add coming from the parallel groups
                    // takes this lock.
                    lock (microlayersAreaData)
                    {
                        microlayersAreaData.Add(lowerLayer, ([lowerLayerContour], result.AboveArea));
                    }
                    // The upper layer becomes the next step's lower layer. Its contour and the
                    // SelfSupportArea just computed seed the next pair.
                    lowerLayerContour = currentLayerContour;
                    lowerSelfSupportArea = result.SelfSupportArea;

                    // The group's top layer has no later step that would record it, so it is added
                    // here with the self-supported area instead of an above area.
                    if (i == group.Count - 1)
                    {
                        lock (microlayersAreaData)
                        {
                            microlayersAreaData.Add(upperLayer, ([currentLayerContour], result.SelfSupportArea));
                        }
                    }

                    // The counter starts at -1, so the first finished pair reports 0, and
                    // Interlocked keeps values distinct across groups. One report is made per pair
                    // (group size minus one per group), while the total passed is layers.Count.
                    int counterValue = Interlocked.Increment(ref counter);
                    if (layerProgressCallback != null)
                    {
                        // Locking on the delegate keeps callbacks from different groups from
                        // running at the same time.
                        lock (layerProgressCallback)
                        {
                            layerProgressCallback(lowerLayer.Id, counterValue, layers.Count);
                        }
                    }
                }
            });

            return microlayersAreaData;
        }

        /// <summary>
        /// Returns true when the dictionary is null or empty, or when every list in it is null or
        /// empty. It returns false as soon as one list holds a node.
        /// </summary>
        private static bool AllNodeGroupsMatch(Dictionary<int, List<SupportNode>> dictionary) => dictionary?.Values.All(l => l == null || l.Count == 0) ?? true;

        /// <summary>
        /// Empties both caller-owned lists and returns a fresh, empty map. A cancelled token throws
        /// before anything is cleared.
        /// </summary>
        private static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> SelfSupportArea, List<List<List<ScaledPoint>>> AboveArea)> ClearAndCreateLayerMap(List<SupportLayerData> layers, List<List<SupportLayerData>> layerGroups, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            layerGroups.Clear();
            layers.Clear();

            return new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();
        }

        /// <summary>
        /// Retrieves the support area for each layer and calculates the offsets.
        /// </summary>
        /// <param name="layers">The list of support layer data.</param>
        /// <param name="sessionSet">The session set containing settings.</param>
        /// <returns>A list of tuples containing layer data and micro-layer areas.</returns>
        [ExcludeFromCodeCoverage]
        public static async Task<List<(SupportLayerData LayerData, SupportMicroLayerAreas LayerAreas)>> GenerateLayerOffsetsForSupportsAsync(List<SupportLayerData> layers, SessionSet sessionSet, CancellationToken token, Action<int, int>? layerProgressCallback = null)
        {
            token.ThrowIfCancellationRequested();

            // 配置并行处理参数
            var parallelOptions = new ParallelOptions()
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount,
                CancellationToken = token
            };

            // Starts at -1 so the reported progress values are 0-based.
            int counterValue = -1;
            var microlayersAreaData = new List<(SupportLayerData LayerData, SupportMicroLayerAreas LayerAreas)>();

            // With an empty layers list the body never runs, so layers.First() is never reached
            // and an empty list is returned.
            await Parallel.ForEachAsync(layers, parallelOptions, (layer, token) =>
            {
                token.ThrowIfCancellationRequested();

                // Each layer is passed together with the list's first layer to the overload that
                // takes sessionSet.
                var result = GenerateLayerOffsetsForSupports(layers.First(), layer, token, sessionSet);
                // Results are appended in completion order under a lock, so positions in the
                // returned list need not follow positions in layers.
                lock (microlayersAreaData) microlayersAreaData.Add((result.LayerData, result.LayerResult));
                int counter = Interlocked.Increment(ref counterValue);
                if (layerProgressCallback != null)
                {
                    lock (layerProgressCallback)
                    {
                        layerProgressCallback(counter, layers.Count);
                    }
                }

                return ValueTask.CompletedTask;
            });

            return microlayersAreaData;
        }

        /// <summary>
        /// Generates an offset path for a support layer.
        /// </summary>
        /// <param name="layer">The support layer data.</param>
        /// <param name="selfSupportDistance">The self support expand distance.</param>
        /// <param name="xyDistance">The XY support expand distance.</param>
        /// <param name="firstLayerXyDistance">The XY support expand distance for the first layer.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>A tuple containing the layer data and its corresponding micro-layer areas.</returns>
        public static (SupportLayerData LayerData, SupportMicroLayerAreas LayerResult) GenerateLayerOffsetsForSupports(SupportLayerData layer, int selfSupportDistance, int xyDistance, int firstLayerXyDistance, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();

            // Each of the three areas comes from offsetting baseArea by its own distance. Only the
            // self-support area asks for mitered corners and polygon ends.
            var baseArea = GetLayerPathsFunc(layer);
            var selfSupport = OffsetPathsInPlace(baseArea, selfSupportDistance, ClipperOffset.JoinType.Miter, ClipperOffset.EndType.Polygon);
            token.ThrowIfCancellationRequested();
            var model = OffsetPathsInPlace(baseArea, xyDistance);
            token.ThrowIfCancellationRequested();
            var firstLayer = OffsetPathsInPlace(baseArea, firstLayerXyDistance);

            var layerResult = new SupportMicroLayerAreas
            {
                SelfSupport = selfSupport,
                Model = model,
                FirstLayer = firstLayer
            };

            return (layer, layerResult);
        }

        /// <summary>
        /// Fills the above part area of the micro-layers with contours.
        /// </summary>
        /// <param name="microlayersData">The list of micro-layer data.</param>
        public static void FillAbovePartArea(List<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerResult)> microlayersData, CancellationToken cancellationToken = default)
        {
            // Running merge of contours from index 1 upward; it grows by one layer each step.
            var layers = new List<List<List<ScaledPoint>>>();

            // Example with three items: step 1 gives item 0 the contour of item 1, and step 2
            // gives item 1 the merge of items 1 and 2 through AddContoursToLayers. The last item
            // is never assigned, and fewer than two items leaves everything unchanged.
            for (int microLayersCount = 1; microLayersCount < microlayersData.Count; microLayersCount++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // 获取当前层的轮廓
                var currentLayerContours = GetLayerPathsFunc(microlayersData[microLayersCount].LayerData);
                // 计算当前及之前层轮廓的并集
                layers = AddContoursToLayers(layers, currentLayerContours);

                // 将并集应用到上一层的 AboveArea
                microlayersData[microLayersCount - 1].MicroLayerResult.AboveArea = layers;
            }
        }

        /// <summary>
        /// Fills the top contact area for the given microlayers data asynchronously.
        /// </summary>
        /// <param name="microlayersData">The list of microlayers data.</param>
        /// <param name="token">The cancellation token to cancel the asynchronous operation.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        [ExcludeFromCodeCoverage]
        public static async Task FillTopContactAreaAsync(List<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerResult)> microlayersData, SessionSet sessionSet, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // The loop runs sequentially on a pool thread. Passing token to Task.Run also cancels
            // the task if the token is set before it starts.
            await Task.Run(() =>
            {
                // Walks from the top down. For each i below the top, it uses the pair (i, i+1) to
                // compute and store item i+1's TopContactArea.
                for (int i = microlayersData.Count - 1; i >= 0; i--)
                {
                    token.ThrowIfCancellationRequested();

                    bool isTopLayer = i == microlayersData.Count - 1;

                    if (isTopLayer)
                    {
                        token.ThrowIfCancellationRequested();

                        // 顶层的 topContactArea 为自己层的 topContactArea
                        microlayersData[i].MicroLayerResult.TopContactArea = [microlayersData[i].MicroLayerResult.FirstLayer];
                    }
                    else
                    {
                        int indexUp = i + 1;
                        token.ThrowIfCancellationRequested();

                        // 传递参数
                        var (result, topContactArea) = GenerateTopContactArea(
                            indexUp,
                            microlayersData[i].MicroLayerResult.SelfSupport, // lowerLayerContour
                            microlayersData[i].MicroLayerResult.FirstLayer,  // 使用 firstLayer 作为 lowerLayerSelfSupportedArea
                            microlayersData[indexUp].MicroLayerResult.SelfSupport, // 上一层
                            microlayersData[indexUp].MicroLayerResult.AboveArea, // excludeArea
                            [], // blockerArea
                            [], // enforcerArea
                            new DeviceParameters(sessionSet).WallTotalThickness,
                            new DeviceParameters(sessionSet).WallTotalThickness,
                            token
                        );

                        // 存储结果
                        microlayersData[indexUp].MicroLayerResult.TopContactArea = topContactArea;
                    }
                }
            }, token);
        }

        /// <summary>
        /// Generates the top contact area based on the provided layers and support settings.
        /// </summary>
        /// <param name="index">The index indicating the layer number.</param>
        /// <param name="lowerLayerContour">The border contour of the lower layer.</param>
        /// <param name="lowerLayerSelfSupportedArea">The self-supported part area of the lower layer.</param>
        /// <param name="upperLayerContour">The border contour of the upper layer.</param>
        /// <param name="excludeArea">The objects above the generative layer that exclude support (e.g., modifier above).</param>
        /// <param name="blockerArea">The other objects obstructing support (to prevent collisions).</param>
        /// <param name="enforcerArea">The objects above the generative layer that force support (e.g., support modifier above).</param>
        /// <param name="selfSupportDistance">The offset distance for the lower layer's outer border.</param>
        /// <param name="supportExtendDistance">The distance to extend support towards the upper layer's border.</param>
        /// <param name="cancellationToken">The cancellation token to cancel the operation if needed.</param>
        /// <returns>A tuple containing the index and the top contact area.</returns>
        public static (int Index, List<List<List<ScaledPoint>>> TopContactArea) GenerateTopContactArea(int index, List<List<ScaledPoint>> lowerLayerContour, List<List<ScaledPoint>> lowerLayerSelfSupportedArea, List<List<ScaledPoint>> upperLayerContour, List<List<List<ScaledPoint>>> excludeArea, List<List<List<ScaledPoint>>> blockerArea, List<List<List<ScaledPoint>>> enforcerArea, int selfSupportDistance, int supportExtendDistance, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The second element is the adjusted self-supported area. Both option flags keep their
            // default of true.
            var (aboveArea, aboveArea1) = ComputeTopContactAreas(lowerLayerContour, lowerLayerSelfSupportedArea, upperLayerContour, excludeArea, blockerArea, enforcerArea, selfSupportDistance, supportExtendDistance, cancellationToken: cancellationToken);
            // The result is the intersection of the above area and the self-supported area, so an
            // empty above area gives an empty result.
            return (index, UnionContourAreas(aboveArea, aboveArea1));
        }

        /// <summary>
        /// The order of steps is fixed. The above area is built and passed through the blocker step
        /// before it feeds the self-supported area. After that, the self-supported area goes
        /// through the enforcer step, then the selfSupportDistance offset, and last the exclude
        /// step.
        /// </summary>
        private static (List<List<List<ScaledPoint>>> AboveArea, List<List<List<ScaledPoint>>> SelfSupportArea) ComputeTopContactAreas(List<List<ScaledPoint>> lowerLayerContour, List<List<ScaledPoint>> lowerLayerSelfSupportedArea, List<List<ScaledPoint>> upperLayerContour, List<List<List<ScaledPoint>>> excludeArea, List<List<List<ScaledPoint>>> blockerArea, List<List<List<ScaledPoint>>> enforcerArea, int selfSupportDistance, int supportExtendDistance, bool isMorePossibleSupport = true, bool isCylinderNeedBubbleHead = true, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var aboveArea = new List<List<List<ScaledPoint>>>();

            // 计算新的自支撑区域（通过偏移操作）
            if (isMorePossibleSupport)
            {
                aboveArea = ScaledPointsCutAndJoinUnions(PathsOffsetInPlaceMpMinkInset(upperLayerContour, lowerLayerContour));
                cancellationToken.ThrowIfCancellationRequested();
            }

            // Skipped when empty, so blockerArea is only applied to an existing above area.
            if (aboveArea.TrueAny())
            {
                aboveArea = PathsOffsetInPlaceMpMinkInset(aboveArea, blockerArea);
                cancellationToken.ThrowIfCancellationRequested();
            }

            List<List<List<ScaledPoint>>> selfSupportedArea;

            // A positive distance goes through UnionScaledPointsArea. Zero or a negative distance
            // goes through PathsOffsetInPlaceMpMinkInset with the same miter join and the same
            // distance.
            if (supportExtendDistance > 0)
            {
                // 扩展支撑区域，向外扩展 supportExtendDistance
                selfSupportedArea = UnionScaledPointsArea(lowerLayerSelfSupportedArea, aboveArea, ClipperOffset.JoinType.Miter, supportExtendDistance);
                cancellationToken.ThrowIfCancellationRequested();
            }
            else
            {
                // 缩小区域
                selfSupportedArea = PathsOffsetInPlaceMpMinkInset(lowerLayerSelfSupportedArea, aboveArea, ClipperOffset.JoinType.Miter, supportExtendDistance);
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The enforcer step runs only on a non-empty result from the step above.
            if (selfSupportedArea.TrueAny())
            {
                selfSupportedArea = PathsOffsetInPlaceMpMinkInset(selfSupportedArea, enforcerArea);
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (isCylinderNeedBubbleHead)
            {
                // A zero distance skips the offset; a negative one is passed to OffsetPathsInPlace
                // unchanged.
                int distance = selfSupportDistance;
                if (distance != 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    selfSupportedArea = OffsetPathsInPlace(selfSupportedArea, distance);
                }
            }

            // Runs after the offset, so the exclude step acts on the already-offset area.
            if (excludeArea.TrueAny())
            {
                selfSupportedArea = PathsOffsetInPlaceMpMinkInset(selfSupportedArea, excludeArea);
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The tuple order is (AboveArea, SelfSupportArea), and GenerateTopContactArea
            // deconstructs it in that order.
            return (aboveArea, selfSupportedArea);
        }

        /// <summary>
        /// Despite its name, this runs an intersection of the two inputs. It returns an empty list
        /// when either input is empty according to TrueAny.
        /// </summary>
        private static List<List<List<ScaledPoint>>> UnionContourAreas(List<List<List<ScaledPoint>>> subjectsArea, List<List<List<ScaledPoint>>> clippers)
        {
            if (!subjectsArea.TrueAny() || !clippers.TrueAny()) return [];

            var clipper = new PolygonClipper();

            // Each input's areas are flattened into one path list. subjectsArea goes in as the
            // clip and clippers as the subject, which does not change the result because
            // intersection is symmetric.
            clipper.AddClipPath(subjectsArea.SelectMany(x => x).ToList());
            clipper.AddSubjectPath(clippers.SelectMany(x => x).ToList());

            var tree = new PolygonTree();
            clipper.Execute(GeometryClipType.Intersection, tree);

            // The result tree is turned back into paths and regrouped into areas by
            // UnionByGroupIntersectingScaledPointsAreas. No paths yields an empty list.
            var paths = ArrayAndTreeHelper.PolyTreeToLists(tree);
            return paths.Count > 0 ? UnionByGroupIntersectingScaledPointsAreas([.. paths]) : [];
        }
    }
}
