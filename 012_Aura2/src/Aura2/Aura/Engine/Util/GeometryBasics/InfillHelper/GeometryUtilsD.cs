/*
 * Wraps Clipper2 offsetting, intersection and clipping, plus plain 2D rotation, translation and
 * bounding-box helpers, for two path shapes: nested lists of points and the PathsD/PathD
 * collections. Most list overloads convert to PathsD and hand off to GeometryUtils or ClipMachine,
 * then export back to nested lists. The offset overload with Clipper2's JoinType and
 * IntersectClosedPathsD call Clipper2 directly instead. Rotation, translation and bounding boxes
 * are plain arithmetic loops that keep each point's Z. None of the methods change their input
 * paths; each returns newly built lists or path sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;



namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public static class GeometryUtilsD
    {


        /// <summary>
        /// Offsets closed paths with Clipper2 (paths with fewer than 3 points are skipped).
        ///   - joinType: corner join style.
        ///   - miterLimitRatio: miter limit.
        ///   - precision: Clipper2 decimal precision.
        /// RETURNS: List of point lists with Z set to 0.
        /// </summary>
        public static List<List<PointD>> OffsetClosedPathsD(
            List<List<PointD>> paths,
            double offsetMM,
            JoinType joinType = JoinType.Square,
            double miterLimitRatio = 2.0,
            int precision = 8)
        {
            // A null or empty input returns a new empty list before Clipper2 is called.
            if (paths == null || paths.Count == 0)
                return new List<List<PointD>>();

            // === Convert input lists to Clipper2 PathsD =========================
            var pathsD = new Clipper2Lib.PathsD(paths.Count);
            // Null paths and paths with fewer than 3 points are skipped, so the result may hold
            // fewer paths than the input. Only x and y are passed on, so any input Z is lost.
            foreach (var path in paths)
            {
                if (path == null) continue;
                if (path.Count < 3) continue;

                Clipper2Lib.PathD pathD = new Clipper2Lib.PathD(path.Count);
                foreach (var p in path)
                    pathD.Add(new Clipper2Lib.PointD(p.x, p.y));

                pathsD.Add(pathD);
            }

            // === Perform offset ==================================================
            Clipper2Lib.PathsD offsetPaths = Clipper.InflatePaths(
                pathsD,
                offsetMM,
                joinType,
                EndType.Polygon,   // for closed paths
                miterLimitRatio,
                precision
            );

            // === Convert back to List<List<PointD>> ==============================
            return offsetPaths
                .Select(path => path.Select(p => new PointD(p.x, p.y, 0.0)).ToList())
                .ToList();
        }

        /// <summary>
        /// Overload taking an InfillJoinType.
        /// </summary>
        public static List<List<PointD>> OffsetClosedPathsD(
            List<List<PointD>> paths,
            double offsetMM,
            InfillJoinType joinType,
            double miterLimitRatio = 2.0,
            int precision = 8)
        {
            if (paths == null || paths.Count == 0)
                return new List<List<PointD>>();

            // Unlike the Clipper2 JoinType overload, this overload does no local conversion or
            // filtering. It goes through GeometryUtils with the ZeroD policy and exports the
            // result back to nested point lists. Note that precision is passed before
            // miterLimitRatio here.
            return GeometryUtils.OffsetClosedPathsD(
                    paths.ToPathsD(PathKind.D),
                    offsetMM,
                    joinType,
                    OutputZPolicy.ZeroD,
                    precision,
                    miterLimitRatio).TryExportNestedPoint3List();
        }

        /// <summary>
        /// Offsets closed PathsD using the given Z output policy.
        /// </summary>
        public static PathsD OffsetClosedPathsD(
            PathsD paths,
            double offsetMM,
            OutputZPolicy outputZ,
            InfillJoinType joinType = InfillJoinType.Square,
            int precision = 8,
            double miterLimitRatio = 2.0)
        {
            // Passes outputZ straight through, so the caller decides how Z is set on the offset
            // points.
            return GeometryUtils.OffsetClosedPathsD(paths, offsetMM, joinType, outputZ, precision, miterLimitRatio);
        }

        public static PathsD OffsetClosedPathsD(
            PathsD paths,
            double offsetMM,
            InfillJoinType joinType = InfillJoinType.Square,
            int precision = 8,
            double miterLimitRatio = 2.0)
        {
            // Same as the overload above, with the Z policy fixed to ZeroD.
            return GeometryUtils.OffsetClosedPathsD(
                paths,
                offsetMM,
                joinType,
                OutputZPolicy.ZeroD,
                precision,
                miterLimitRatio);
        }

        public static List<List<PointD>> IntersectClosedPathsD(
        List<List<PointD>> subject,
        List<List<PointD>> clip,
        int precision = 8)
        {
            // If either side is null or empty, the intersection is empty, so an empty list is
            // returned at once.
            if (subject == null || subject.Count == 0 || clip == null || clip.Count == 0)
                return new List<List<PointD>>();

            var subj = ToPathsDFromList(subject);
            var clp = ToPathsDFromList(clip);
            // Conversion drops null paths and paths with fewer than 3 points, so a side can become
            // empty here even when its list was not.
            if (subj.Count == 0 || clp.Count == 0)
                return new List<List<PointD>>();

            var clipper = new ClipperD(precision);
            clipper.AddSubject(subj);
            clipper.AddClip(clp);

            Clipper2Lib.PathsD result = new Clipper2Lib.PathsD();
            // EvenOdd counts overlapping subject paths by crossings. A region covered by two
            // subject paths counts as outside, so nested subject paths act as holes. If Execute
            // reports failure, an empty list is returned rather than a partial result.
            bool ok = clipper.Execute(ClipType.Intersection, FillRule.EvenOdd, result);
            if (!ok) return new List<List<PointD>>();

            // Result paths with fewer than 3 points are dropped, and each point gets Z 0.
            return result
                .Where(p => p.Count >= 3)
                .Select(p => p.Select(pt => new PointD(pt.x, pt.y, 0.0)).ToList())
                .ToList();
        }

        /// <summary>Convert paths as List<List<PointD>> → Clipper2 PathsD.</summary>
        static Clipper2Lib.PathsD ToPathsDFromList(List<List<PointD>> a)
        {
            // Uses the same skip rules as the conversion in the first offset overload: null paths
            // and paths with fewer than 3 points are left out, and Z is not carried over.
            var r = new Clipper2Lib.PathsD(a.Count);
            foreach (var path in a)
            {
                if (path == null) continue;
                if (path.Count < 3) continue;
                var p = new Clipper2Lib.PathD(path.Count);
                foreach (var pt in path)
                    p.Add(new Clipper2Lib.PointD(pt.x, pt.y));
                r.Add(p);
            }
            return r;
        }


        public static List<List<PointD>> NormalizeRegion(
            List<List<PointD>> paths)
        {
            return GeometryUtils.NormalizeRegion(paths);
        }

        public static PathsD NormalizeRegion(
            PathsD paths)
        {
            // Only the PathsD overload checks for null. The list overload passes its argument to
            // GeometryUtils as it is.
            if (paths == null)
                throw new ArgumentNullException(nameof(paths));

            return GeometryUtils.NormalizeRegion(paths);
        }

        static List<List<PointD>> ClonePaths(List<List<PointD>> a)
        {
            var r = new List<List<PointD>>();
            foreach (var p in a)
                r.Add(new List<PointD>(p));
            return r;
        }

        public static List<List<PointD>> RotatePathsD(
            List<List<PointD>> pathsD,
            double rotationAngleRadian)
        {
            var rotatedPathsD = new List<List<PointD>>();

            // Cos and sin are computed once and reused for every point. Each point is rotated
            // counter-clockwise about the origin by the standard 2D rotation. For example, an
            // angle of π/2 turns (1, 0) into (0, 1). Z is copied unchanged.
            double cos = Math.Cos(rotationAngleRadian);
            double sin = Math.Sin(rotationAngleRadian);

            foreach (var pathD in pathsD)
            {
                var newPathD = new List<PointD>();
                foreach (var point in pathD)
                {
                    double rotatedX = point.x * cos - point.y * sin;
                    double rotatedY = point.x * sin + point.y * cos;
                    newPathD.Add(new PointD(rotatedX, rotatedY, point.Z));
                }
                rotatedPathsD.Add(newPathD);
            }

            return rotatedPathsD;
        }

        public static PathsD RotatePathsD(
            PathsD pathsD,
            double rotationAngleRadian)
        {
            // Null is rejected here, before the call is handed to GeometryUtils.
            if (pathsD == null)
                throw new ArgumentNullException(nameof(pathsD));

            return GeometryUtils.RotatePathsD(pathsD, rotationAngleRadian);
        }

        public static List<PointD> RotatePolylineD(
            List<PointD> polylineD,
            double rotationAngleRadian)
        {
            var rotatedPolylineD = new List<PointD>();

            // Uses the same origin-centred rotation as RotatePathsD, applied to one polyline. A
            // null list throws when the loop starts.
            double cos = Math.Cos(rotationAngleRadian);
            double sin = Math.Sin(rotationAngleRadian);

            foreach (var point in polylineD)
            {
                double rotatedX = point.x * cos - point.y * sin;
                double rotatedY = point.x * sin + point.y * cos;
                rotatedPolylineD.Add(new PointD(rotatedX, rotatedY, point.Z));
            }

            return rotatedPolylineD;
        }

        public static PathD RotatePolylineD(
            PathD polylineD,
            double rotationAngleRadian)
        {
            if (polylineD == null)
                throw new ArgumentNullException(nameof(polylineD));

            return GeometryUtils.RotatePolylineD(polylineD, rotationAngleRadian);
        }

        public static (PointD min, PointD max) GetPathsBBox2D(List<List<PointD>> pathsD)
        {
            // An empty outer list returns default points for both corners. Despite the 2D name, Z
            // is also tracked in the min and max.
            if (pathsD.Count == 0)
                return (default, default);

            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double minZ = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            double maxZ = double.MinValue;

            // Every point of every path widens the box. For example, points (1, 5, 0) and (3, 2,
            // 2) give min (1, 2, 0) and max (3, 5, 2).
            foreach (var path in pathsD)
            {
                foreach (var point in path)
                {
                    minX = Math.Min(minX, point.x);
                    minY = Math.Min(minY, point.y);
                    minZ = Math.Min(minZ, point.Z);
                    maxX = Math.Max(maxX, point.x);
                    maxY = Math.Max(maxY, point.y);
                    maxZ = Math.Max(maxZ, point.Z);
                }
            }

            var min = new PointD(minX, minY, minZ);
            var max = new PointD(maxX, maxY, maxZ);
            return (min, max);
        }

        public static (PointD min, PointD max) GetPathsBBox2D(PathsD pathsD)
        {
            if (pathsD == null)
                throw new ArgumentNullException(nameof(pathsD));

            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double minZ = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            double maxZ = double.MinValue;

            // found stays false when no path holds a point, including an empty set or a set of
            // only empty paths. In that case, default corners are returned instead of the starting
            // extremes.
            bool found = false;
            foreach (var path in pathsD)
            {
                foreach (var pt in path)
                {
                    found = true;
                    minX = Math.Min(minX, pt.x);
                    minY = Math.Min(minY, pt.y);
                    minZ = Math.Min(minZ, pt.Z);
                    maxX = Math.Max(maxX, pt.x);
                    maxY = Math.Max(maxY, pt.y);
                    maxZ = Math.Max(maxZ, pt.Z);
                }
            }

            if (!found) return (default, default);
            return (new PointD(minX, minY, minZ), new PointD(maxX, maxY, maxZ));
        }

        //CONTOUR/HOLE CLASSIFICATION ---------------------

        /// <summary>
        /// Separates closed paths (with at least 3 points) into contours and holes.
        /// </summary>
        /// <param name="pathsD">List of polylines (each is a closed List<PointD>).</param>
        /// <returns>Tuple: (contours, holes)</returns>
        public static (List<List<PointD>> contours, List<List<PointD>> holes) SeparateContoursAndHolesD(
            List<List<PointD>> pathsD)
        {
            if (pathsD == null)
                throw new ArgumentNullException(nameof(pathsD));

            // Converts to a floating-point PathsD, sorts it with the PathsD overload below, and
            // exports both groups back to nested lists.
            var (contours, holes) = GeometryUtils.SeparateContoursAndHolesD(pathsD.ToPathsD(PathKind.D));
            return (contours.TryExportNestedPoint3List(),
                holes.TryExportNestedPoint3List());
        }

        public static (PathsD contours, PathsD holes) SeparateContoursAndHolesD(
            PathsD pathsD)
        {
            if (pathsD == null)
                throw new ArgumentNullException(nameof(pathsD));
            // Only floating-point path sets are accepted, because Clipper.Area and ClonePath are
            // used on PathD values.
            if (pathsD.GetPathKind() != PathKind.D)
                throw new ArgumentException("pathsD must be a floating-point path set.", nameof(pathsD));

            var contours = GeometryUtils.AllocateEmptyPaths(PathKind.D, 0);
            var holes = GeometryUtils.AllocateEmptyPaths(PathKind.D, 0);

            foreach (var pathD in pathsD)
            {
                // Paths with fewer than 3 points enclose no area, so they go into neither group.
                if (pathD.Count < 3)
                    continue;

                // The sign of the signed area decides the group, and zero-area paths count as
                // contours. For example, (0,0),(1,0),(1,1),(0,1) has area +1 and becomes a
                // contour. The same square in reverse order has area −1 and becomes a hole. Each
                // path is cloned, so the output does not share paths with the input.
                if (Clipper.Area(pathD) >= 0.0)
                {
                    GeometryUtils.ClonePath(pathD).AppendTo(contours);
                }
                else
                {
                    GeometryUtils.ClonePath(pathD).AppendTo(holes);
                }
            }

            return (contours, holes);
        }

        //EXTRA HELPERS METHODS -----------

        /// <summary> Checks if a hole polygon lies inside a contour polygon (2D only) </summary>
        public static bool IsHoleInsideContourD(List<PointD> hole, List<PointD> contour)
        {
            if (hole == null) throw new ArgumentNullException(nameof(hole));
            if (contour == null) throw new ArgumentNullException(nameof(contour));
            // An empty hole has no point to test, and a contour with fewer than 3 points has no
            // inside, so both cases return false.
            if (hole.Count == 0 || contour.Count < 3) return false;

            return GeometryUtils.IsHoleInsideContourD(
                hole.ToPathD(PathKind.D),
                contour.ToPathD(PathKind.D));
        }

        public static bool IsHoleInsideContourD(PathD hole, PathD contour)
        {
            if (hole == null) throw new ArgumentNullException(nameof(hole));
            if (contour == null) throw new ArgumentNullException(nameof(contour));
            if (hole.Count == 0 || contour.Count < 3) return false;

            // Only the first vertex of the hole is tested. The rest of the hole is assumed to lie
            // on the same side of the contour, and is not checked.
            var testPoint = hole[0];

            // A point on the contour's edge counts as inside, since only IsOutside gives false.
            // For example, with contour (0,0),(4,0),(4,4),(0,4), a hole starting at (0,2) is
            // reported inside.
            return InternalClipperD.PointInPolygon(testPoint, contour) != PointInPolygonResult.IsOutside;
        }

        public static List<List<PointD>> TranslatePolylineListD(
            List<List<PointD>> polylines,
            double offsetX,
            double offsetY)
        {
            var translated = new List<List<PointD>>();

            // Each point is shifted by the same offsets and Z is kept. For example, (1, 2, 5) with
            // offsets (3, −1) becomes (4, 1, 5).
            foreach (var polyline in polylines)
            {
                var newPolyline = new List<PointD>();
                foreach (var pt in polyline)
                {
                    newPolyline.Add(new PointD(
                        pt.x + offsetX,
                        pt.y + offsetY,
                        pt.Z
                    ));
                }
                translated.Add(newPolyline);
            }

            return translated;
        }

        public static PathsD TranslatePolylineListD(
            PathsD paths,
            double offsetX,
            double offsetY)
        {
            if (paths == null)
                throw new ArgumentNullException(nameof(paths));

            // The output set and each new path are created with the path kind of their source, so
            // the result keeps the input's kind.
            var translated = GeometryUtils.AllocateEmptyPaths(paths.GetPathKind(), paths.Count);

            foreach (var path in paths)
            {
                var newPath = GeometryUtils.AllocateEmptyPath(path.GetPathKind(), path.Count);
                foreach (var pt in path)
                {
                    newPath.Add(new PointD(pt.x + offsetX, pt.y + offsetY, pt.Z));
                }
                newPath.AppendTo(translated);
            }

            return translated;
        }

        public static List<List<PointD>> ClipPolylinesToPolygonD(
            List<List<PointD>> polylines,          // open
            List<PointD> outerContour,          // closed polygon
            List<List<PointD>> holes)           // closed polygons
        {
            if (polylines == null) throw new ArgumentNullException(nameof(polylines));
            if (outerContour == null) throw new ArgumentNullException(nameof(outerContour));

            // The open polylines are converted with an unspecified kind, while the contour and
            // holes are converted as floating-point paths. A null holes list is replaced by an
            // empty set, so only the outer contour bounds the region.
            var openPolys = polylines.ToPathsD(PathKind.Unspecified);
            var contour = outerContour.ToPathD(PathKind.D);
            var holesD = holes == null
                ? GeometryUtils.AllocateEmptyPaths(PathKind.D, 0)
                : holes.Select(h => h.ToPathD(PathKind.D)).ToPathsD(PathKind.D);

            // Builds one closed region from the contour and holes at precision 8. The polylines
            // are then clipped against that region instead of against the raw contour.
            var polyWithHolesD = GeometryUtils.IntersectExactPath(contour, holesD, 8);

            // This list overload fixes NonZero fill, ZeroD output and precision 8, while the
            // PathsD overloads default to EvenOdd. The same shapes can clip differently depending
            // on which overload is called.
            return ClipMachine.IntersectPolylinesWithClosedPaths(
                openPolys,
                polyWithHolesD,
                OutputZPolicy.ZeroD,
                InfillFillRule.NonZero,
                8)
                .TryExportNestedPoint3List();
        }

        public static PathsD ClipPolylinesToPolygonD(
            PathsD openPolylines,
            PathD outerContour,
            PathsD holes,
            OutputZPolicy outputZ,
            InfillFillRule fillRule = InfillFillRule.EvenOdd,
            int precision = 8,
            InfillOpenPathMode pathMode = InfillOpenPathMode.PreserveSourceTraversal)
        {
            // Unlike the list overload, this one throws on null holes instead of treating them as
            // empty.
            if (holes == null)
                throw new ArgumentNullException(nameof(holes));

            var polyWithHolesD = GeometryUtils.IntersectExactPath(outerContour, holes, precision);
            // The caller picks the Z policy, fill rule, precision and open-path mode. The default
            // mode is named PreserveSourceTraversal.
            return ClipMachine.IntersectPolylinesWithClosedPaths(
                openPolylines,
                polyWithHolesD,
                outputZ,
                fillRule,
                precision,
                pathMode);
        }

        public static PathsD ClipPolylinesToPolygonD(
            PathsD openPolylines,
            PathD outerContour,
            PathsD holes,
            double outputZ,
            InfillFillRule fillRule = InfillFillRule.EvenOdd,
            int precision = 8,
            InfillOpenPathMode pathMode = InfillOpenPathMode.PreserveSourceTraversal)
        {
            // A plain Z value is wrapped in a custom output Z policy, so every clipped point gets
            // outputZ.
            return ClipPolylinesToPolygonD(openPolylines, outerContour, holes, OutputZPolicy.Custom(outputZ), fillRule,
                precision, pathMode);
        }

        public static List<List<PointD>> SimpleClipPolylinesToPolygonD(
            List<List<PointD>> polylines,
            List<PointD> outerContour,
            List<List<PointD>> holes)
        {
            // Hands the lists straight to GeometryUtils, with no null checks or conversion here.
            return GeometryUtils.SimpleClipPolylinesToPolygonD(polylines, outerContour, holes);
        }

    }
}
