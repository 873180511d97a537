using System;
using System.Collections.Generic;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Shared state of BuildLayerGroupsAsync: each layer's partitions, the layer groups, the token,
    /// the progress callback and the progress range.
    /// </summary>
    internal sealed class LayerBuildContext
    {
        public Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> PartitionsByLayer;
        public List<List<SupportLayerData>> LayerGroups;
        public CancellationToken CancelToken;
        public Action<int, int> ProgressCallback;
        public int Start;
        public int Total;
    }

    /// <summary>
    /// One layer group's task of BuildLayerGroupsAsync. BuildGroup is the body each task runs; it
    /// is not in this repository, so it throws through the labelled hidden-value stand-in.
    /// </summary>
    internal sealed class LayerWorkItem2
    {
        public LayerBuildContext Context;
        public int Index;

        public (List<SupportLayerData>, List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>) BuildGroup() =>
            throw HiddenMember.Of("SupportHelper.LayerWorkItem2.BuildGroup");
    }

    internal sealed partial class DelegateCache2
    {
        /// <summary>Sort key of a built layer group: the index of its last layer.</summary>
        public int GetLastLayerDepthOfTuple((List<SupportLayerData>, List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>) item) =>
            item.Item1.Count == 0 ? -1 : item.Item1[item.Item1.Count - 1].LayerIndex;
    }
}
