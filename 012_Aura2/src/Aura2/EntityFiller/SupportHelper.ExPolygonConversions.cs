using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {

            /// <summary>
            /// Проверяет, пересекает ли отрезок хоть один полигон.
            /// Отрезок добавляется как открытый путь и пересекается с замкнутыми полигонами.
            /// </summary>
            /// <param name="start">Начальная точка отрезка</param>
            /// <param name="end"> Конечная точка отрезка</param>
            /// <param name="polygons">
            ///    Список полигонов. Каждый полигон хранится как List&lt;ScaledPoint&gt;.
            /// </param>
            /// <returns>
            /// true — если в результате пересечения есть контур хотя бы с двумя различными точками;
            /// false — иначе.
            /// </returns>
            public static bool LineIntersectsPolygons(Point2D start, Point2D end, List<List<ScaledPoint>> polygons)
            {
                // Если полигонов нет или оба концы одинаковы – сразу false
                if (polygons == null || polygons.Count == 0)
                    return false;
                // A zero-length segment has no extent, so it cannot cross an outline in any way
                // that matters here.
                if (start.X == end.X && start.Y == end.Y)
                    return false;

                // Шаг 1. Фильтруем только контуры, где Count ≥ 3
                var purePolys = polygons.Where(p => p != null && p.Count >= 3).ToList();
                if (purePolys.Count == 0)
                    return false;

                // Шаг 2. Пересекаем отрезок (открытый путь) с полигонами.
                var clipper = new PolygonClipper();
                clipper.AddPath(new List<ScaledPoint>()
                {
                    new ScaledPoint(start.X, start.Y),
                    new ScaledPoint(end .X, end.Y)
                }, GeometryPathRole.Subject, false);

                // The polygons are added as closed clip paths and the segment as the open subject.
                // Swapping these roles would intersect areas instead of clipping the line.
                clipper.AddPaths(purePolys, GeometryPathRole.Clip, true);

                var tree = new PolygonTree();
                clipper.Execute(GeometryClipType.Intersection,
                                tree,
                                GeometryFillRule.NonZero,
                                GeometryFillRule.NonZero);

                // Шаг 3. Проверяем контуры результата.
                foreach (var contour in PolygonTreeUtils.FlattenPolygonTree(tree))
                {
                    // Open subject paths come back from the intersection as pieces of the segment.
                    // A piece with fewer than two points is skipped here, since it cannot have
                    // any length.
                    if (contour == null || contour.Count < 2)
                        continue;

                    // Есть ли в контуре хотя бы две различные точки
                    var firstPoint = contour[0];
                    for (int i = 1; i < contour.Count; i += 1)
                    {
                        // The result only counts as a crossing if the piece has real length. A
                        // piece made of one repeated point is a touch at a single point and does
                        // not count.
                        if (contour[i].X != firstPoint.X || contour[i].Y != firstPoint.Y)
                            return true;
                    }
                }

                return false;
            }
            public static double DistanceMicronsMM(Point2D a, Point2D b)
            {
                long dx = a.X - b.X;
                long dy = a.Y - b.Y;
                // Rounds to a whole coordinate unit. dx * dx + dy * dy is computed in long
                // arithmetic, so it overflows once a difference is larger than about 3e9.
                return Math.Round(Math.Sqrt(dx * dx + dy * dy));   // округляем до 1 µm
            }
            public static Aura.Engine.Util.GeometryBasics.Polygons ExPolygonToPolygons(Aura.Engine.Util.GeometryBasics.ExPolygon expolygon)
            {
                Aura.Engine.Util.GeometryBasics.Polygons polygons = new Aura.Engine.Util.GeometryBasics.Polygons();
                // The outer contour is always first, followed by its holes. The hole lists
                // themselves are added, not copies.
                polygons.Add(expolygon.contour.points);
                polygons.AddRange(expolygon.holes);
                return polygons;
            }
            public static Aura.Engine.Util.GeometryBasics.Polygons ExPolygonsToPolygons(Aura.Engine.Util.GeometryBasics.ExPolygons expolygons)
            {
                Aura.Engine.Util.GeometryBasics.Polygons polygons = new Aura.Engine.Util.GeometryBasics.Polygons();
                foreach (var expoly in expolygons)
                {
                    // Each ExPolygon contributes its contour and then its holes, so any boundary
                    // information is lost in the flat list.
                    polygons.Add(expoly.contour.points);
                    polygons.AddRange(expoly.holes);
                }
                return polygons;
            }
            public static List<List<Aura.Engine.Util.GeometryBasics.Segment>> ExPolygonsToSegmentPaths(Aura.Engine.Util.GeometryBasics.ExPolygons expolygons)
            {
                List<List<Aura.Engine.Util.GeometryBasics.Segment>> res = new List<List<Aura.Engine.Util.GeometryBasics.Segment>>();
                foreach (var expolygon in expolygons)
                {
                    var paths = ExPolygonToSegmentPaths(expolygon);
                    res.AddRange(paths);
                }
                return res;
            }
            public static List<List<Aura.Engine.Util.GeometryBasics.Segment>> ExPolygonToSegmentPaths(Aura.Engine.Util.GeometryBasics.ExPolygon expolygon)
            {
                List<Aura.Engine.Util.GeometryBasics.Segment> countur = GeometryUtils.PolygonToSegmentPath(expolygon.contour.points);
                List<List<Aura.Engine.Util.GeometryBasics.Segment>> res = new();
                // The outer contour's segment path comes first, followed by one path per hole, in
                // the same order as the holes.
                res.Add(countur);
                foreach (var hole in expolygon.holes)
                {
                    List<Aura.Engine.Util.GeometryBasics.Segment> holeSeg = GeometryUtils.PolygonToSegmentPath(hole);
                    res.Add(holeSeg);
                }
                return res;
            }
            public static List<List<Aura.Engine.Util.GeometryBasics.Segment>> PolygonsToSegmentPaths(Aura.Engine.Util.GeometryBasics.Polygons polygons)
            {
                List<List<Aura.Engine.Util.GeometryBasics.Segment>> res = new();
                foreach (var polygon in polygons)
                {
                    List<Aura.Engine.Util.GeometryBasics.Segment> countur = GeometryUtils.PolygonToSegmentPath(polygon);
                    res.Add(countur);
                }
                return res;
            }
            public static List<Aura.Engine.Util.GeometryBasics.Segment> PolygonToSegmentPath(List<ScaledPoint> points)
            {
                List<Aura.Engine.Util.GeometryBasics.Segment> path = new List<Aura.Engine.Util.GeometryBasics.Segment>();
                for (int i = 0; i < points.Count; i++)
                {
                    ScaledPoint newPoint = points[i];
                    // The modulo wraps the last point back to the first, so the path is closed: n
                    // points give n segments, and the last segment joins points[n-1] to points[0].
                    // An empty list gives an empty path, and a single point gives one segment from
                    // that point to itself.
                    ScaledPoint nextPoint = points[(i+1)%points.Count];
                    // Each segment is stored with startPoint taken from the next point and
                    // destinationPoint from the current point. Callers that walk these segments
                    // see them in reverse of the input point order, so keep these two assignments
                    // together.
                    Aura.Engine.Util.GeometryBasics.Segment seg = new Aura.Engine.Util.GeometryBasics.Segment()
                    {
                        destinationPoint = newPoint,
                        startPoint = nextPoint,
                    };
                    path.Add(seg);
                }
                return path;

            }
            /// <summary>
            /// Applies a two-stage offset (first by <paramref name="delta1"/>, then by <paramref name="delta2"/>)
            /// to a <see cref="Aura.Engine.Util.GeometryBasics.ExPolygons"/> instance and returns the resulting shape.
            /// </summary>
            /// <param name="expolygons">The polygons to be expanded/contracted.</param>
            /// <param name="delta1">The offset distance of the first stage (in world units).</param>
            /// <param name="delta2">The offset distance of the second stage (in world units).</param>
            /// <param name="joinType">How corners are created by the offsetting.</param>
            /// <param name="miterLimit">The maximum allowed miter length.</param>
            public static Aura.Engine.Util.GeometryBasics.ExPolygons DoubleOffset(Aura.Engine.Util.GeometryBasics.ExPolygons expolygons, float delta1, float delta2,GeometryJoinType joinType,double miterLimit)
            {
                // The first stage returns flat paths, which the second stage re-offsets and
                // rebuilds as a tree, so holes are rebuilt from the tree after both stages. Each
                // delta must be non-zero, or OffsetPaths throws.
                List<List<ScaledPoint>> poly1 = ExPolygonsOffset(expolygons, delta1, joinType,miterLimit);
                PolygonTree poly2 = OffsetPaths(poly1,delta2, joinType,miterLimit);
                return PolyTreeToExPolygons2(poly2);
            }

            /// <summary>
            /// Converts a <see cref="PolygonTree"/> into a flat list of ExPolygons.
            /// </summary>
            /// <param name="polytree">The tree returned by Clipper.</param>
            /// <returns>An ExPolygons list.</returns>
            public static Aura.Engine.Util.GeometryBasics.ExPolygons PolyTreeToExPolygons2(PolygonTree polytree)
            {
                Aura.Engine.Util.GeometryBasics.ExPolygons expolygons = new Aura.Engine.Util.GeometryBasics.ExPolygons();
                int leafCount = 0;
                for (int i = 0; i < polytree.Count; i++)
                {
                    leafCount += PolyTreeCountExPolygons(polytree[i]);
                }
                // The capacity is set to the exact number of ExPolygons the recursive pass below
                // will add, so the list is never reallocated. The counting and the conversion must
                // walk the tree in the same way for this to hold.
                expolygons.Capacity = leafCount;
                for (int i = 0; i < polytree.Count; i++)
                {
                    PolyTreeToExPolygonsRecursive2(polytree[i], expolygons);
                }
                return expolygons;
            }

            /// <summary>
            /// Counts the ExPolygons represented by the given <see cref="PolygonNode"/>:
            /// the node itself plus the islands nested inside its holes.
            /// </summary>
            public static int PolyTreeCountExPolygons(PolygonNode polynode)
            {
                // Only grandchildren are counted recursively. Direct children are holes and belong
                // to this ExPolygon rather than being separate ones. For example, an outer contour
                // with one hole containing one island gives 1 + 1 = 2.
                int count = 1;
                for (int i = 0; i < polynode.Count; i++)
                {
                    for (int j = 0; j < polynode[i].Count; j++)
                    {
                        count += PolyTreeCountExPolygons(polynode[i][j]);
                    }
                }
                return count;
            }

            /// <summary>
            /// Adds the ExPolygon of <paramref name="polynode"/> (its contour and holes) to <paramref name="expolygons"/>
            /// and recursively processes the islands nested inside its holes.
            /// </summary>
            /// <param name="polynode">Current node in the tree.</param>
            /// <param name="expolygons">Target list that receives the created ExPolygon objects.</param>
            public static void PolyTreeToExPolygonsRecursive2(PolygonNode polynode,Aura.Engine.Util.GeometryBasics.ExPolygons expolygons)
            {
                int i, j;
                Aura.Engine.Util.GeometryBasics.ExPolygon expolygon = new Aura.Engine.Util.GeometryBasics.ExPolygon()
                {
                    contour = new Aura.Engine.Util.GeometryBasics.Polygon(new List<ScaledPoint>(polynode.Polygon)),
                    holes = new Aura.Engine.Util.GeometryBasics.Polygons()
                };
                var myExpolygon = expolygon;
                for (i = 0; i < polynode.Count; i++)
                {
                    // The hole's points are copied into a new list, so later changes to the result
                    // do not affect the tree nodes.
                    List<ScaledPoint> polygon = new List<ScaledPoint>(polynode[i].Polygon);
                    for (j = 0; j < polynode[i].Count; j++)
                    {
                        // Islands nested inside a hole become separate ExPolygons, and they are
                        // added before the current one. In the output list a child island
                        // therefore always comes before the outer shape that encloses it.
                        PolyTreeToExPolygonsRecursive2(polynode[i][j], expolygons);
                    }
                    myExpolygon.holes.Add(polygon);
                }
                expolygons.Add(myExpolygon);
            }

            /// <summary>
            /// General offsetting routine – expands or contracts the supplied <paramref name="paths"/>
            /// by the specified <paramref name="offset"/> and returns the resulting Clipper tree.
            /// </summary>
            /// <typeparam name="TPathsProvider">Type of the input collection (must implement IEnumerable&lt;List&lt;ScaledPoint&gt;&gt;).</typeparam>
            /// <param name="paths">The collection of paths to be offset.</param>
            /// <param name="offset">Offset distance. Positive -> expansion, negative -> contraction.</param>
            /// <param name="joinType">Corner style used during offsetting.</param>
            /// <param name="miterLimit">Mitre limit for <see cref="GeometryJoinType.Miter"/> joins.</param>
            /// <returns>A <see cref="PolygonTree"/> describing the resulting paths.</returns>
            /// <exception cref="ArgumentException">Thrown when <paramref name="offset"/> is zero.</exception>
            public static PolygonTree OffsetPaths<TPathsProvider>(TPathsProvider paths, float offset,
                        GeometryJoinType joinType, double miterLimit)
                     where TPathsProvider : IEnumerable<List<ScaledPoint>>
            {
                // A zero offset would have no direction for choosing between expanding and
                // shrinking, so it is rejected rather than returning the input unchanged.
                if (offset == 0)
                    throw new ArgumentException(
                        "Offset cannot be zero",
                        nameof(offset));

                if (offset > 0)
                    return ExpandPaths(paths, offset, joinType, miterLimit);
                else
                    return ShrinkPaths(paths, -offset, joinType, miterLimit);
            }            
            /// <summary>
            /// Expands the supplied paths by <paramref name="offset"/> and builds a <see cref="PolygonTree"/> result
            /// via a Union operation.
            /// </summary>
            public static PolygonTree ExpandPaths<TPathsProvider>(TPathsProvider paths,
                                                             float offset,
                                                             GeometryJoinType joinType,
                                                             double miterLimit)
                where TPathsProvider : IEnumerable<List<ScaledPoint>>
            {
                List<List<ScaledPoint>>? raw  = RawOffset(paths, offset, joinType, miterLimit);
                PolygonTree  polytree = new ();                

                // A null or empty offset result returns an empty tree, not null.
                if (raw == null || raw.Count == 0)
                    return polytree;

                PolygonClipper clipper = new ();
                clipper.AddPaths(raw, GeometryPathRole.Subject, true);

                // A degenerate bounding box with no width or no height means nothing to union, and
                // the tree is returned empty.
                var bounds = Clipper2Lib.Clipper.GetBounds(raw);
                if (bounds.left >= bounds.right)
                    return polytree;

                if (bounds.top < bounds.bottom)
                {
                    clipper.Execute(GeometryClipType.Union,
                                    polytree,
                                    GeometryFillRule.EvenOdd,
                                    GeometryFillRule.EvenOdd);
                }

                return polytree;
            }

            /// <summary>
            /// Contracts the supplied paths by <paramref name="offset"/> and builds a <see cref="PolygonTree"/>
            /// via a Union operation.
            /// </summary>
            public static PolygonTree ShrinkPaths<TPathsProvider>(TPathsProvider paths,
                                                              float offset,
                                                              GeometryJoinType joinType,
                                                              double miterLimit)
                where TPathsProvider : IEnumerable<List<ScaledPoint>>
            {
                List<List<ScaledPoint>> raw;
                PolygonTree polytree = new();
                raw = RawOffset(paths, -offset, joinType, miterLimit);
                // An offset that contracts every path to nothing gives an empty tree.
                if (raw.Count > 0)
                {
                    PolygonClipper clipper = new();
                    clipper.AddPaths(raw, GeometryPathRole.Subject, true);

                    clipper.Execute(GeometryClipType.Union,
                                    polytree,
                                    GeometryFillRule.EvenOdd,
                                    GeometryFillRule.EvenOdd);
                }
                return polytree;
            }

            /// <summary>
            /// Determines the winding order of the supplied path from its signed area (shoelace formula).
            /// </summary>
            /// <param name="path">The polygon path (in world coordinates).</param>
            /// <returns><c>true</c> if the winding order is clockwise (positive area), otherwise <c>false</c>.</returns>
            public static bool Orientation(List<ScaledPoint> path)
            {
                double area = 0.0;
                for (int i = 0; i < path.Count; i++)
                {
                    ScaledPoint cur = path[i];
                    ScaledPoint next = path[(i + 1) % path.Count];
                    // Shoelace term (next.X - cur.X) * (next.Y + cur.Y); the sum equals twice the
                    // negative of the standard signed area. For the square
                    // (0,0),(1,0),(1,1),(0,1), which runs counter-clockwise in a Y-up frame, the
                    // terms are 0, 0, -2, 0, giving -2 and so false. The product is integer
                    // arithmetic on the coordinate type, so it can overflow for very large
                    // coordinates before being added to the double.
                    area += (next.X - cur.X) * (next.Y + cur.Y);
                }
                return area > 0;
            }
            /// <summary>
            /// Appends all paths from <paramref name="source"/> to <paramref name="destination"/>.
            /// </summary>
            public static void Append(List<List<ScaledPoint>> destination,List<List<ScaledPoint>> source)
            {
                // Only the list references are added; the inner point lists are shared with the
                // source.
                foreach (var p in source) destination.Add(p);
            }

            /// <summary>
            /// Convenience wrapper that offsets an ExPolygons collection and optionally
            /// fixes up any discarded hole portions left by Clipper.
            /// </summary>
            /// <typeparam name="T">ExPolygon variant.</typeparam>
            /// <param name="expolygons">Input collection.</param>
            /// <param name="delta">Offset distance to apply.</param>
            /// <param name="joinType">Corner join algorithm.</param>
            /// <param name="miterLimit">Miter limit when using <see cref="GeometryJoinType.Miter"/>.</param>
            /// <returns>List of the raw Clipper paths (holes + contour combined) that constitute the result.</returns>
            public static List<List<ScaledPoint>> ExPolygonsOffset<T>(IEnumerable<T> expolygons,
                                                                   float delta,
                                                                   GeometryJoinType joinType,
                                                                   double miterLimit)
                where T : Aura.Engine.Util.GeometryBasics.ExPolygon
            {
                var raw = ExPolygonsOffsetRaw(expolygons, delta, joinType, miterLimit);
                List<List<ScaledPoint>> res = raw.Paths;

                // The union only runs for growing offsets where RawOffset reports more than one
                // discarded index; otherwise the raw paths are returned as they are. The union
                // with NonZero merges overlapping outlines into one set.
                if (raw.IndexDiscarded > 1 && delta > 0)
                {
                    // try fix any possible discarded parts of holes
                    return ClipperUnion2(res,GeometryFillRule.NonZero);
                }

                return res;
            }

            /// <summary>
            /// Unions the supplied paths and returns the resulting paths.
            /// </summary>
            /// <param name="subject">Collection of paths to be united.</param>
            /// <param name="fillType">Fill rule used during the boolean operation.</param>
            public static List<List<ScaledPoint>> ClipperUnion2(List<List<ScaledPoint>> subject,
                                                GeometryFillRule fillType = GeometryFillRule.NonZero)
            {
                var clipper = new PolygonClipper();
                clipper.AddPaths(subject, GeometryPathRole.Subject, true);


                var result = new List<List<ScaledPoint>>();
                clipper.Execute(GeometryClipType.Union,
                                result,
                                fillType,
                                fillType);
                return result;
            }
        }
    }
}
