/*
 * Builds spiral infill: an Archimedean spiral is generated around the origin and rotated. It is
 * then clipped separately against each outer outline together with the holes that belong to it.
 * The open chords that remain become segment chains, shifted by the part's bounding-box center.
 * ConnectChains stitches polyline paths into longer chains. It follows connection mappings keyed
 * by path id and side, adding connection paths and outline pieces between them. Raw chains it
 * never visits are cloned unchanged. ChainToPolyline turns a segment chain into points only when
 * it is contiguous and open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Each pass of the outer loop joins one connected run of paths into a single chain. The
        /// visited flags in array are shared across the whole call, so no path is emitted twice.
        /// Indices in raw and polylinePaths are expected to line up.
        /// </summary>
        private static List<List<Segment>> ConnectChains(IReadOnlyList<List<Segment>> raw, IReadOnlyList<List<ScaledPoint>> polylinePaths, IReadOnlyDictionary<AreaPathKey, AnchorSet> con, IReadOnlyDictionary<AreaPathKey, List<ScaledPoint>> space)
        {
            var list = new List<List<Segment>>();
            bool[] array = new bool[polylinePaths.Count];
            for (int i = 0; i < polylinePaths.Count; i++)
            {
                if (!array[i] && polylinePaths[i] != null)
                {
                    // Starting from an end of the run keeps the chain from beginning in its
                    // middle.
                    var kp = FindChainStartKey(i, con);
                    var list2 = new List<ScaledPoint>();
                    // The walk stops at an already visited path, which ends a cyclic run, or at a
                    // side with no connection.
                    while (!array[kp.Id])
                    {
                        array[kp.Id] = true;
                        var list3 = new List<ScaledPoint>(polylinePaths[kp.Id]);
                        // A path entered on its left side is used in stored order; one entered on
                        // its right side is reversed.
                        if (!kp.IsLeft)
                        {
                            list3.Reverse();
                        }
                        InsertOutlineAtStart(list3, kp, space);
                        AppendDistinctPoints(list2, list3);
                        // The exit is the opposite side of the same path.
                        var kp2 = new AreaPathKey(kp.Id, kp.IsLeft == false);
                        if (con.TryGetValue(kp2, out var value))
                        {
                            AppendDistinctPoints(list2, value.GetConnectionPath(kp2));
                            kp = value.GetExitKey(kp2);
                            continue;
                        }
                        AppendOutline(list2, kp2, space);
                        break;
                    }
                    // The first segment of the starting raw chain supplies the extrusion settings
                    // for every segment of the merged chain. If that chain is empty, plain
                    // segments are built.
                    var segment = raw[i].FirstOrDefault();
                    var list4 = PointsToSegments(list2, segment);
                    if (list4.Count > 0)
                    {
                        list.Add(list4);
                    }
                }
            }
            // Only raw chains whose index was never marked are kept, so a path merged into another
            // chain is not repeated.
            for (int j = 0; j < raw.Count; j++)
            {
                if (!array[j])
                {
                    list.Add(CloneSegments(raw[j]));
                }
            }
            return list;
        }

        /// <summary>
        /// A side without a connection is an open end and is returned at once. When both sides are
        /// connected, the walk goes out the left side, through each connection's exit key, and onto
        /// the far side of the next path, until it reaches an unconnected side. The hash set stops
        /// the walk on a cycle, and the left key is then returned.
        /// </summary>
        private static AreaPathKey FindChainStartKey(int myId, IReadOnlyDictionary<AreaPathKey, AnchorSet> connectionTreeMapping)
        {
            var kp = new AreaPathKey(myId, true);
            var kp2 = new AreaPathKey(myId, false);
            if (!connectionTreeMapping.ContainsKey(kp))
            {
                return kp;
            }
            if (!connectionTreeMapping.ContainsKey(kp2))
            {
                return kp2;
            }
            var hashSet = new HashSet<int>();
            var kp3 = kp;
            while (hashSet.Add(kp3.Id))
            {
                if (!connectionTreeMapping.TryGetValue(kp3, out var value))
                {
                    return kp3;
                }
                var kp4 = value.GetExitKey(kp3);
                kp3 = new AreaPathKey(kp4.Id, kp4.IsLeft == false);
            }
            return kp;
        }

        /// <summary>
        /// Prepends the outline stored for the entry key so the chain runs along it into the path.
        /// The path list must be non-empty.
        /// </summary>
        private static void InsertOutlineAtStart(List<ScaledPoint> list, AreaPathKey kepIn, IReadOnlyDictionary<AreaPathKey, List<ScaledPoint>> connectionDataMapping)
        {
            if (!connectionDataMapping.TryGetValue(kepIn, out var value))
            {
                return;
            }
            var list2 = new List<ScaledPoint>(value);
            // The outline is reversed when its last point does not exactly match the path start.
            // After reversal it may still not touch the start; in that case nothing is dropped.
            if (list2[list2.Count - 1] != list[0])
            {
                list2.Reverse();
            }
            // A near-equal joint point is removed so the junction is not doubled.
            if (list2[list2.Count - 1].IsRoughlyEqual(list[0]))
            {
                list2.RemoveAt(list2.Count - 1);
            }
            list.InsertRange(0, list2);
        }

        /// <summary>
        /// Mirrors InsertOutlineAtStart for the exit side: the outline is oriented so its first
        /// point meets the chain's tail.
        /// </summary>
        private static void AppendOutline(List<ScaledPoint> list, AreaPathKey kepOut, IReadOnlyDictionary<AreaPathKey, List<ScaledPoint>> connectionDataMapping)
        {
            if (!connectionDataMapping.TryGetValue(kepOut, out var value))
            {
                return;
            }
            var list2 = new List<ScaledPoint>(value);
            if (list2[0] != list[list.Count - 1])
            {
                list2.Reverse();
            }
            AppendDistinctPoints(list, list2);
        }

        /// <summary>
        /// Skips any point exactly equal to the current last point, which also collapses
        /// consecutive repeats inside path.
        /// </summary>
        private static void AppendDistinctPoints(List<ScaledPoint> list, IReadOnlyList<ScaledPoint> path)
        {
            foreach (var item in path)
            {
                if (list.Count == 0 || list[list.Count - 1] != item)
                {
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// The first segment fixes the direction, from its LowPoint to its HighPoint. Each later
        /// segment must touch the tail roughly at one end, and its other end is appended. Any gap
        /// returns null, as does a chain whose ends meet, so closed loops are rejected. For n
        /// segments the result holds n+1 points, which is the capacity reserved here.
        /// </summary>
        private static List<ScaledPoint>? ChainToPolyline(List<Segment>? raw)
        {
            if (raw == null || raw.Count == 0)
            {
                return null;
            }
            var list = new List<ScaledPoint>(raw.Count + 1)
            {
                raw[0].LowPoint(),
                raw[0].HighPoint()
            };
            for (int i = 1; i < raw.Count; i++)
            {
                var segment = raw[i];
                if (list[list.Count - 1].IsRoughlyEqual(segment.LowPoint()))
                {
                    list.Add(segment.HighPoint());
                    continue;
                }
                if (list[list.Count - 1].IsRoughlyEqual(segment.HighPoint()))
                {
                    list.Add(segment.LowPoint());
                    continue;
                }
                return null;
            }
            if (!list[0].IsRoughlyEqual(list[list.Count - 1]))
            {
                return list;
            }
            return null;
        }

        /// <summary>
        /// Consecutive exactly equal points are skipped, so n points give at most n-1 segments.
        /// </summary>
        private static List<Segment> PointsToSegments(IReadOnlyList<ScaledPoint> path, Segment? template)
        {
            var list = new List<Segment>();
            for (int i = 1; i < path.Count; i++)
            {
                if (path[i - 1] != path[i])
                {
                    list.Add(CreateSegment(path[i - 1], path[i], template));
                }
            }
            return list;
        }

        /// <summary>
        /// Template segments copy extrusion width correction, height, extrusion amount, type,
        /// nozzle diameter, wipe data and any applied flow, and they are marked as explicit travel.
        /// Without a template, a bare segment is returned.
        /// </summary>
        private static Segment CreateSegment(ScaledPoint from, ScaledPoint to, Segment? template)
        {
            if (template == null)
            {
                return new Segment(from, to);
            }
            var segment = new Segment(from, to, template.ExtrusionWidthCorrection, template.ExtrusionHeightMM, template.ExtrusionUM, template.SegmentType, template.ComputedNozzleDiameterMM);
            if (template.LastAppliedVolumetricFlow.HasValue)
            {
                segment.LastAppliedVolumetricFlow = template.LastAppliedVolumetricFlow.Value;
            }
            segment.WipeData = template.WipeData;
            segment.ExplicitTravel = true;
            return segment;
        }

        /// <summary>
        /// Each segment is copied through Clone, so changes to the result do not touch the source
        /// lists.
        /// </summary>
        private static List<List<Segment>> CloneChains(IReadOnlyList<List<Segment>> l)
        {
            return l.Select(CloneSegments).ToList();
        }

        private static List<Segment> CloneSegments(List<Segment> segments)
        {
            return new List<Segment>(segments.Select((Segment s) => (Segment)s.Clone()));
        }

        /// <summary>
        /// Processes each island independently and concatenates the chains. Invalid input or
        /// non-positive width or percent yields an empty list.
        /// </summary>
        public virtual List<List<Segment>> GetArchimedeanChordsInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var list = new List<List<Segment>>();
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return list;
            }
            foreach (var island in areaIslands)
            {
                var list2 = GetArchimedeanChordsInfill(island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (list2.Any())
                {
                    list.AddRange(list2);
                }
            }
            return list;
        }

        public List<List<Segment>> GetArchimedeanChordsInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var list = new List<List<Segment>>();
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return list;
            }
            // The spiral is built around the origin; CollectChordSegments adds this center back to
            // every output point.
            var center = OffsetCalculator.GetCenter(partBoundingBox);
            var areas = IslandConverter.ToPathsD(areaOutlines, center.X, center.Y);
            if (infillExtensionUM != 0)
            {
                // Inflation happens only for a non-zero extension.
                areas = PathInflater.Inflate(areas, UnitConverter.FromMicrons(infillExtensionUM), InfillJoinType.Miter, DefaultJoinSettings.Get(), ConstantProvider.GetConstant(18), 2.0);
            }
            var (outers, holes) = PathPairSplitter.Split(PathCopier2.Copy(areas));
            if (!outers.Any())
            {
                return list;
            }
            double fraction = PercentScaler.ToFraction(infillPercent);
            // Spacing between spiral turns grows as the infill fraction shrinks. For example, a
            // 400 µm width and a fraction of 0.2 give five times the width.
            double spacing = UnitConverter.FromMicrons(extrusionWidthUM) / fraction;
            double width = UnitConverter.FromMicrons(partBoundingBox.Max.X - partBoundingBox.Min.X);
            double height = UnitConverter.FromMicrons(partBoundingBox.Max.Y - partBoundingBox.Min.Y);
            // The radius covers the whole part from its center. It is half the bounding-box
            // diagonal, plus the absolute extension, plus one spacing. A 30000 by 40000 µm box
            // with spacing 2 and no extension gives 25 + 2 = 27 in FromMicrons units.
            var spiral = BuildArchimedeanSpiral(Math.Sqrt(width * width + height * height) / 2.0 + UnitConverter.FromMicrons(Math.Abs(infillExtensionUM)) + spacing, spacing, ConstantProvider.NumericConstants(76));
            spiral = PathOffsetter2.Rotate(spiral, infillAngleDegree * Math.PI / 180.0);
            foreach (var outer in outers)
            {
                var clip = new PathsD(PathKind.Closed, holes.Count + 1);
                clip.Add(outer);
                foreach (var hole in holes)
                {
                    // A hole is clipped with this outer only if it lies inside the outer. It is
                    // excluded when it also lies inside another outer nested in this one, because
                    // such a hole belongs to that inner island.
                    if (PathContainmentChecker.IsInside(hole, outer) && !outers.Any(other => !ReferenceEquals(other, outer) && PathContainmentChecker.IsInside(other, outer) && PathContainmentChecker.IsInside(hole, other)))
                    {
                        clip.Add(hole);
                    }
                }
                var subject = new PathsD(PathKind.Open, 1);
                subject.Add(spiral);
                // With even-odd filling the holes cut out of the outer. Keeping open paths returns
                // the spiral pieces that lie inside the area.
                var chords = ClipExecutor.Intersect(subject, clip, DefaultJoinSettings.Get(), InfillFillRule.EvenOdd, ConstantProvider.GetConstant(18), InfillOpenPathMode.Keep);
                CollectChordSegments(list, chords, center);
            }
            return list;
        }

        /// <summary>
        /// The variable r is measured in multiples of spacing and grows linearly with angle, which
        /// makes the curve Archimedean. Points are scaled by spacing when added. The path starts at
        /// the origin and at r = 1 on the x axis.
        /// </summary>
        private static PathD BuildArchimedeanSpiral(double radius, double spacing, double tolerance)
        {
            var path = new PathD(PathKind.Open, 2);
            path.Add(new PointD(0.0, 0.0, 0.0));
            path.Add(new PointD(spacing, 0.0, 0.0));
            double limit = radius / spacing + ConstantProvider.NumericConstants(59);
            double growth = ConstantProvider.NumericConstants(118);
            double angle = 0.0;
            double r = 1.0;
            while (r < limit)
            {
                // The step 2·acos(1 − tolerance/r) is the chord angle whose sagitta on a circle of
                // radius r equals tolerance. This keeps the deviation near tolerance×spacing
                // whatever the radius. For r = 10 and tolerance 0.1 the cosine is 0.99 and the
                // step is about 0.283 rad. The clamp keeps acos in its domain.
                if (r > tolerance)
                {
                    double cos = Math.Clamp(1.0 - tolerance / r, -1.0, 1.0);
                    angle += 2.0 * Math.Acos(cos);
                }
                else
                {
                    // Near the center, where tolerance/r would exceed 1, a fixed step is used
                    // instead.
                    angle += ConstantProvider.NumericConstants(76);
                }
                r = 1.0 + growth * angle;
                path.Add(new PointD(r * Math.Cos(angle) * spacing, r * Math.Sin(angle) * spacing, 0.0));
            }
            return path;
        }

        /// <summary>
        /// Every clipped chord with at least two points becomes its own chain of plain segments at
        /// z 0. Zero-length segments are dropped, and chords that end up empty are not added.
        /// </summary>
        private void CollectChordSegments(List<List<Segment>> list, PathsD chords, ScaledPoint center)
        {
            foreach (var path in chords)
            {
                if (path.Count < 2)
                {
                    continue;
                }
                var list2 = new List<Segment>();
                for (int i = 0; i + 1 < path.Count; i++)
                {
                    var from = PointFactory.Create(path[i], 0, 0);
                    var to = PointFactory.Create(path[i + 1], 0, 0);
                    var start = new ScaledPoint(from.X + center.X, from.Y + center.Y, 0L);
                    var end = new ScaledPoint(to.X + center.X, to.Y + center.Y, 0L);
                    if (start != end)
                    {
                        list2.Add(new Segment(start, end));
                    }
                }
                if (list2.Any())
                {
                    list.Add(list2);
                }
            }
        }
    }
}
