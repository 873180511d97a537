// Labelled stand-ins for the scrambled helpers SegmentGraph calls (see HiddenMember in
// src/HiddenValues.cs): what each computes is not shown by its caller, so each call throws
// NotSupportedException naming it.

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

internal static class StaticSlot240 { public static IEnumerable<List<List<ScaledPoint>>> ddtw(SliceCacheKey key) => throw HiddenMember.Of("StaticSlot240.ddtw"); }
internal static class StaticSlot249 { public static SegmentGraph.TreeNode2 dduo(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot249.dduo"); }
internal static class StaticSlot253 { public static List<SegmentGraph.TreeNode2> dduw(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot253.dduw"); }
internal static class StaticSlot254 { public static ScaledPoint dduy(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot254.dduy"); }
internal static class StaticSlot280 { public static IEnumerable<SegmentGraph.TreeNode2> ddwy(List<SegmentGraph.TreeNode2> nodes) => throw HiddenMember.Of("StaticSlot280.ddwy"); }
internal static class StaticSlot281 { public static SegmentGraph.FlatteningEnumerator ddxa(int state) => throw HiddenMember.Of("StaticSlot281.ddxa"); }
internal static class StaticSlot284 { public static long ddxg(ScaledPoint point) => throw HiddenMember.Of("StaticSlot284.ddxg"); }
internal static class StaticSlot285 { public static bool ddxi(ref SegmentGraph.GridKey key, StringBuilder builder) => throw HiddenMember.Of("StaticSlot285.ddxi"); }
internal static class StaticSlot286 { public static bool ddxk(SegmentGraph.GridKey left, SegmentGraph.GridKey right) => throw HiddenMember.Of("StaticSlot286.ddxk"); }
internal static class StaticSlot287 { public static bool ddxm(ref SegmentGraph.GridKey left, SegmentGraph.GridKey right) => throw HiddenMember.Of("StaticSlot287.ddxm"); }
internal static class StaticSlot288 { public static void ddxo(SegmentGraph.TreeNode2 node, ScaledPoint point) => throw HiddenMember.Of("StaticSlot288.ddxo"); }
internal static class StaticSlot289 { public static List<SegmentGraph.TreeNode2> ddxq(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot289.ddxq"); }
internal static class StaticSlot290 { public static SegmentGraph.TreeNode2 ddxs(SegmentGraph.TreeNode2 node) => throw HiddenMember.Of("StaticSlot290.ddxs"); }
internal static class StaticSlot292 { public static IEnumerable<SegmentGraph.PointIndex.IndexEntry> ddxw(SegmentGraph.PointIndex index, List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second) => throw HiddenMember.Of("StaticSlot292.ddxw"); }
internal static class StaticSlot293 { public static ScaledPoint ddxy(ref SegmentGraph.PointIndex.IndexEntry entry) => throw HiddenMember.Of("StaticSlot293.ddxy"); }
internal static class StaticSlot294 { public static (long, long) ddya(SegmentGraph.PointIndex index, ScaledPoint point) => throw HiddenMember.Of("StaticSlot294.ddya"); }
internal static class StaticSlot299 { public static bool ddyk(ref SegmentGraph.PointIndex.IndexEntry entry, StringBuilder builder) => throw HiddenMember.Of("StaticSlot299.ddyk"); }
internal static class StaticSlot300 { public static long ddym(ref SegmentGraph.PointIndex.IndexEntry entry) => throw HiddenMember.Of("StaticSlot300.ddym"); }
internal static class StaticSlot301 { public static bool ddyo(SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) => throw HiddenMember.Of("StaticSlot301.ddyo"); }
internal static class StaticSlot302 { public static bool ddyq(ref SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) => throw HiddenMember.Of("StaticSlot302.ddyq"); }
internal static class StaticSlot303 { public static SegmentGraph.PointIndex.SortKeys ddys() => throw HiddenMember.Of("StaticSlot303.ddys"); }
internal static class StaticSlot305 { public static (long, long) ddyw(SegmentGraph.BucketGrid grid, ScaledPoint point) => throw HiddenMember.Of("StaticSlot305.ddyw"); }
internal static class StaticSlot306 { public static SegmentGraph.BucketGrid.BucketEnumerator ddyy(int state) => throw HiddenMember.Of("StaticSlot306.ddyy"); }
internal static class StaticSlot308 { public static void ddzc(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => throw HiddenMember.Of("StaticSlot308.ddzc"); }
internal static class StaticSlot309 { public static void ddze(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => throw HiddenMember.Of("StaticSlot309.ddze"); }
internal static class StaticSlot310 { public static IEnumerator ddzg(SegmentGraph.BucketGrid.BucketEnumerator enumerator) => throw HiddenMember.Of("StaticSlot310.ddzg"); }
internal static class StaticSlot311 { public static SegmentGraph.ContourPipeline ddzi() => throw HiddenMember.Of("StaticSlot311.ddzi"); }
internal static class StaticSlot312 { public static long ddzk(SliceCacheKey key) => throw HiddenMember.Of("StaticSlot312.ddzk"); }
internal static class StaticSlot314 { public static void ddzo(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot314.ddzo"); }
internal static class StaticSlot315 { public static void ddzq(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot315.ddzq"); }
internal static class StaticSlot316 { public static void ddzs(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot316.ddzs"); }
internal static class StaticSlot317 { public static IEnumerator ddzu(SegmentGraph.FlatteningEnumerator enumerator) => throw HiddenMember.Of("StaticSlot317.ddzu"); }
internal static class SelfInstanceHolder195 { public static void cbut(Segment segment, bool flag) => throw HiddenMember.Of("SelfInstanceHolder195.cbut"); }
internal static class SelfInstanceHolder197 { public static void cbux(Segment segment, bool flag) => throw HiddenMember.Of("SelfInstanceHolder197.cbux"); }
