/*
 * Collects subject, clip and open-subject paths as ScaledPoint lists, runs boolean operations on
 * them through a ClipperD engine, and converts the results back into ScaledPoint paths or a
 * PolygonTree. The added paths stay in the instance until Clear, so several Execute calls can
 * reuse the same input. When subject and clip fill rules differ, each side is first unioned under
 * its own rule and the main operation then runs under NonZero. Static helpers cover area,
 * orientation, point-in-polygon, bounds, tree flattening and simplification; simplification builds
 * a fresh clipper and then splits contours at repeated vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2ZLib;

namespace Aura2.Geometry;

public sealed partial class PolygonClipper
{
    private static readonly int Precision = ConstantProvider.GetConstant(13);
    private static readonly double ScaleFactor = ConstantProvider.NumericConstants(9);
    private static readonly double OrientationThreshold = ConstantProvider.NumericConstants(7);
    private static readonly double RoundingFactor = ConstantProvider.NumericConstants(3);

    /// <summary>
    /// Stored paths are only read when an Execute call builds its engine.
    /// </summary>
    private readonly PathsD _subjects = new();
    private readonly PathsD _clips = new();
    private readonly PathsD _openSubjects = new();

    public bool PreserveCollinear { get; set; } = false;
    public bool ReverseSolution { get; set; } = false;
    public bool SplitTouchingContours { get; set; } = false;

    public void Clear()
    {
        _subjects.Clear();
        _clips.Clear();
        _openSubjects.Clear();
    }

    /// <summary>
    /// Returns false without storing the path when it has too few points: closed paths need three,
    /// open paths two. A closed path of two points is dropped. Open paths are only accepted with
    /// the Subject role.
    /// </summary>
    public bool AddPath(IEnumerable<ScaledPoint> path, GeometryPathRole role, bool closed = true)
    {
        ArgumentNullException.ThrowIfNull(path);
        if (!closed && role != GeometryPathRole.Subject)
            throw new ArgumentException("Closed paths must be flagged closed.", nameof(role));
        var list = ToLibPathD(path);
        if (list.Count < (closed ? 3 : 2)) return false;
        (closed ? (role == GeometryPathRole.Subject ? _subjects : _clips) : _openSubjects).Add(list);
        return true;
    }

    /// <summary>
    /// The result is true if at least one path was stored, so one degenerate path does not fail the
    /// whole batch.
    /// </summary>
    public bool AddPaths(IEnumerable<IEnumerable<ScaledPoint>> paths, GeometryPathRole role, bool closed)
    {
        var ok = false;
        foreach (var path in paths) ok |= AddPath(path, role, closed);
        return ok;
    }

    public bool Execute(GeometryClipType operation, List<List<ScaledPoint>> solution,
        GeometryFillRule fillRule = GeometryFillRule.EvenOdd)
        => Execute(operation, solution, fillRule, fillRule);

    public bool Execute(GeometryClipType operation, List<List<ScaledPoint>> solution,
        GeometryFillRule subjectRule, GeometryFillRule clipRule)
    {
        // The flat-list result has nowhere to put open paths, so this overload refuses to run
        // while any are stored.
        if (_openSubjects.Count != 0)
            throw new InvalidOperationException("Use Execute(ClosedPaths, OpenPaths, Tree) for open paths.");
        solution.Clear();
        var clipper = BuildClipper(subjectRule, clipRule);
        var closed = new PathsD();
        var success = clipper.Execute(MapOperation(operation), GetFillRule(subjectRule, clipRule), closed);
        if (success)
        {
            var paths = ToScaledPaths(closed);
            // A step that only runs when SplitTouchingContours is set, which SimplifyPolygons
            // does.
            solution.AddRange(SplitTouchingContours ? Clean(paths) : paths);
        }
        return success;
    }

    public bool Execute(GeometryClipType operation, PolygonTree solution,
        GeometryFillRule fillRule = GeometryFillRule.EvenOdd)
        => Execute(operation, solution, fillRule, fillRule);

    public bool Execute(GeometryClipType operation, PolygonTree solution,
        GeometryFillRule subjectRule, GeometryFillRule clipRule)
    {
        solution.Clear();
        var clipper = BuildClipper(subjectRule, clipRule);
        var tree = new PolyTreeD();
        var open = new PathsD();
        // Open-path results come back separately in open, and BuildTree combines both into the
        // caller's tree.
        var ok = clipper.Execute(MapOperation(operation), GetFillRule(subjectRule, clipRule), tree, open);
        if (ok) solution.BuildTree(tree, open);
        return ok;
    }

    private ClipperD BuildClipper(GeometryFillRule subjectRule, GeometryFillRule clipRule)
    {
        var c = new ClipperD(Precision);
        c.PreserveCollinear = PreserveCollinear;
        c.ReverseSolution = ReverseSolution;
        // Paths pass through unchanged when both rules match; otherwise each side is normalized
        // under its own rule, so the NonZero rule picked by GetFillRule applies to already
        // resolved regions.
        c.AddSubject(subjectRule == clipRule ? _subjects : ReversePaths(_subjects, subjectRule));
        c.AddClip(subjectRule == clipRule ? _clips : ReversePaths(_clips, clipRule));
        c.AddOpenSubject(_openSubjects);
        return c;
    }

    /// <summary>
    /// Unions the paths with themselves under the given rule, so overlaps and self-intersections
    /// are resolved before the main operation. Failure throws rather than returning false, unlike
    /// Execute.
    /// </summary>
    private PathsD ReversePaths(PathsD paths, GeometryFillRule rule)
    {
        var clipper = new ClipperD(Precision);
        clipper.PreserveCollinear = PreserveCollinear;
        clipper.AddSubject(paths);
        var solution = new PathsD();
        if (!clipper.Execute(ClipType.Union, ToLibFillRule(rule), solution))
            throw new InvalidOperationException("Unable to normalize polygon orientation.");
        return solution;
    }

    /// <summary>
    /// A single shared rule passes straight through. Mixed rules fall back to NonZero, which relies
    /// on BuildClipper having normalized both inputs.
    /// </summary>
    private static FillRule GetFillRule(GeometryFillRule s, GeometryFillRule c)
        => s == c ? ToLibFillRule(s) : FillRule.NonZero;

    internal static FillRule ToLibFillRule(GeometryFillRule rule) => rule switch
    {
        GeometryFillRule.EvenOdd => FillRule.EvenOdd,
        GeometryFillRule.NonZero => FillRule.NonZero,
        GeometryFillRule.Positive => FillRule.Positive,
        GeometryFillRule.Negative => FillRule.Negative,
        _ => throw new ArgumentOutOfRangeException(nameof(rule))
    };

    private static ClipType MapOperation(GeometryClipType operation) => operation switch
    {
        GeometryClipType.Intersection => ClipType.Intersection,
        GeometryClipType.Union => ClipType.Union,
        GeometryClipType.Difference => ClipType.Difference,
        GeometryClipType.Xor => ClipType.Xor,
        _ => throw new ArgumentOutOfRangeException(nameof(operation))
    };

    internal static PathD ToLibPathD(IEnumerable<ScaledPoint> path) => new(path.Select(p => (PointD)p));
    internal static List<List<ScaledPoint>> ToScaledPaths(PathsD paths) => paths.Select(p => p.Select(pt => new ScaledPoint(pt)).ToList()).ToList();

    /// <summary>
    /// The library area is multiplied by ScaleFactor twice, once per axis, then rounded by Q3.
    /// </summary>
    public static double Area(List<ScaledPoint> path) =>
        Q3(Clipper2ZLib.Clipper.Area(ToLibPathD(path)) * ScaleFactor * ScaleFactor);

    /// <summary>
    /// True only when the rounded, scaled area reaches OrientationThreshold, so the sign of the
    /// area decides the result.
    /// </summary>
    public static bool Orientation(List<ScaledPoint> path) =>
        Area(path) >= OrientationThreshold;

    /// <summary>
    /// Maps the library result to three codes: -1 on the boundary, 1 inside, 0 outside.
    /// </summary>
    public static int PointInPolygon(ScaledPoint point, List<ScaledPoint> path)
    {
        var result = Clipper2ZLib.Clipper.PointInPolygon((PointD)point, ToLibPathD(path), Precision);
        if (result == PointInPolygonResult.IsOn) return -1;
        return result == PointInPolygonResult.IsInside ? 1 : 0;
    }

    public static Clipper2Lib.Rect64 GetBounds(IEnumerable<IEnumerable<ScaledPoint>> paths)
    {
        var clipperPaths = new Clipper2Lib.PathsD(paths.Select(p =>
            new Clipper2Lib.PathD(p.Select(pt => new Clipper2Lib.PointD(pt.X, pt.Y)))));
        var bounds = Clipper2Lib.Clipper.GetBounds(clipperPaths);
        // If every path is empty, a zero rectangle is returned instead of the library bounds.
        return clipperPaths.Any(p => p.Count > 0)
            ? new(SafeRound(bounds.left), SafeRound(bounds.top), SafeRound(bounds.right), SafeRound(bounds.bottom)) : new(0, 0, 0, 0);
    }
    /// <summary>
    /// Scales, then rounds halves away from zero; the checked conversion throws OverflowException
    /// when the result does not fit in a long.
    /// </summary>
    private static long SafeRound(double v) =>
        checked((long)Math.Round(v * ScaleFactor, MidpointRounding.AwayFromZero));
    /// <summary>
    /// Rounds to a step of one over RoundingFactor, halves away from zero.
    /// </summary>
    private static double Q3(double v) => Math.Round(v * RoundingFactor, MidpointRounding.AwayFromZero) / RoundingFactor;

    // PolyTree helpers
    public static List<List<ScaledPoint>> ClosedPathsFromPolyTree(PolygonTree tree) => Flatten(tree, false);
    public static List<List<ScaledPoint>> OpenPathsFromPolyTree(PolygonTree tree) => Flatten(tree, true);
    /// <summary>
    /// Only the tree's direct children are examined, so nested holes and islands below them are not
    /// collected.
    /// </summary>
    private static List<List<ScaledPoint>> Flatten(PolygonTree tree, bool wantOpen)
    {
        var list = new List<List<ScaledPoint>>();
        foreach (var node in tree.Childs)
            if (node.IsOpen == wantOpen) list.Add(new(node.Contour));
        return list;
    }

    // Polygon simplification
    public static List<List<ScaledPoint>> SimplifyPolygon(List<ScaledPoint> path, GeometryFillRule rule = GeometryFillRule.EvenOdd) => SimplifyPolygons([path], rule);
    public static List<List<ScaledPoint>> SimplifyPolygons(List<List<ScaledPoint>> paths, GeometryFillRule rule = GeometryFillRule.EvenOdd)
    {
        var c = new PolygonClipper();
        c.SplitTouchingContours = true;
        c.AddPaths(paths, GeometryPathRole.Subject, true);
        var solution = new List<List<ScaledPoint>>();
        if (!c.Execute(GeometryClipType.Union, solution, rule, rule))
            throw new InvalidOperationException("Unable to resolve simplification result.");
        return solution;
    }

    /// <summary>
    /// Splits a contour wherever a vertex repeats. For A,B,C,B,D the second B at i=3 matches j=1,
    /// so [B,C] is appended as a new path and removed, leaving A,B,D.
    /// </summary>
    private static List<List<ScaledPoint>> Clean(List<List<ScaledPoint>> paths)
    {
        for (var p = 0; p < paths.Count; p++)
        {
            var path = paths[p];
            var touches = new Dictionary<ScaledPoint, int>();
            for (var i = 0; i < path.Count; i++)
            {
                // i > j + 1 ignores consecutive duplicates, and the last test skips a final point
                // that only repeats the first one to close the ring.
                if (touches.TryGetValue(path[i], out var j) && i > j + 1 && (j != 0 || i != path.Count - 1))
                {
                    paths.Add(path.GetRange(j, i - j));
                    path.RemoveRange(j, i - j);
                    // Decrementing p rescans the shortened path from the start; paths split off at
                    // the end of the list are scanned later by the same loop.
                    p--; break;
                }
                touches[path[i]] = i;
            }
        }
        return paths;
    }

    public static List<ScaledPoint> CleanPolygon(List<ScaledPoint> path, double distance = 1.415, bool isClosed = true)
        => CleanPolygonCore(path, distance, isClosed);

    /// <summary>
    /// Every path is treated as closed here.
    /// </summary>
    public static List<List<ScaledPoint>> CleanPolygons(List<List<ScaledPoint>> paths, double distance = 1.415)
        => paths.Select(p => CleanPolygon(p, distance, true)).ToList();
}
