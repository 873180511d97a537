/*
 * Converts between flat polygon lists, nested island lists and outer-plus-holes ExPolygons, and
 * wraps offsetting and Boolean clipping on these shapes. The flat-list forms lose the link between
 * an outer boundary and its holes, and IslandToExPolygons rebuilds that link from signed area. The
 * clipping helpers return an empty result or an unchanged copy when their input is empty or the
 * clipper throws. The Point2D helpers each build a new list with translated, scaled or rotated
 * copies of the points.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Flattens each ExPolygon into its outer ring followed directly by its holes. Null or
            /// empty rings are skipped, and an ExPolygon with a missing or empty outer ring loses
            /// its holes too. The result no longer marks which ring is a hole, so a caller must use
            /// ring orientation, as IslandToExPolygons does, to recover that.
            /// </summary>
            public static List<List<ScaledPoint>> ConvertExPolygonsToIsland(ExPolygons expolygons)
            {
                var polygons = new List<List<ScaledPoint>>();


                foreach (var exPoly in expolygons)
                {
                    if (exPoly?.Outer == null) continue;

                    if (exPoly.Outer.Count <= 0) continue;

                    polygons.Add(exPoly.Outer);

                    if (exPoly.Holes != null)
                    {
                        foreach (var hole in exPoly.Holes)
                        {
                            if (hole != null && hole.Count > 0)
                            {
                                polygons.Add(hole);
                            }
                        }
                    }
                }

                return polygons;
            }

            /// <summary>
            /// Each ring becomes its own ExPolygon with no holes, so rings meant as holes turn into
            /// separate outer shapes.
            /// </summary>
            public static ExPolygons ConvertIslandToExPolygons(List<List<ScaledPoint>> inputPolygons)
            {
                var expolygons = new ExPolygons();


                foreach (var points in inputPolygons)
                {
                    expolygons.Add(new ExPolygon { Outer = points });
                }

                return expolygons;
            }

            /// <summary>
            /// Null islands are skipped, and every ring of the rest becomes a hole-free ExPolygon,
            /// in island order.
            /// </summary>
            public static ExPolygons ConvertIslandsToExPolygons(List<List<List<ScaledPoint>>> islands)
            {
                ExPolygons expolygons = new ExPolygons();

                foreach (var polyGon in islands)
                {
                    if (polyGon != null)
                    {
                        foreach (var points in polyGon)
                        {
                            expolygons.Add(new ExPolygon { Outer = points });
                        }
                    }
                }

                return expolygons;
            }

            /// <summary>
            /// Rebuilds outer/hole grouping from signed area: a positive area starts a new
            /// ExPolygon, and a negative one is added as a hole to the most recent ExPolygon. This
            /// depends on the input listing each outer ring before its holes, as
            /// ConvertExPolygonsToIsland produces it.
            /// </summary>
            public static ExPolygons IslandToExPolygons(List<List<ScaledPoint>> areaOutlines)
            {
                var expolygons = new ExPolygons();
                var exPolygonsList = new List<ExPolygon>();

                ExPolygon current = null;

                // 各エリアを処理して ExPolygon グループを作成
                foreach (var edges in areaOutlines)
                {
                    double size = AreaCalculator5.CalculateArea(edges);

                    // A ring whose area is exactly Mathf.Epsilon matches neither branch and is
                    // dropped, as is a negative ring that comes before any positive one.
                    if (size > Mathf.Epsilon)
                    {
                        // 新しい ExPolygon を作成
                        current = new ExPolygon { Outer = edges };
                        exPolygonsList.Add(current);
                    }
                    else if (size < Mathf.Epsilon && exPolygonsList.Count > 0)
                    {
                        // 穴を追加 (最後の ExPolygon に紐づけ)
                        exPolygonsList.Last().Holes.Add(edges);
                    }
                }

                expolygons.AddRange(exPolygonsList);

                return expolygons;
            }

            /// <summary>
            /// Concatenates the rings of all islands into one list. A null islands argument or null
            /// island gives nothing rather than an error.
            /// </summary>
            public static List<List<ScaledPoint>> IslandsToPolygons(List<List<List<ScaledPoint>>> islands)
            {
                var polygons = new List<List<ScaledPoint>>();

                if (islands != null)
                {
                    foreach (var polyGon in islands)
                    {
                        if (polyGon != null)
                        {
                            polygons.AddRange(polyGon);
                        }
                    }
                }

                return polygons;
            }

            /// <summary>
            /// The result holds a new list with the same points, so adding to or removing from it
            /// leaves the caller's contour list unchanged.
            /// </summary>
            public static List<List<ScaledPoint>> ContourToIsland(List<ScaledPoint> contour)
            {
                if (contour == null || !contour.Any())
                {
                    return new List<List<ScaledPoint>>();
                }

                var result = new List<List<ScaledPoint>>
            {
                new List<ScaledPoint>(contour)
            };

                return result;
            }

            /// <summary>
            /// Same concatenation as IslandsToPolygons, but without the check for a null islands
            /// argument.
            /// </summary>
            public static List<List<ScaledPoint>> ConvertIslandsToPolygons(List<List<List<ScaledPoint>>> islands)
            {
                var polygons = new List<List<ScaledPoint>>();

                foreach (var polyGon in islands)
                {
                    if (polyGon != null)
                    {
                        polygons.AddRange(polyGon);
                    }
                }

                return polygons;
            }

            /// <summary>
            /// Returns a new list in which each point is moved by the offset, for example (3,4)
            /// with offset (1,-2) gives (4,2).
            /// </summary>
            public static List<Point2D> Translate(List<Point2D> points, Point2D offset)
            {
                if (points == null)
                    return new List<Point2D>();
                return points.Select(p => new Point2D(p.X + offset.X, p.Y + offset.Y)).ToList();
            }
            /// <summary>
            /// Scales about the origin rather than about the shape's centre, for example (3,4) with
            /// factor 2 gives (6,8), so a shape away from the origin also moves.
            /// </summary>
            public static List<Point2D> Scale(List<Point2D> points, double factor)
            {
                if (points == null)
                    return new List<Point2D>();
                return points.Select(p => new Point2D(p.X * factor, p.Y * factor)).ToList();
            }
            /// <summary>
            /// Rotates by angleDegrees around center using the standard rotation matrix, for
            /// example a 90 degree turn of (1,0) around (0,0) gives (0,1).
            /// </summary>
            public static List<Point2D> Rotate(List<Point2D> points, double angleDegrees, Point2D center)
            {
                if (points == null) 
                    return new List<Point2D>();

                double angle = Math.PI * angleDegrees / 180.0;
                double cosTheta = Math.Cos(angle);
                double sinTheta = Math.Sin(angle);

                return points.Select(p => new Point2D(
                    cosTheta * (p.X - center.X) - sinTheta * (p.Y - center.Y) + center.X,
                    sinTheta * (p.X - center.X) + cosTheta * (p.Y - center.Y) + center.Y
                )).ToList();
            }
            /// <summary>
            /// Offsets every ExPolygon by delta and returns the result as a tree. An empty input or
            /// an empty offset result gives an empty tree.
            /// </summary>
            public static PolygonTree OffsetExPolyTree(
                ExPolygons expolygons,
                double delta,
                GeometryJoinType joinType = GeometryJoinType.Square,
                double miterLimit = 2.0)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return PolygonTree.CreateEmptyPolyTree();

                var (offsetResult, result)
                    = ExPolygonOffsetter2.OffsetExPolygons(expolygons, delta, joinType, miterLimit);

                if (offsetResult == null || offsetResult.Count == 0)
                    return PolygonTree.CreateEmptyPolyTree();

                // Only when the offsetter's second return value is above 1 and delta is positive
                // is the offset output turned straight into a tree. Otherwise it goes through a
                // union with an empty clip set, which merges overlapping pieces into one tree.
                if (result > 1 && delta > Mathf.Epsilon)
                {
                    return PolyTreeBuilder.ToPolyTree(offsetResult);
                }

                return ClipperEngine.BooleansPolygonTree(GeometryClipType.Union, offsetResult, new ExPolygons(), GeometryFillRule.NonZero, ApplySafetyOffset.No);
            }

            /// <summary>
            /// Offsets each ring on its own with round joins, so the expanded rings of separate
            /// inputs are not merged and may overlap; run ClipperUnion on the result if one region
            /// is needed.
            /// </summary>
            public static List<List<ScaledPoint>> ExpandPolygons(List<List<ScaledPoint>> polygons, long expansionDistance)
            {
                if (polygons == null || !polygons.Any())
                {
                    return new List<List<ScaledPoint>>();
                }

                var result = new List<List<ScaledPoint>>();

                foreach (var points in polygons)
                {
                    // Null rings and rings with fewer points than the provided constant are
                    // skipped, not passed to the offsetter.
                    if (points == null || points.Count < ConstantProvider.GetConstant(8))
                        continue;

                    try
                    {
                        var polyOffset = new PolygonOffset(ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(41), Mathf.Epsilon);
                        polyOffset.AddPath(points, GeometryJoinType.Round, GeometryEndType.ClosedPolygon);

                        var outputPolygons = new List<List<ScaledPoint>>();
                        polyOffset.Execute(ref outputPolygons, expansionDistance);

                        result.AddRange(outputPolygons.Where(p => p != null && p.Count > 0));
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }


                return result;
            }
            /// <summary>
            /// Removes the clip area from the subject with the even-odd fill rule, so nested rings
            /// in either set act as holes.
            /// </summary>
            public static List<List<ScaledPoint>> SubtractPolygons(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
            {
                if (subject == null || !subject.Any())
                {
                    return new List<List<ScaledPoint>>();
                }

                if (clip == null || !clip.Any())
                {
                    // With nothing to subtract, a new outer list is returned, but it holds the
                    // same ring lists as subject.
                    return new List<List<ScaledPoint>>(subject);
                }

                try
                {
                    var clipper = new PolygonClipper();
                    var solution = new List<List<ScaledPoint>>();
                    clipper.Path(subject, GeometryPathRole.Subject, true);
                    clipper.Path(clip, GeometryPathRole.Clip, true);
                    clipper.Execute(GeometryClipType.Difference, solution, GeometryFillRule.EvenOdd);
                    return solution.Where(p => p != null && p.Count > 0).ToList();
                }
                catch (Exception _)
                {
                    return new List<List<ScaledPoint>>(subject);
                }
            }
            /// <summary>
            /// Keeps only the area covered by both sets, using the even-odd fill rule. When either
            /// set is missing or empty, or clipping throws, the result is empty because there can
            /// be no overlap.
            /// </summary>
            public static List<List<ScaledPoint>> IntersectPolygons(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
            {
                if (subject == null || !subject.Any() || clip == null || !clip.Any())
                {
                    return new List<List<ScaledPoint>>();
                }

                try
                {
                    var clipper = new PolygonClipper();
                    var solution = new List<List<ScaledPoint>>();
                    clipper.Path(subject, GeometryPathRole.Subject, true);
                    clipper.Path(clip, GeometryPathRole.Clip, true);
                    clipper.Execute(GeometryClipType.Intersection, solution, GeometryFillRule.EvenOdd);
                    return solution.Where(p => p != null && p.Count > 0).ToList();
                }
                catch (Exception _)
                {
                    return new List<List<ScaledPoint>>();
                }
            }
            /// <summary>
            /// Merges the rings into a flat list of result paths, using the same fill rule for
            /// subject and clip. Unlike the subtract and intersect helpers, it does not filter out
            /// null or empty paths. Any exception gives an empty list.
            /// </summary>
            public static List<List<ScaledPoint>> ClipperUnion(List<List<ScaledPoint>> polygons, GeometryFillRule fillType = GeometryFillRule.NonZero)
            {
                if (polygons == null || polygons.Count == 0)
                    return new List<List<ScaledPoint>>();

                try
                {
                    var clipper = new PolygonClipper();
                    var solution = new List<List<ScaledPoint>>();

                    clipper.Path(polygons, GeometryPathRole.Subject, true);
                    clipper.Execute(GeometryClipType.Union, solution, fillType, fillType);

                    return solution;
                }
                catch (Exception exception)
                {
                    return new List<List<ScaledPoint>>();
                }
            }
            /// <summary>
            /// Same union as ClipperUnion, but the result is a PolygonTree, which keeps the
            /// outer/hole nesting that the flat list loses. Errors give an empty tree.
            /// </summary>
            public static PolygonTree ClipperUnionPolyTree(List<List<ScaledPoint>> polygons, GeometryFillRule fillType = GeometryFillRule.NonZero)
            {
                if (polygons == null || polygons.Count == 0)
                    return PolygonTree.CreateEmptyPolyTree();

                try
                {
                    var clipper = new PolygonClipper();
                    var solution = PolygonTree.CreateEmptyPolyTree();

                    clipper.Path(polygons, GeometryPathRole.Subject, true);
                    clipper.Execute(GeometryClipType.Union, solution, fillType, fillType);

                    return solution;
                }
                catch (Exception _)
                {
                    return PolygonTree.CreateEmptyPolyTree();
                }
            }

            /// <summary>
            /// This overload takes ExPolygons, so holes are already marked. It unions them with an
            /// empty clip set and does not catch exceptions from the clipper.
            /// </summary>
            public static PolygonTree ClipperUnionPolyTree(ExPolygons expolygons, GeometryFillRule fillType = GeometryFillRule.NonZero)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return PolygonTree.CreateEmptyPolyTree();

                return ClipperEngine.BooleansPolygonTree(GeometryClipType.Union, expolygons, new ExPolygons(), fillType, ApplySafetyOffset.No);
            }
        }
    }
}
