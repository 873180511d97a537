// The scrambled helpers SegmentGraph calls. Where the caller shows what one does (a field it reads
// or sets, a record's equality, an iterator's constructor or cleanup) it does that, with a doc line
// saying so; the others are labelled stand-ins (see HiddenMember in src/HiddenValues.cs) that throw
// NotSupportedException naming them.

using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

internal static partial class SegmentGraph
{
    internal sealed partial class PointIndex
    {
        private long bdxp(IndexEntry entry) => throw HiddenMember.Of("SegmentGraph.PointIndex.bdxp");
    }
}

/// <summary>ContourPipeline.GetRings, its RingsSelector: the key's Layers (its one field of rings).</summary>
internal static class StaticSlot240 { public static IEnumerable<List<List<ScaledPoint>>> ddtw(SliceCacheKey key) => key.Layers; }
internal static class StaticSlot249 { public static SegmentGraph.TreeNode2 dduo(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot249.dduo"); }
/// <summary>The flattening enumerator expands each parent into the nodes below it: the node's Children (its one node list).</summary>
internal static class StaticSlot253 { public static List<SegmentGraph.TreeNode2> dduw(SegmentGraph.TreeNode2 node) => node.Children; }
/// <summary>BucketGrid.Add puts a node into the cell of the point it returns: the node's Point.</summary>
internal static class StaticSlot254 { public static ScaledPoint dduy(SegmentGraph.TreeNode2 node) => node.Point; }
internal static class StaticSlot280 { public static IEnumerable<SegmentGraph.TreeNode2> ddwy(List<SegmentGraph.TreeNode2> nodes) => throw HiddenMember.Of("StaticSlot280.ddwy"); }
/// <summary>GetEnumerator makes "a fresh enumerator" in the initial state: the FlatteningEnumerator constructor.</summary>
internal static class StaticSlot281 { public static SegmentGraph.FlatteningEnumerator ddxa(int state) => new SegmentGraph.FlatteningEnumerator(state); }
internal static class StaticSlot284 { public static long ddxg(ScaledPoint point) => throw HiddenMember.Of("StaticSlot284.ddxg"); }
internal static class StaticSlot285 { public static bool ddxi(ref SegmentGraph.GridKey key, StringBuilder builder) => throw HiddenMember.Of("StaticSlot285.ddxi"); }
/// <summary>GridKey's != returns its negation: the two keys are equal (GridKey.Equals).</summary>
internal static class StaticSlot286 { public static bool ddxk(SegmentGraph.GridKey left, SegmentGraph.GridKey right) => left.Equals(right); }
/// <summary>GridKey's == and Equals(object) return it: the two keys are equal (GridKey.Equals).</summary>
internal static class StaticSlot287 { public static bool ddxm(ref SegmentGraph.GridKey left, SegmentGraph.GridKey right) => left.Equals(right); }
/// <summary>TreeNode2's constructor hands it the node and its point argument: sets the node's Point.</summary>
internal static class StaticSlot288 { public static void ddxo(SegmentGraph.TreeNode2 node, ScaledPoint point) => node.Point = point; }
/// <summary>Degree "counts the children" through its Count: the node's Children.</summary>
internal static class StaticSlot289 { public static List<SegmentGraph.TreeNode2> ddxq(SegmentGraph.TreeNode2 node) => node.Children; }
/// <summary>Degree "adds one for a parent" when it is not null: the node's Parent.</summary>
internal static class StaticSlot290 { public static SegmentGraph.TreeNode2 ddxs(SegmentGraph.TreeNode2 node) => node.Parent; }
internal static class StaticSlot292 { public static IEnumerable<SegmentGraph.PointIndex.IndexEntry> ddxw(SegmentGraph.PointIndex index, List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second) => throw HiddenMember.Of("StaticSlot292.ddxw"); }
/// <summary>PointIndex buckets each entry by the cell of the point it returns: the entry's Point.</summary>
internal static class StaticSlot293 { public static ScaledPoint ddxy(ref SegmentGraph.PointIndex.IndexEntry entry) => entry.Point; }
internal static class StaticSlot294 { public static (long, long) ddya(SegmentGraph.PointIndex index, ScaledPoint point) => throw HiddenMember.Of("StaticSlot294.ddya"); }
internal static class StaticSlot299 { public static bool ddyk(ref SegmentGraph.PointIndex.IndexEntry entry, StringBuilder builder) => throw HiddenMember.Of("StaticSlot299.ddyk"); }
internal static class StaticSlot300 { public static long ddym(ref SegmentGraph.PointIndex.IndexEntry entry) => throw HiddenMember.Of("StaticSlot300.ddym"); }
/// <summary>IndexEntry's != returns its negation: the two entries are equal (IndexEntry.Equals).</summary>
internal static class StaticSlot301 { public static bool ddyo(SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) => left.Equals(right); }
/// <summary>IndexEntry's == and Equals(object) return it: the two entries are equal (IndexEntry.Equals).</summary>
internal static class StaticSlot302 { public static bool ddyq(ref SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) => left.Equals(right); }
/// <summary>SortKeys.Instance, the one shared instance: a new SortKeys.</summary>
internal static class StaticSlot303 { public static SegmentGraph.PointIndex.SortKeys ddys() => new SegmentGraph.PointIndex.SortKeys(); }
internal static class StaticSlot305 { public static (long, long) ddyw(SegmentGraph.BucketGrid grid, ScaledPoint point) => throw HiddenMember.Of("StaticSlot305.ddyw"); }
/// <summary>GetEnumerator makes "a fresh enumerator" in the initial state: the BucketEnumerator constructor.</summary>
internal static class StaticSlot306 { public static SegmentGraph.BucketGrid.BucketEnumerator ddyy(int state) => new SegmentGraph.BucketGrid.BucketEnumerator(state); }
internal static class StaticSlot308 { public static void ddzc(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => throw HiddenMember.Of("StaticSlot308.ddzc"); }
/// <summary>MoveNext's fault path: "the enumerator is cleaned up before the exception goes on" (its Dispose).</summary>
internal static class StaticSlot309 { public static void ddze(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => ((System.IDisposable)enumerator).Dispose(); }
/// <summary>The non-generic GetEnumerator returns it: the generic GetEnumerator.</summary>
internal static class StaticSlot310 { public static IEnumerator ddzg(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => ((IEnumerable<SegmentGraph.TreeNode2>)enumerator).GetEnumerator(); }
/// <summary>ContourPipeline.Instance, the one shared instance: a new ContourPipeline.</summary>
internal static class StaticSlot311 { public static SegmentGraph.ContourPipeline ddzi() => new SegmentGraph.ContourPipeline(); }
internal static class StaticSlot312 { public static long ddzk(SliceCacheKey key) => throw HiddenMember.Of("StaticSlot312.ddzk"); }
internal static class StaticSlot314 { public static void ddzo(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot314.ddzo"); }
internal static class StaticSlot315 { public static void ddzq(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot315.ddzq"); }
/// <summary>MoveNext's fault path: "cleanup then runs before it goes on" (its Dispose).</summary>
internal static class StaticSlot316 { public static void ddzs(SegmentGraph.FlatteningEnumerator enumerator) => ((System.IDisposable)enumerator).Dispose(); }
/// <summary>The non-generic GetEnumerator returns it: the generic GetEnumerator.</summary>
internal static class StaticSlot317 { public static IEnumerator ddzu(SegmentGraph.FlatteningEnumerator enumerator) => ((IEnumerable<SegmentGraph.TreeNode2>)enumerator).GetEnumerator(); }
internal static class SelfInstanceHolder195 { public static void cbut(Segment segment, bool flag) => throw HiddenMember.Of("SelfInstanceHolder195.cbut"); }
internal static class SelfInstanceHolder197 { public static void cbux(Segment segment, bool flag) => throw HiddenMember.Of("SelfInstanceHolder197.cbux"); }
