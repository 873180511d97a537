/*
 * Builds the output for every layer group in parallel and collects it into one dictionary keyed by
 * each group's layer list. One task runs per group; every task gets the same shared context plus
 * its own group index. After all tasks finish, the results are sorted with a cached ordering
 * delegate before being added.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        #region layer groups

        private static async Task<Dictionary<List<SupportLayerData>, (List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>)>> BuildLayerGroupsAsync(
            CancellationToken token,
            Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> partitionsByLayer,
            List<List<SupportLayerData>> layerGroups,
            Action<int, int> progress)
        {
            // All work items read this one context, so they share the inputs, token and progress
            // callback.
            var context = new LayerBuildContext
            {
                PartitionsByLayer = partitionsByLayer,
                CancelToken = token,
                ProgressCallback = progress,
                LayerGroups = layerGroups,
            };
            var result = new Dictionary<List<SupportLayerData>, (List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>)>();
            if (!context.PartitionsByLayer.TrueAny() || !context.LayerGroups.TrueAny())
                return result;

            var tasks = new List<Task<(List<SupportLayerData>, List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>)>>();
            context.Start = 0;
            // Progress spans Count minus one, clamped at zero; for example, five groups give Total
            // 4 and one group gives 0.
            context.Total = Math.Max(0, context.LayerGroups.Count - 1);
            for (var index = 0; index < context.LayerGroups.Count; index++)
            {
                var workItem = new LayerWorkItem2
                {
                    Context = context,
                    Index = index,
                };
                // If the token is already cancelled before a task starts, that task is cancelled,
                // and WhenAll then throws.
                tasks.Add(Task.Run(() => workItem.BuildGroup(), workItem.Context.CancelToken));
            }

            var built = await Task.WhenAll(tasks);
            foreach (var (layers, polygons, areas) in built.OrderBy(DelegateCache2.Instance.GetLastLayerDepthOfTuple).ToList())
            {
                context.CancelToken.ThrowIfCancellationRequested();
                // Keys are list references, so passing the same list instance twice makes Add
                // throw.
                result.Add(layers, (polygons, areas));
            }

            return result;
        }

        #endregion
    }
}
