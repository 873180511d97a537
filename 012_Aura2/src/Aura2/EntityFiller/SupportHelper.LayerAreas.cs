/*
 * Shapes support geometry layer by layer. It walks a polyline path and trims it against a distance
 * limit, and builds each layer's normal and tree support areas with Clipper2 path operations
 * before converting them to nested ScaledPoint lists. It also sorts, numbers and resets support
 * layer records. SortAndNumberLayers and ResetLayerState write the same per-layer fields and both
 * use -1 as the index of an unnumbered layer. AdvanceSupportPath updates its start and end indexes
 * through ref parameters and edits points of the cursor's path in place, so callers must keep
 * using the updated indexes.
 */
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Numerics;
using System.Threading;
using Aura2.Aura.Models.Enums;
using PathGroup = Aura2.EntityFiller.TreeGeometry.TreeClipper2D.PathGroup;

namespace Aura2.EntityFiller;

/// <summary>
/// Provides helper methods for generating supports using Clipper2.
/// </summary>
public static partial class SupportHelper
{
    /// <summary>
    /// Moves the start index <paramref name="b"/> and the end index <paramref name="c"/> of a path towards each other
    /// while the gap between them stays within the allowed distance, then moves the end points onto that distance.
    /// </summary>
    /// <returns><c>true</c> when the path has been used up.</returns>
    private static bool AdvanceSupportPath(Point64 a, ref int b, ref int c, ArcPathBuilder.ArcCursor d,
        double e, long i)
    {
        // The builder holds the path being walked, and its point count drives every loop exit and
        // return below.
        ArcPathBuilder l = PathCursorFactory.GetBuilder(d);
        // v is a squared-distance limit: every gap below is a squared distance compared against
        // it, so no square roots are taken while walking.
        double v = AngleCalculator2.Compute(i);
        // p changes only while the end index c advances, and q only while the start index b
        // advances.
        var p = PathPhase.AtStart;             // 起始位置
        var q = PathPhase.AtStart;             // 结束位置
        Point64 r = PointCursorReader.GetPoint(l, b); // 起始运算点
        Point64 s = PointCursorReader.GetPoint(l, c); // 结束运算点
        Point64 t = default, w = default;
        // x starts at the largest long so that, when no Break gap gets recorded, the later x < y
        // test fails.
        double x = long.MaxValue;

        // Each pass advances one side or records why that side stopped, and stops once fewer than
        // three points remain.
        while (ArcCounter.Count(l) >= 3)
        {
            // When both sides hit Break, the points just beyond each end are compared; if they are
            // within v, both ends step inward together and both phases restart.
            if (p == PathPhase.Break && q == PathPhase.Break)
            {
                t = PointCursorReader.GetPoint(l, ArcIndexLookup.Resolve(l, b));
                w = PointCursorReader.GetPoint(l, ArcNextFinder.Next(l, c));
                double gap = PointDistanceCalculator2.DistanceSquared(t, w);    // 计算点的两点之间距离
                if (gap <= v)
                {
                    // 移动位置 
                    b = ArcIndexLookup.Resolve(l, CursorStartStepper.Step(d, b));
                    c = CursorEndStepper.Step(d, c);
                    // Stepping consumes points, and two or fewer left means the path is used up.
                    if (ArcCounter.Count(l) <= 2)
                    {
                        return true;
                    }

                    p = PathPhase.AtStart;
                    q = PathPhase.AtStart;
                    e = gap;
                    r = t;
                    s = w;
                    continue;
                }

                // The gap across both broken ends is kept in x for the adjustment after the loop.
                x = gap;
                break;
            }

            // Neither side can advance any more.
            if (p != PathPhase.AtStart && q != PathPhase.AtStart)
            {
                break;
            }

            // The end side advances when the start side has already stopped, or when both are open
            // and the end point s lies closer to a than r, so the end nearer to a is consumed
            // first.
            if (p == PathPhase.AtStart &&
                (q != PathPhase.AtStart || PointDistanceCalculator2.DistanceSquared(s, a) < PointDistanceCalculator2.DistanceSquared(r, a)))
            {
                w = PointCursorReader.GetPoint(l, ArcNextFinder.Next(l, c));
                // A positive cross product of (s−r) and (w−r) puts the next point on the positive
                // side of the r→s line, so this side stops with Reverse; checked arithmetic throws
                // OverflowException instead of wrapping.
                if (checked(CrossProductCalc.Cross(s.X - r.X, s.Y - r.Y, w.X - r.X, w.Y - r.Y)) > 0)
                {
                    p = PathPhase.Reverse;
                    continue;
                }

                // k is measured from the opposite end r, so the end only advances while the span
                // between both ends stays within v.
                var k = PointDistanceCalculator2.DistanceSquared(r, w);
                if (k > v)
                {
                    p = PathPhase.Break;
                    x = k;
                    continue;
                }

                // e keeps the squared span of the last accepted step.
                c = CursorEndStepper.Step(d, c);
                s = w;
                e = k;
                continue;
            }

            // Mirror of the branch above for the start side, testing the point at the resolved
            // start index against the end point s.
            t = PointCursorReader.GetPoint(l, ArcIndexLookup.Resolve(l, b));
            if (checked(CrossProductCalc.Cross(t.X - s.X, t.Y - s.Y, r.X - s.X, r.Y - s.Y)) > 0)
            {
                q = PathPhase.Reverse;
                continue;
            }

            var m = PointDistanceCalculator2.DistanceSquared(t, s);
            if (m > v)
            {
                q = PathPhase.Break;
                x = m;
                continue;
            }

            b = ArcIndexLookup.Resolve(l, CursorStartStepper.Step(d, b));
            r = t;
            e = m;
        }

        // With three or fewer points left the path counts as used up, and it is emitted only when
        // fewer than three remain or both sides broke.
        if (ArcCounter.Count(l) <= 3)
        {
            if (ArcCounter.Count(l) < 3 ||
                p == PathPhase.Break && q == PathPhase.Break)
            {
                ArcEmitter.Emit(l);
            }

            return true;
        }

        // y is a second squared limit computed from i - 45; both sides reversed, or a last
        // accepted span above y, leaves the points untouched and reports the path as still in use.
        var y = AngleCalculator2.Compute(checked(i - 45));
        if (p == PathPhase.Reverse && q == PathPhase.Reverse || e > y)
        {
            return false;
        }

        // A Break gap below y is absorbed: each broken side steps one more point inward instead of
        // moving a point.
        if (x < y)
        {
            if (p == PathPhase.Break)
            {
                b = ArcIndexLookup.Resolve(l, CursorStartStepper.Step(d, b));
            }

            if (q == PathPhase.Break)
            {
                c = CursorEndStepper.Step(d, c);
            }

            return ArcCounter.Count(l) <= 2;
        }

        // One side reversed and the other broke; the swap makes r and t describe the broken side,
        // whose point is then slid along its outgoing segment.
        if (p == PathPhase.Reverse || q == PathPhase.Reverse)
        {
            // 交换
            if (p == PathPhase.Break)
            {
                (s, r) = ValueTuple.Create(r, s);
                (w, t) = ValueTuple.Create(t, w);
            }

            var dx = (double)t.X - r.X;
            var dy = (double)t.Y - r.Y;
            var ea = (double)r.X - s.X;
            var ew = (double)r.Y - s.Y;
            var ex = HypotenuseCalc.LengthSquared(dx, dy);
            double linear = 2 * (ea * dx + ew * dy);
            // id is the larger root of ex·id² + linear·id + (|r−s|² − v) = 0, where |(r−s) +
            // id·(t−r)|² equals v. Example: r−s = (3,0), t−r = (1,0) and v = 25 give ex 1, linear
            // 6, discriminant 100 and id 2, so the distance becomes 5.
            double discriminant = linear * linear - 4 * ex * (HypotenuseCalc.LengthSquared(ea, ew) - v);
            double id = (-linear + Math.Sqrt(discriminant)) / (2 * ex);
            // The moved point belongs to the broken side: c when the end side broke, b otherwise.
            var index = p == PathPhase.Break ? c : b;
            PathCursorWriter.SetPoint(l, index, PointOffsetCalculator.Offset(PointCursorReader.GetPoint(l, index), dx, dy, id));
            return false;
        }

        // Here both sides broke and x is at least y. Both end points move by the same fraction dl
        // along their outgoing segments, interpolating from sqrt(e) to sqrt(x) with i read as a
        // length. Example: e = 100, x = 400 and i = 15 give dl = (15 − 10) / (20 − 10) = 0.5.
        double dk = Math.Sqrt(e);
        double dl = (i - dk) / (Math.Sqrt(x) - dk);
        PathCursorWriter.SetPoint(l, b, PointOffsetCalculator.Offset(PointCursorReader.GetPoint(l, b), (double)t.X - r.X, (double)t.Y - r.Y, dl));
        PathCursorWriter.SetPoint(l, c, PointOffsetCalculator.Offset(PointCursorReader.GetPoint(l, c), (double)w.X - s.X, (double)w.Y - s.Y, dl));
        return false;
    }

