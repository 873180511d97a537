/*
 * Converts between the engine's integer ScaledPoint shapes and Clipper2's double-precision paths,
 * and runs union, difference, intersection, offset, area and point-in-polygon queries on them. In
 * the engine's form a shape is a list of islands, and each island is a list of loops with the
 * outer contour first and its holes after it. Each legacy method flattens its input into one
 * PathsD by dividing coordinates by ScaledPoint.MicronsPerMillimetre, clips or inflates that, then
 * walks the resulting PolyTreeD back into islands with rounded integer coordinates. UtilHelpers
 * only bundles helper instances, and ExPolygonD holds copied Clipper paths for a contour and its
 * holes.
 */
using System;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Aura2.Geometry;
using PathsD = Clipper2Lib.PathsD;
using PathD = Clipper2Lib.PathD;
using PointD = Clipper2Lib.PointD;
namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Holds the inset, infill and polygon optimizer helpers handed to its public constructor; the
    /// properties are get-only, so they are fixed once construction ends.
    /// </summary>
    public class UtilHelpers
    {
        public virtual InsetPlasticHelper InsetPlasticHelper { get; }
        public InfillHelperUtil InfillHelperUtil { get; }
        public InfillHelperPlastic InfillHelperPlastic { get; }
        public virtual InfillHelperFiber FiberInfillHelper { get; }
        public InsetFiberHelper InsetFiberHelper { get; }
        public virtual global::Aura2.Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer PolygonOptimizer { get; }

        /// <summary>
        /// Leaves every property null; several properties are virtual, so a subclass built through
        /// this constructor can supply them by overriding.
        /// </summary>
        protected UtilHelpers()
        {
        }

        public UtilHelpers(InsetPlasticHelper insetPlasticHelper, InfillHelperUtil infillHelperUtil, InfillHelperPlastic infillHelperPlastic, InsetFiberHelper insetFiberHelper, InfillHelperFiber fiberInfillHelper, global::Aura2.Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer polygonOptimizer)
        {
            this.InsetPlasticHelper = insetPlasticHelper;
            InfillHelperUtil = infillHelperUtil;
            InfillHelperPlastic = infillHelperPlastic;
            this.InsetFiberHelper = insetFiberHelper;
            this.FiberInfillHelper = fiberInfillHelper;
            this.PolygonOptimizer = polygonOptimizer;
        }
    }

    public static partial class WallClipperD
    {
        /// <summary>
        /// Number of decimal places Clipper2 rounds to internally, shared by clipping, inflating
        /// and point-in-polygon tests.
        /// </summary>
        private const int Precision = 3;

        public static PolyTreeD Union(PathsD subject, FillRule fillRule = FillRule.NonZero)
        {
            // A union with no clip paths merges overlapping and self-intersecting subject loops
            // and returns their nesting as a tree.
            return ExecuteClip(ClipType.Union, subject, new PathsD(), fillRule);
        }

        public static PolyTreeD Difference(PathsD subject, PathsD clip, FillRule fillRule = FillRule.NonZero)
        {
            // An empty or null clip removes nothing, so the subject is only normalised through
            // Union instead of being run as a difference.
            return clip == null || clip.Count == 0 ? Union(subject, fillRule) : ExecuteClip(ClipType.Difference, subject, clip, fillRule);
        }

        public static PolyTreeD Intersect(PathsD subject, PathsD clip, FillRule fillRule = FillRule.NonZero)
        {
            // If either side is empty nothing can overlap, so an empty tree is returned without
            // calling Clipper.
            return subject == null || subject.Count == 0 || clip == null || clip.Count == 0 ? new PolyTreeD() : ExecuteClip(ClipType.Intersection, subject, clip, fillRule);
        }

        /// <summary>
        /// Grows closed paths for a positive distance and shrinks them for a negative one; the
        /// distance is given in microns and converted to the millimetre units that ToNative
        /// produces, so with a factor of 1000 a distance of 400 becomes 0.4.
        /// </summary>
        public static PathsD Offset(
          PathsD source,
          double distanceUM,
          JoinType joinType = JoinType.Miter,
          double miterLimit = 2.0)
        {
            if (source == null || source.Count == 0)
                return new PathsD();
            // A NaN or infinite distance is rejected here rather than handed to Clipper.
            if (double.IsNaN(distanceUM) || double.IsInfinity(distanceUM))
                throw new ArgumentOutOfRangeException(nameof(distanceUM));
            return Clipper.InflatePaths(source, distanceUM / ScaledPoint.MicronsPerMillimetre, joinType, EndType.Polygon, miterLimit, Precision);
        }

        public static List<List<List<ScaledPoint>>> UnionLegacy(IEnumerable<List<List<ScaledPoint>>> subject, bool useEvenOddFill = false)
        {
            PathsD paths = ToNative(subject);
            return paths.Count == 0 ? new List<List<List<ScaledPoint>>>() : ToLegacyIslands(Union(paths, useEvenOddFill ? FillRule.EvenOdd : FillRule.NonZero));
        }

        public static List<List<List<ScaledPoint>>> DifferenceLegacy(
          IEnumerable<List<List<ScaledPoint>>> subject,
          IEnumerable<List<List<ScaledPoint>>> clip)
        {
            PathsD pathsD = ToNative(subject);
            // Only an empty subject short-circuits; an empty clip goes on to Difference, which
            // then falls back to a plain union.
            return pathsD.Count == 0 ? new List<List<List<ScaledPoint>>>() : ToLegacyIslands(Difference(pathsD, ToNative(clip), FillRule.NonZero));
        }

        public static List<List<List<ScaledPoint>>> IntersectLegacy(
          IEnumerable<List<List<ScaledPoint>>> subject,
          IEnumerable<List<List<ScaledPoint>>> clip)
        {
            // No early exit is needed because Intersect already returns an empty tree for an empty
            // side.
            return ToLegacyIslands(Intersect(ToNative(subject), ToNative(clip), FillRule.NonZero));
        }

        public static List<List<List<ScaledPoint>>> OffsetLegacy(
          List<List<ScaledPoint>> source,
          double distanceUM)
        {
            // Wraps one island in a sequence; a null island becomes an empty sequence, which ends
            // as an empty result.
            return WallClipperD.OffsetLegacy(source != null ? new List<List<List<ScaledPoint>>>() { source } : Array.Empty<List<List<ScaledPoint>>>(), distanceUM);
        }

        public static List<List<List<ScaledPoint>>> OffsetLegacy(
          IEnumerable<List<List<ScaledPoint>>> source,
          double distanceUM)
        {
            // Inflated loops can overlap each other and carry no outer/hole nesting, so they are
            // unioned again to rebuild the hierarchy before being turned back into islands.
            PathsD paths = Offset(ToNative(source), distanceUM);
            return paths.Count != 0 ? ToLegacyIslands(Union(paths, FillRule.NonZero)) : new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// The islands re-made from their loops, so every connected piece becomes an island of its
        /// own with the holes inside it. With evenOdd set, loops nested inside others are holes
        /// whatever their winding.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Separate(List<List<List<ScaledPoint>>> islands, bool evenOdd)
        {
            PathsD paths = ToNative(islands);
            return paths.Count == 0 ? new List<List<List<ScaledPoint>>>() : ToLegacyIslands(Union(paths, evenOdd ? FillRule.EvenOdd : FillRule.NonZero));
        }

        public static List<List<List<ScaledPoint>>> SeparateLegacy(List<List<ScaledPoint>> source)
        {
            // A lone island is split with even-odd filling, so nested loops alternate between
            // solid and hole whatever their winding.
            return source != null ? Separate(new List<List<List<ScaledPoint>>>() { source }, true) : new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Every kept loop is added as a new list, so adding or removing points in the result
        /// leaves the input lists unchanged; null islands and loops under three points are dropped.
        /// </summary>
        public static List<List<ScaledPoint>> FlattenLegacy(IEnumerable<List<List<ScaledPoint>>> source)
        {
            List<List<ScaledPoint>> scaledPointListList = new List<List<ScaledPoint>>();
            if (source == null)
                return scaledPointListList;
            foreach (List<List<ScaledPoint>> island in source)
            {
                if (island != null)
                {
                    foreach (List<ScaledPoint> scaledPointList in island)
                    {
                        if (scaledPointList != null && scaledPointList.Count >= 3)
                            scaledPointListList.Add(scaledPointList.ToList<ScaledPoint>());
                    }
                }
            }
            return scaledPointListList;
        }

        public static double Area(List<ScaledPoint> contour)
        {
            // Clipper gives the signed area in square millimetres, and multiplying twice by the
            // factor turns it into square microns; with a factor of 1000 a 1 mm square gives
            // 1,000,000. Loops with fewer than three points give 0.
            return contour != null && contour.Count >= 3 ? Clipper.Area(ToNative(contour)) * ScaledPoint.MicronsPerMillimetre * ScaledPoint.MicronsPerMillimetre : 0.0;
        }

        public static double SignedArea(List<List<ScaledPoint>> island)
        {
            // Adds the signed areas of all loops, so when holes wind opposite to the outer loop
            // their areas subtract; an outer area of 100 with a hole of -30 gives 70.
            return island == null ? 0.0 : island.Sum(new Func<List<ScaledPoint>, double>(Area));
        }

        /// <summary>
        /// Returns 1 for inside, -1 for on the boundary, and 0 for outside or when the polygon has
        /// fewer than three points.
        /// </summary>
        public static int PointInPolygon(ScaledPoint point, List<ScaledPoint> polygon)
        {
            if (polygon == null || polygon.Count < 3)
                return 0;
            // The point is scaled the same way as the polygon so both are compared in millimetres.
            PointInPolygonResult result = Clipper.PointInPolygon(new PointD((double)point.X / ScaledPoint.MicronsPerMillimetre, (double)point.Y / ScaledPoint.MicronsPerMillimetre), ToNative(polygon), Precision);
            switch (result)
            {
                case PointInPolygonResult.IsOn:
                    return -1;
                case PointInPolygonResult.IsInside:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// All loops land in one flat list and lose which island they came from; the fill rule in
        /// the later clip decides again which regions are holes.
        /// </summary>
        public static PathsD ToNative(IEnumerable<List<List<ScaledPoint>>> islands)
        {
            PathsD pathsD = new PathsD();
            if (islands == null)
                return pathsD;
            foreach (List<List<ScaledPoint>> island in islands)
            {
                if (island != null)
                {
                    foreach (List<ScaledPoint> polygon in island)
                    {
                        if (polygon != null && polygon.Count >= 3)
                            pathsD.Add(ToNative(polygon));
                    }
                }
            }
            return pathsD;
        }

        /// <summary>
        /// Converts every point without filtering, unlike the islands overload, so short polygons
        /// pass through; null gives an empty path.
        /// </summary>
        public static PathD ToNative(List<ScaledPoint> polygon)
        {
            PathD pathD = new PathD();
            if (polygon == null)
                return pathD;
            foreach (ScaledPoint scaledPoint in polygon)
                pathD.Add(new PointD((double)scaledPoint.X / ScaledPoint.MicronsPerMillimetre, (double)scaledPoint.Y / ScaledPoint.MicronsPerMillimetre));
            return pathD;
        }

        public static List<List<List<ScaledPoint>>> ToLegacyIslands(PolyTreeD hierarchy)
        {
            List<List<List<ScaledPoint>>> source = new List<List<List<ScaledPoint>>>();
            if (hierarchy == null)
                return source;
            // Each top-level node is walked recursively; hole nodes among them are skipped by
            // CollectIslands but their children are still visited.
            foreach (PolyPathD hierarchy1 in hierarchy)
                CollectIslands(hierarchy1, source);
            return source;
        }

        private static PolyTreeD ExecuteClip(
          ClipType type,
          PathsD subject,
          PathsD clip,
          FillRule fillRule)
        {
            PolyTreeD hierarchy = new PolyTreeD();
            if (subject == null || subject.Count == 0)
                return hierarchy;
            // A new ClipperD is built per call, so no paths carry over between operations.
            ClipperD clipperD = new ClipperD(Precision);
            clipperD.AddSubject(subject);
            if (clip != null && clip.Count > 0)
                clipperD.AddClip(clip);
            // Writing into a tree rather than flat paths keeps the outer/hole nesting that
            // CollectIslands relies on.
            clipperD.Execute(type, fillRule, hierarchy);
            return hierarchy;
        }

        /// <summary>
        /// Emits one island per non-hole node: its contour followed by those of its direct children
        /// that are holes with at least three points. Recursion then goes into every child, so an
        /// island sitting inside a hole comes out as its own island after its parent's.
        /// </summary>
        private static void CollectIslands(
          PolyPathD node,
          ICollection<List<List<ScaledPoint>>> destination)
        {
            if (node.Polygon != null && node.Polygon.Count >= 3 && !node.IsHole)
            {
                List<List<ScaledPoint>> scaledPointListList = new List<List<ScaledPoint>>()
        {
          ToScaledPoints(node.Polygon)
        };
                foreach (PolyPathD node1 in node)
                {
                    if (node1.IsHole && node1.Polygon != null && node1.Polygon.Count >= 3)
                        scaledPointListList.Add(ToScaledPoints(node1.Polygon));
                }
                destination.Add(scaledPointListList);
            }
            foreach (PolyPathD node2 in node)
                CollectIslands(node2, destination);
        }

        private static List<ScaledPoint> ToScaledPoints(PathD path)
        {
            List<ScaledPoint> scaledPoints = new List<ScaledPoint>();
            // Rounds half away from zero, so 2.5 becomes 3 and -2.5 becomes -3; Z is set to 0, so
            // any height on the original points is lost.
            foreach (PointD pointD in path)
                scaledPoints.Add(new ScaledPoint((long)Math.Round(pointD.x * ScaledPoint.MicronsPerMillimetre, MidpointRounding.AwayFromZero), (long)Math.Round(pointD.y * ScaledPoint.MicronsPerMillimetre, MidpointRounding.AwayFromZero), 0L));
            return scaledPoints;
        }
    }

    /// <summary>
    /// The constructor copies the contour and each hole, so later edits to the caller's paths do
    /// not reach this object; a null contour throws and null holes are skipped.
    /// </summary>
    public sealed class ExPolygonD
    {
        public ExPolygonD(PathD contour, IEnumerable<PathD> holes = null)
        {
            System.ArgumentNullException.ThrowIfNull(contour, nameof(contour));
            this.Contour = new PathD(contour);
            this.Holes = new PathsD();
            if (holes == null)
                return;
            foreach (PathD hole in holes)
            {
                if (hole != null)
                    this.Holes.Add(new PathD(hole));
            }
        }

        public PathD Contour { get; }

        public PathsD Holes { get; }

        /// <summary>
        /// Returns fresh copies with the contour first and the holes after it in order, the same
        /// layout WallClipperD uses for islands.
        /// </summary>
        public PathsD ToPaths()
        {
            PathsD pathsD1 = new PathsD();
            pathsD1.Add(new PathD(this.Contour));
            PathsD pathsD2 = pathsD1;
            foreach (PathD hole in this.Holes)
                pathsD2.Add(new PathD(hole));
            return pathsD2;
        }
    }

    /// <summary>
    /// A named list of ExPolygonD with no members of its own.
    /// </summary>
    public sealed class ExPolygonsD : List<ExPolygonD>
    {
    }
}
