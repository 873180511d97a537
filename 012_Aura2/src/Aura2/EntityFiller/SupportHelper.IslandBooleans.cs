/*
 * Runs Boolean operations on polygon islands, each held as a list of ScaledPoint contours, and
 * also converts between millimetres and micrometres and simplifies islands. The difference,
 * intersection and union methods follow one pattern: they check the inputs, pass only contours
 * with at least three points to a new PolygonClipper as subject or clip, and execute a single clip
 * type. Empty input, a failed Execute, an empty output and an exception each map to a fixed
 * fallback, and these fallbacks differ by method and by failure mode. UnionPolygonsSafe works
 * differently: it folds the islands one at a time through PolygonClipper2.Union. No state is
 * shared, because each call builds its own clipper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        #region ==================== Geometry Utils ====================
        public static partial class GeometryUtils
        {
            /// <summary>
            /// قبل از یونیون تمام ایزلند‌های نامعتبر (null یا فاقد نقطه) حذف می‌شوند تا پرت‌های متمرکز در (0,0) پیش نیایند.
            /// </summary>
            public static List<List<ScaledPoint>> UnionPolygonsSafe(List<List<ScaledPoint>> polygons)
            {
                // A null or empty input gives a new empty list rather than null, so callers can
                // iterate the result without checking it.
                if (polygons == null || polygons.Count == 0)
                    return new List<List<ScaledPoint>>();

                // Only null and zero-length contours are removed here; unlike the other methods,
                // contours with one or two points are passed on to the union.
                List<List<ScaledPoint>> valid = polygons.Where(p => p != null && p.Count > 0).ToList();
                if (valid.Count == 0)
                    return new List<List<ScaledPoint>>();
                // With a single valid island no union runs, and the filtered list is returned as
                // it is, so that contour is neither merged nor reoriented.
                if (valid.Count == 1)
                    return valid;

                // Each step unions a copy of the running result with the next island appended, so
                // the list held in current is never added to directly.
                List<List<ScaledPoint>> current = new List<List<ScaledPoint>> { valid[0] };
                for (int i = 1; i < valid.Count; i++)
                {
                    // Every contour of the running result is merged with the next island, so no
                    // contour a union produces is dropped at the next step. If a
                    // union comes back empty, the previous result is kept and that island is left
                    // out.
                    List<List<ScaledPoint>> merged = PolygonClipper2.Union(new List<List<ScaledPoint>>(current) { valid[i] });
                    if (merged.Count > 0)
                        current = merged;
                }

                if (current.Count <= 0)
                    return valid;

                return current;
            }

            /// <summary>
            /// Converts millimeters to micrometers with rounding for Clipper2 integer coordinates.
            /// </summary>
            public static long MMToUM(double valueMM)
            {
                // Multiplies by 1000 and rounds to the nearest whole micrometre: for example,
                // 2.0004 mm gives 2000.4 and then 2000. Math.Round without a mode sends exact
                // midpoints to the even neighbour.
                return (long)Math.Round(valueMM * 1000.0);
            }

            /// <summary>
            /// Converts micrometers back to millimeters.
            /// </summary>
            public static double UMToMM(double valueUM)
            {
                // Plain division with no rounding, so 1500 gives 1.5; a long coordinate converts
                // implicitly to the double parameter.
                return valueUM / 1000.0;
            }

            /// <summary>
            /// Subtracts the clip contours from the subject contours in one clipper pass. An empty
            /// subject gives an empty list, an empty clip gives back the subject list itself, a
            /// failed Execute gives an empty list, and an exception gives the subject unchanged.
            /// </summary>
            public static List<List<ScaledPoint>> DifferenceIslands(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
            {
                if (subject == null || !subject.Any())
                    return new List<List<ScaledPoint>>();

                // The caller receives the same list instance, not a copy, so later changes to the
                // result also change the input.
                if (clip == null || !clip.Any())
                    return subject;

                try
                {
                    var clipper = new PolygonClipper();

                    // Add subject paths
                    foreach (var island in subject)
                    {
                        // Contours with fewer than three points enclose no area and are skipped on
                        // both sides. If every clip contour is skipped, the clipper still runs
                        // with only subject paths, whereas the island overload below returns early
                        // in that case.
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Subject);
                        }
                    }

                    // Add clip paths
                    foreach (var island in clip)
                    {
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Clip);
                        }
                    }

                    var result = new List<List<ScaledPoint>>();
                    // A failed Execute returns an empty list, while an exception returns the
                    // untouched subject, so the two failure modes give opposite answers.
                    if (!clipper.Execute(GeometryClipType.Difference, result))
                    {
                        return new List<List<ScaledPoint>>();
                    }

                    // Ensure empty result (full clip) returns empty list
                    return result?.Count == 0 ? new List<List<ScaledPoint>>() : result;
                }
                catch (Exception)
                {
                    return subject;
                }
            }

            /// <summary>
            /// Difference with clip given as islands: subtract the UNION of clip islands from subject.
            /// This prevents incorrect area subtraction when overlap exists between clip islands.
            /// </summary>
            public static List<List<ScaledPoint>> DifferenceIslands(List<List<ScaledPoint>> subject, List<List<List<ScaledPoint>>> clipIslands)
            {
                if (subject == null || !subject.Any())
                    return new List<List<ScaledPoint>>();
                if (clipIslands == null || !clipIslands.Any())
                    return subject;

                try
                {
                    var clipper = new PolygonClipper();
                    foreach (var island in subject)
                    {
                        if (island != null && island.Count >= 3)
                            clipper.AddPath(island, GeometryPathRole.Subject);
                    }

                    // Counts only the contours actually handed to the clipper, so clip islands
                    // made only of null, empty or under-three-point contours count as no clip at
                    // all.
                    int clipPathCount = 0;
                    foreach (var island in clipIslands)
                    {
                        // Every contour of every clip island goes into the same clipper with the
                        // Clip role; this method does not union the islands separately first.
                        if (island == null || !island.Any()) continue;
                        foreach (var path in island)
                        {
                            if (path != null && path.Count >= 3)
                            {
                                clipper.AddPath(path, GeometryPathRole.Clip);
                                clipPathCount++;
                            }
                        }
                    }

                    // If no valid clip was added, don't perform subtraction
                    if (clipPathCount == 0) return subject;

                    var result = new List<List<ScaledPoint>>();
                    // As in the flat overload, a failed Execute gives an empty list, while the
                    // bare catch below returns the subject unchanged.
                    if (!clipper.Execute(GeometryClipType.Difference, result))
                        return new List<List<ScaledPoint>>();

                    return result?.Count == 0 ? new List<List<ScaledPoint>>() : result;
                }
                catch
                {
                    return subject;
                }
            }

            /// <summary>
            /// Keeps only the area shared by subject and clip. Every fallback is a new empty list:
            /// null or empty input on either side, a failed Execute, an empty output and an
            /// exception alike.
            /// </summary>
            public static List<List<ScaledPoint>> IntersectionIslands(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
            {
                if (subject == null || !subject.Any() || clip == null || !clip.Any())
                    return new List<List<ScaledPoint>>();

                try
                {
                    var clipper = new PolygonClipper();

                    // Add subject paths
                    foreach (var island in subject)
                    {
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Subject);
                        }
                    }

                    // Add clip paths
                    foreach (var island in clip)
                    {
                        // The same three-point minimum as in DifferenceIslands applies to both
                        // sides before the intersection runs.
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Clip);
                        }
                    }

                    var result = new List<List<ScaledPoint>>();
                    if (!clipper.Execute(GeometryClipType.Intersection, result))
                    {
                        return new List<List<ScaledPoint>>();
                    }

                    return result?.Count == 0 ? new List<List<ScaledPoint>>() : result;
                }
                catch (Exception)
                {
                    return new List<List<ScaledPoint>>();
                }
            }

            /// <summary>
            /// Intersection with clip as islands: intersect subject with the UNION of clip islands.
            /// </summary>
            public static List<List<ScaledPoint>> IntersectionIslands(List<List<ScaledPoint>> subject, List<List<List<ScaledPoint>>> clipIslands)
            {
                if (subject == null || !subject.Any())
                    return new List<List<ScaledPoint>>();
                if (clipIslands == null || !clipIslands.Any())
                    return new List<List<ScaledPoint>>();

                try
                {
                    var clipper = new PolygonClipper();
                    foreach (var island in subject)
                    {
                        if (island != null && island.Count >= 3)
                            clipper.AddPath(island, GeometryPathRole.Subject);
                    }

                    int clipPathCount = 0;
                    foreach (var island in clipIslands)
                    {
                        if (island == null || !island.Any()) continue;
                        foreach (var path in island)
                        {
                            if (path != null && path.Count >= 3)
                            {
                                clipper.AddPath(path, GeometryPathRole.Clip);
                                clipPathCount++;
                            }
                        }
                    }

                    // With no usable clip contour nothing can overlap, so the answer is empty
                    // rather than the subject, as DifferenceIslands would return.
                    if (clipPathCount == 0) return new List<List<ScaledPoint>>();

                    var result = new List<List<ScaledPoint>>();
                    if (!clipper.Execute(GeometryClipType.Intersection, result))
                        return new List<List<ScaledPoint>>();

                    return result?.Count == 0 ? new List<List<ScaledPoint>>() : result;
                }
                catch
                {
                    // Any exception is treated as no overlap, not as a reason to keep the subject.
                    return new List<List<ScaledPoint>>();
                }
            }

            /// <summary>
            /// Merges two contour sets. When one side is null or empty, the other is returned
            /// without the three-point filter, so a null entry or a short contour can reach the
            /// caller.
            /// </summary>
            public static List<List<ScaledPoint>> UnionIslands(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
            {
                if (subject == null || !subject.Any())
                    return clip ?? new List<List<ScaledPoint>>();

                if (clip == null || !clip.Any())
                    return subject;

                try
                {
                    var clipper = new PolygonClipper();

                    // Add subject paths
                    foreach (var island in subject)
                    {
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Subject);
                        }
                    }

                    // Add clip paths
                    foreach (var island in clip)
                    {
                        if (island != null && island.Count >= 3)
                        {
                            clipper.AddPath(island, GeometryPathRole.Clip);
                        }
                    }

                    var result = new List<List<ScaledPoint>>();
                    // On a failed Execute, an empty output or an exception, only the subject is
                    // returned, so the clip contours are not part of the result in those cases.
                    if (!clipper.Execute(GeometryClipType.Union, result))
                    {
                        return subject;
                    }

                    return result?.Count == 0 ? subject : result;
                }
                catch (Exception)
                {
                    return subject;
                }
            }

            /// <summary>
            /// ساده‌سازی Island با Ramer-Douglas برای حذف نقاط ناضروری در شیب‌های ملایم.
            /// </summary>
            public static List<List<ScaledPoint>> SimplifyIsland(List<List<ScaledPoint>> island, long tolerance)
            {
                // A null island comes back as null, and a tolerance of zero or less returns the
                // input list itself, unsimplified.
                if (island == null || !island.Any() || tolerance <= 0)
                    return island;

                // اول ساده‌سازی اولیه (قبل از چم کردن)
                var simplified = GeometryAlgorithms.RamerDouglasPeucker(island, tolerance);

                var result = new List<List<ScaledPoint>>();
                // The squared tolerance serves as a minimum area. With a tolerance of 50 the bar
                // is 2500 square units, so a 40 by 60 contour (area 2400) is dropped, while a 50
                // by 50 one (area 2500) is kept because the test is strict.
                long toleranceSquared = tolerance * tolerance;
                
                foreach (var path in simplified)
                {
                    // Simplification can leave a contour with fewer than three points; such
                    // contours are dropped here.
                    if (path == null || path.Count < 3)
                        continue;

                    // Taking Math.Abs makes the threshold hold whatever the sign of the value
                    // CalculatePolygonArea returns.
                    if (Math.Abs(CalculatePolygonArea(path)) < toleranceSquared)
                        continue;

                    result.Add(path);
                }

                // The result is always a new list; it may be empty if every contour fell below the
                // area bar.
                return result;
            }
        }
        #endregion
    }
}