    /// <summary>
    /// The products are formed in BigInteger so a·d − b·c cannot overflow long; the result is -1, 0
    /// or 1.
    /// </summary>
    private static int CrossSign(long a, long b, long c, long d)
    {
        return (new BigInteger(a) * d - new BigInteger(b) * c).Sign;
    }

    /// <summary>
    /// Operands are widened to double before multiplying, so large coordinates lose precision
    /// rather than overflow; the helpers below follow the same rule.
    /// </summary>
    private static double DotProduct3(long a, long b, long c, long d)
    {
        return (double)a * c + (double)b * d;
    }

    private static double Square2(long a)
    {
        return (double)a * a;
    }

    private static double SumOfSquares(long a, long b)
    {
        return (double)a * a + (double)b * b;
    }

    private static double SumOfSquaresDouble(double a, double b)
    {
        return a * a + b * b;
    }

    /// <summary>
    /// The coordinate differences are taken in a checked context, so an overflowing subtraction
    /// throws OverflowException.
    /// </summary>
    private static double PointDistance(Point64 a, Point64 b)
    {
        return checked(DotProductCalc.LengthSquared(a.X - b.X, a.Y - b.Y));
    }

    /// <summary>
    /// Each scaled offset is truncated toward zero by the long cast, and in this checked context an
    /// out-of-range cast or sum throws OverflowException.
    /// </summary>
    private static Point64 OffsetPoint(Point64 a, double b, double c, double d)
    {
        return checked(new Point64(a.X + (long)(b * d), a.Y + (long)(c * d)));
    }

