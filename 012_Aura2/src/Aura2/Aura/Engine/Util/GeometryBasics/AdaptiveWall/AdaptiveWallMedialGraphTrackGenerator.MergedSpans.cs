/*
 * Both methods append spans to the list they are given. Each new span starts and ends at a single
 * graph node. AppendMergedSpans expands the existing spans into tuples and groups them by a
 * four-part key; the key's first item indexes the graph's node list. It emits one span per group
 * that passes node checks and leaves exactly the required number of distinct entries.
 * AppendSpansFromNodes registers two values from each existing span into a dictionary keyed by
 * node id. For selected nodes, it builds spans from the points registered there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallMedialGraphTrackGenerator
    {
        private static void AppendMergedSpans(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph)
        {
            var groups = spans
                .Where(DelegateCache.DelegateTargets.IsSpanFlagged)
                .SelectMany(DelegateCache.DelegateTargets.CreateSpanPairs)
                .Where(DelegateCache.DelegateTargets.GetFirstItem)
                .GroupBy(DelegateCache.DelegateTargets.ToSpanKey);

            // GroupBy reads the whole source before yielding its first group, so spans added in
            // this loop are not seen by the query.
            foreach (var group in groups)
            {
                var node = GraphNodes.GetNodes(graph)[group.Key.Item1];
                // A node is skipped if it fails the flag check or has fewer edges than the
                // required count.
                if (!NodeFlags.IsFlagged(node) || NodeAdjacency.GetEdges(node).Count < ConstantProvider.GetConstant(5))
                {
                    continue;
                }
                if (GraphExclusions.GetExcluded(graph).Contains(NodeKeys.GetKey(node)))
                {
                    continue;
                }

                // Only the first tuple per fourth-item key is kept. Ordering by link index then by
                // that key fixes which tuples land at the two positions read below.
                var pairs = group
                    .GroupBy(DelegateCache.DelegateTargets.GetItem4)
                    .Select(DelegateCache.DelegateTargets.FirstOfGroup)
                    .OrderBy(DelegateCache.DelegateTargets.GetTupleLinkIndex)
                    .ThenBy(DelegateCache.DelegateTargets.GetTupleItem4)
                    .ToList();
                // Groups with more or fewer distinct entries than the required count produce no
                // span.
                if (pairs.Count != ConstantProvider.GetConstant(5))
                {
                    continue;
                }

                var span = SpanFactory.Create();
                SpanLeftSetter.Set(span, pairs[ConstantProvider.GetConstant(3)].Item3);
                SpanEndSetter.Set(span, pairs[ConstantProvider.GetConstant(0)].Item3);
                SpanIndexSetter.Set(span, group.Key.Item2);
                SpanFlagSetter.Set(span, ConstantProvider.GetConstant(0) != 0);
                SpanLayerSetter.Set(span, group.Key.Item3);
                SpanDepthSetter.Set(span, group.Key.Item4);
                // Both node ids are the same node, so the span is anchored on that one node.
                SpanFirstNodeSetter.Set(span, new int?(NodeIdReader.GetId(node)));
                SpanEndIdSetter.Set(span, new int?(NodeIdReader.GetId(node)));
                SpanKindSetter2.Set(span, (DirectionKind)ConstantProvider.GetConstant(5));
                SpanStartPosSetter.Set(span, pairs[ConstantProvider.GetConstant(3)].Item4);
                SpanEndPosSetter.Set(span, pairs[ConstantProvider.GetConstant(0)].Item4);
                // The offset is fixed at -1 here, whereas AppendSpansFromNodes copies it from the
                // group key.
                SpanOffsetSetter.Set(span, -1);
                SpanKindSetter.Set(span, (ConnectionKind)ConstantProvider.GetConstant(0));
                spans.Add(span);
            }
        }

        private static void AppendSpansFromNodes(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph)
        {
            // Registration reads a copy of the list taken before any span is appended.
            var existingSpans = spans.ToList();
            var index = new LayerIndex2
            {
                SpansByIndex = new Dictionary<int, List<MedialPoint>>()
            };
            foreach (var existing in existingSpans)
            {
                // Each existing span is registered twice: once with its left value and once with
                // its offset value, each under a different flag. The index is passed by ref, so
                // the registrar can update it.
                CandidateRegistrar.Register(existing, ConstantProvider.GetConstant(0) != 0, SpanLeftReader.Get(existing), ref index);
                CandidateRegistrar.Register(existing, ConstantProvider.GetConstant(3) != 0, SpanOffsetReader.Get(existing), ref index);
            }

            foreach (var node in GraphNodes.GetNodes(graph).Where(DelegateCache.DelegateTargets.HasTwoEdges))
            {
                List<MedialPoint> points;
                // Nodes with no registered points produce no span.
                if (!index.SpansByIndex.TryGetValue(NodeIdReader.GetId(node), out points))
                {
                    continue;
                }

                foreach (var group in points.GroupBy(DelegateCache.DelegateTargets.ToRpTuple))
                {
                    // A zero direction kind in the key ends processing for that group.
                    if (group.Key.Item5 == 0)
                    {
                        continue;
                    }

                    // Points are deduplicated by link key and then ordered by depth, which fixes
                    // which points land at the two positions read below.
                    var ordered = group
                        .GroupBy(DelegateCache.DelegateTargets.GetRpLinkKey)
                        .Select(DelegateCache.DelegateTargets.GroupRpHead)
                        .OrderBy(DelegateCache.DelegateTargets.GetRpDepthKey)
                        .ToList();
                    if (ordered.Count != ConstantProvider.GetConstant(5))
                    {
                        continue;
                    }

                    var point = ordered[ConstantProvider.GetConstant(3)];
                    int? startKey = NullableIntConverter.Convert(CandidateKeyReader.GetKey(ref point));
                    point = ordered[ConstantProvider.GetConstant(0)];
                    int? endKey = NullableIntConverter.Convert(CandidateKeyReader.GetKey(ref point));
                    // If both ends have the same key, the group is skipped. Two null keys also
                    // compare equal here.
                    if (startKey == endKey)
                    {
                        continue;
                    }

                    point = ordered[ConstantProvider.GetConstant(3)];
                    int startIndex = CandidateIndexReader.GetIndex(ref point);
                    point = ordered[ConstantProvider.GetConstant(0)];
                    // Equal start and end indices would give an empty span, so the group is
                    // skipped.
                    if (startIndex == CandidateIndexReader.GetIndex(ref point))
                    {
                        continue;
                    }

                    var span = SpanFactory.Create();
                    point = ordered[ConstantProvider.GetConstant(3)];
                    SpanLeftSetter.Set(span, CandidateValueReader.GetValue(ref point));
                    point = ordered[ConstantProvider.GetConstant(0)];
                    SpanEndSetter.Set(span, CandidateValueReader.GetValue(ref point));
                    SpanIndexSetter.Set(span, group.Key.Item1);
                    SpanFlagSetter.Set(span, group.Key.Item2);
                    SpanLayerSetter.Set(span, group.Key.Item3);
                    SpanDepthSetter.Set(span, group.Key.Item4);
                    SpanFirstNodeSetter.Set(span, new int?(NodeIdReader.GetId(node)));
                    SpanEndIdSetter.Set(span, new int?(NodeIdReader.GetId(node)));
                    // Unlike the merged path, the direction kind comes from the group key, and it
                    // is already known to be nonzero.
                    SpanKindSetter2.Set(span, group.Key.Item5);
                    point = ordered[ConstantProvider.GetConstant(3)];
                    SpanStartPosSetter.Set(span, CandidateIndexReader.GetIndex(ref point));
                    point = ordered[ConstantProvider.GetConstant(0)];
                    SpanEndPosSetter.Set(span, CandidateIndexReader.GetIndex(ref point));
                    SpanOffsetSetter.Set(span, group.Key.Item6);
                    SpanKindSetter.Set(span, (ConnectionKind)ConstantProvider.GetConstant(0));
                    spans.Add(span);
                }
            }
        }
    }
}