    /// <summary>
    /// Converts the support areas of a session to a Paths64 object.
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
    internal static Paths64 BuildClipperPaths(SessionSet settings)
    {
        var areas = LayerPathSource2.GetAreas(settings);

        // Only an empty outer list throws; areas whose inner lists are all empty yield an empty
        // result.
        if (areas.Count == 0)
        {
            throw new InvalidOperationException("Supports has no area");
        }

        // Every point sequence of every area is flattened into a single list of Path64, so the
        // grouping by area is not kept.
        return PathListFactory.ToPaths64(areas.SelectMany(selector: area => area)
           .Select(selector: points =>
           {
               return new Path64(points.Select(selector: point =>
               {
                   return new Point64(point.X, point.Y);
               }));
           }));
    }

    internal static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> ComputeLayerAreas(IReadOnlyList<SupportLayerData> a, PathGroup b, Paths64 c = null, CancellationToken d = default(CancellationToken))
    {
        // 各种检查
        ArgumentNullException.ThrowIfNull(argument: a, paramName: nameof(a));
        ArgumentNullException.ThrowIfNull(argument: b, paramName: nameof(b));

        // The layer paths and both offset path lists are indexed by i below, so each must hold
        // exactly one entry per layer in a.
        if (LayerPathReader.GetPaths(b).Count != a.Count ||
            ClipperOffsetSource.GetPaths(LayerOffsetSource.Get(b)).Count != a.Count ||
            ClipperOffsetCounter.GetPaths(LayerOffsetSource.Get(b)).Count != a.Count)
        {
            throw new ArgumentException(message: "Invalid bounding box size", paramName: nameof(b));
        }

        var supportAreas = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();
        for (int i = 0; i < a.Count; i++)
        {
            // Cancellation is checked before and between the costly path operations of each layer.
            d.ThrowIfCancellationRequested(); // 如果请求取消, 则执行取消动作
            var pola = a[i];
            // A null entry throws even after earlier layers were processed, and the partly filled
            // dictionary is discarded.
            if (pola == null)
            {
                throw new ArgumentException(message: "Supports input contains nulls (OUT OF BOUNDS)", paramName: nameof(a));
            }

            // The tree area comes from the i-th entries of the two offset path lists.
            Paths64 treeArea = PathOperationRunner.Run(
                ClipperOffsetSource.GetPaths(LayerOffsetSource.Get(b))[i],
                ClipperOffsetCounter.GetPaths(LayerOffsetSource.Get(b))[i]);
            d.ThrowIfCancellationRequested(); // 如果请求取消, 则执行取消动作
            Paths64 layerArea = LayerPathReader.GetPaths(b)[i];

            // An exclusion set c is subtracted with NonZero from both areas before they are
            // combined, so the normal area built from them also avoids it.
            if (c != null)
            {
                treeArea = PathDifference.Apply(treeArea, c, FillRule.NonZero);
                layerArea = PathDifference.Apply(layerArea, c, FillRule.NonZero);
            }

            Paths64 normalArea = LayerPathCombiner.Combine(layerArea, treeArea);

            d.ThrowIfCancellationRequested(); // 如果请求取消, 则执行取消动作

            // Layers with no area at all get no dictionary entry, so callers must treat a missing
            // key as empty.
            if (normalArea.Count == 0 && treeArea.Count == 0)
            {
                continue;
            }

            // Item1 holds the normal area and Item2 the tree area; a layer object listed twice in
            // a keeps only its last result.
            supportAreas[pola] = (ScaledPathConverter.Convert(normalArea), ScaledPathConverter.Convert(treeArea));
        }

        return supportAreas;
    }

    /// <summary>
    /// Converts Paths64 to a list of list of list of ScaledPoints (a 3d array of polygons/paths/points).
    /// </summary>
    /// <param name="paths">The paths to convert.</param>
    /// <returns>The converted ScaledPoints paths.</returns>
    private static List<List<List<ScaledPoint>>> ConvertPathsToScaled(Paths64 paths)
    {
        var polylines = new List<List<List<ScaledPoint>>>();

        // Paths are grouped per polygon, and every point gets Z = 0. Paths with fewer than three
        // points are dropped and a polygon left empty is skipped, so every result entry holds at
        // least one path of three or more points.
        foreach (var polyPath in PolygonGrouper.Group(paths))
        {
            var scaledPath = new List<List<ScaledPoint>>();
            foreach (var path in polyPath)
            {
                var scaledPoints = new List<ScaledPoint>(path.Count);
                foreach (var point in path)
                {
                    scaledPoints.Add(new ScaledPoint(point.X, point.Y, 0));
                }

                if (scaledPoints.Count >= 3)
                {
                    scaledPath.Add(scaledPoints);
                }
            }

            if (scaledPath.Count > 0)
            {
                polylines.Add(scaledPath);
            }
        }

        return polylines;
    }

    /// <summary>
    /// Each of these wrappers passes its value to one transformer and adds no logic.
    /// </summary>
    internal static double TransformDoubleOne(double a)
    {
        return DoubleRounder.Apply(a);
    }

    internal static double TransformDoubleTwo(double a)
    {
        return DoubleTransformerTwo.Apply(a);
    }

    internal static double TransformDoubleThree(double a)
    {
        return DoubleTransformerThree.Apply(a);
    }

    internal static double TransformDoubleFour(double a)
    {
        return DoubleTransformerFour.Apply(a);
    }

    internal static double TransformDoubleFive(double a)
    {
        return DoubleTransformerFive.Apply(a);
    }

    internal static double TransformDoubleSix(double a)
    {
        return DoubleTransformerSix.Apply(a);
    }

    internal static double TransformDoubleSeven(double a)
    {
        return DoubleTransformerSeven.Apply(a);
    }

    internal static SupportType GetSupportType(ProfileTotal a)
    {
        ArgumentNullException.ThrowIfNull(argument: a, paramName: nameof(a));

        return a.SupportType;
    }

    internal static NormalSupportStyle GetNormalSupportStyle(ProfileTotal a)
    {
        ArgumentNullException.ThrowIfNull(argument: a, paramName: nameof(a));

        // The override check wins over the stored style, and a stored style equal to the enum
        // default also falls back to NormalA.
        if (NormalStyleOverride.IsEnabled(a))
        {
            return NormalSupportStyle.NormalA;
        }

        if (a.NormalSupportStyle != default)
        {
            return a.NormalSupportStyle;
        }

        return NormalSupportStyle.NormalA;
    }

    internal static bool IsTreeSupportWithFlag(TreeSupportStyle a, bool b)
    {
        // True only when the flag is set and the style is anything but Keen.
        return a != TreeSupportStyle.Keen && b;
    }

    internal static List<SupportLayerData> SortAndNumberLayers(IEnumerable<SupportLayerData> a)
    {
        // A null sequence is treated as empty.
        var data = a ?? Array.Empty<SupportLayerData>();
        var list = data.Where(DelegateCache2.Instance.IsLayerPresent2)
            .OrderBy(DelegateCache2.Instance.GetLayerDepth)
            .ToList();

        if (list.Count == 0)
        {
            return list;
        }

        // Every present layer is first marked unnumbered with type 0 and index -1, so layers
        // filtered out below keep those values.
        foreach (var supportLayerData in list)
        {
            LayerTypeSetter.Set(supportLayerData, 0);
            LayerIndexSetter.Set(supportLayerData, -1);
        }

        List<SupportLayerData> selected;
        // If no layer has a support entity, all present layers are numbered; otherwise only those
        // passing HasSupportEntityOrFlag are.
        if (!list.Any(DelegateCache2.Instance.HasSupportEntity))
        {
            selected = list;
        }
        else
        {
            selected = list.Where(DelegateCache2.Instance.HasSupportEntityOrFlag).ToList();
        }

        int previousCount = 0;
        // Each layer's type value is the rise in its count over the previous selected layer, and
        // its index is its position in selected. Example: counts 3, 5, 9 give types 3, 2, 4 and
        // indexes 0, 1, 2. An equal or falling count throws and leaves the earlier layers already
        // numbered.
        for (int index = 0; index < selected.Count; index++)
        {
            var layer = selected[index];
            int layerCount = checked(LayerCountReader2.Read(layer) - previousCount);
            if (layerCount <= 0)
            {
                throw new InvalidOperationException("Invalid support layer: a layer was not set correctly");
            }

            LayerTypeSetter.Set(layer, layerCount);
            LayerIndexSetter.Set(layer, index);
            previousCount = LayerCountReader2.Read(layer);
        }

        return selected;
    }

    internal static void ResetLayerState(IEnumerable<SupportLayerData> a)
    {
        var data = a ?? Array.Empty<SupportLayerData>();
        // Null entries are skipped. Each other layer gets zeroed counters, fresh empty lists, a
        // cleared flag and the -1 index that marks it as unnumbered.
        foreach (var current in data.Where(DelegateCache2.Instance.IsLayerNotNull))
        {
            LayerTypeSetter.Set(current, 0);
            MaxLayerWriter.Set(current, 0);
            MaxLayerWriter2.Set(current, 0);
            SupportAreaWriterC.Set(current, new List<List<List<ScaledPoint>>>());
            LayerSegmentReset.Set(current, new List<PathLayout>());
            LayerFlagWriter.Set(current, false);
            LayerIndexSetter.Set(current, -1);
        }
    }

    private static bool HasMicroLayerAreas(List<(SupportLayerData, SupportMicroLayerAreas)> a)
    {
        // The Any check runs only when SafeListExtension.TrueAny accepts the list; otherwise the
        // result is false.
        if (SafeListExtension.TrueAny(a))
        {
            return a.Any(DelegateCache2.Instance.HasLargeMicroArea);
        }

        return false;
    }

    private static bool HasSupportLayerCount(SupportLayerData layer, bool areaPathExists)
    {
        // A null layer never counts; when no area path exists any non-null layer passes, otherwise
        // its longest edge must be positive.
        return layer != null && (!areaPathExists || LayerLongestEdge.Get(layer) > 0);
    }
}
