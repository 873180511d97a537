/*
 * Wraps Clipper2 and a Z-carrying variant of it to clip, offset, erode and clean 2D paths for
 * infill, converting between the program's PathD/PathsD types and Clipper's own types. A closed
 * clip region is prepared once into a PreparedClosedClip or an InfillSubjectSet, and each holds
 * scaled reusable containers that later calls load instead of rebuilding the clip. Open paths are
 * clipped in one of two ways. By default each path gets its own Clipper pass and its fragments are
 * ordered along the source by arc length. When a Z container exists and no path repeats a segment,
 * one pass runs over all paths with each vertex tagged by its source index, and the code falls
 * back to the per-path route when tags come back mixed. Legacy cleanup rounds points to integers
 * and simplifies each ring through a circular list of VertexNode objects.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Provides high-level wrappers around the clipping and offsetting
    /// infrastructure so infill operations can reuse a shared implementation.
    /// </summary>
    public static partial class InfillClipper2D
    {
        /// <summary>
        /// Default decimal precision when the caller does not specify one.
        /// </summary>
        public const int DefaultPrecision = 8;

        private const long MaxScaledCoordinate = 2305843009213693951L;

        /// <summary>
        /// Inclusive lower and upper bounds enforced by ValidatePrecision; MaxPrecision is also the
        /// fixed precision that ErodeClosedBySegment prepares its region with.
        /// </summary>
        private static int MinPrecision => ConstantProvider.GetConstant(206);

        private static int MaxPrecision => ConstantProvider.GetConstant(18);

        /// <summary>
        /// Multiplies |delta| when building the offset range margin, if it exceeds miterLimit, and
        /// divides distanceUM to give the simplification tolerance in CleanClosedLegacyCompatible.
        /// </summary>
        private static double MarginFactor => ConstantProvider.NumericConstants(3);

        /// <summary>
        /// A direction vector no longer than this makes FindNearestPoint treat every segment's
        /// alignment as 0.
        /// </summary>
        private static double DirectionEpsilon => ConstantProvider.NumericConstants(8);

        /// <summary>
        /// Per-axis tolerance shared by fragment stitching, the "fragment has real extent" tests
        /// and the Z agreement check in ResolveZ.
        /// </summary>
        private static double EndpointTolerance => ConstantProvider.NumericConstants(64);

        /// <summary>
        /// Starting best squared distance in FindNearestPoint and the sort position given to empty
        /// fragments.
        /// </summary>
        private static double FarDistance => ConstantProvider.NumericConstants(70);

        /// <summary>
        /// Starting best alignment in FindNearestPoint, so a first segment that only ties
        /// FarDistance must beat this value to be taken.
        /// </summary>
        private static double InitialAlignment => ConstantProvider.NumericConstants(89);

        /// <summary>
        /// Segments or offsets whose squared length is at or below this count as zero length and
        /// are skipped.
        /// </summary>
        private static double SquaredLengthEpsilon => ConstantProvider.NumericConstants(101);

        /// <summary>
        /// Compared in OrientAlongSource with the alignment that FindNearestPoint reports, to
        /// decide whether a fragment is reversed.
        /// </summary>
        private static double ReverseAlignmentThreshold => ConstantProvider.NumericConstants(102);

        /// <summary>
        /// Absolute floor of the tie band in FindNearestPoint; RelativeTieTolerance scales the
        /// current best distance for the relative part.
        /// </summary>
        private static double TieTolerance => ConstantProvider.NumericConstants(103);

        private static double RelativeTieTolerance => ConstantProvider.NumericConstants(104);

        /// <summary>
        /// Divided by 10^precision in ValidatePointRange to give the largest coordinate magnitude
        /// allowed at that precision.
        /// </summary>
        private static double CoordinateLimit => ConstantProvider.NumericConstants(105);

        /// <summary>
        /// Erodes a closed region by subtracting the bands that each of its edges
        /// sweeps when moved along a signed half-segment vector.
        /// </summary>
        /// <param name="region">The closed region to erode.</param>
        /// <param name="halfSegment">The signed half-segment vector.</param>
        /// <returns>The eroded closed region, or an empty region when nothing remains.</returns>
        public static PathsD ErodeClosedBySegment(PathsD region, PointD halfSegment)
        {
            // The region is prepared at MaxPrecision and with all of its paths kept, then the
            // swept bands are subtracted from it in one pass.
            return ClipSegmentsWithRegion(PrepareSubjects(region, MaxPrecision, 0), halfSegment);
        }

        /// <summary>
        /// Subtracts the bands that every subject edge sweeps from -halfSegment to +halfSegment
        /// from the closed subjects stored in the set's container, in a single integer Difference
        /// pass. The modulo index includes each closing edge, so a triangle yields three bands. The
        /// subjects already sit scaled in ClipContainer, so only the bands are scaled here. The
        /// integer solution is scaled back by SampleSpacing, the reciprocal of ScaleFactor.
        /// </summary>
        internal static PathsD ClipSegmentsWithRegion(InfillSubjectSet subjects, PointD halfSegment)
        {
            if (subjects == null)
            {
                throw new ArgumentNullException(StringTable.GetFormatString(23736));
            }

            ValidateFinite(halfSegment.X, StringTable.GetFormatString(23729));
            ValidateFinite(halfSegment.Y, StringTable.GetFormatString(23729));
            // The extent grows by |X|+|Y| because a band corner moves each coordinate of a vertex
            // by no more than that. ValidateRange compares the grown, scaled extent with a quarter
            // of long.MaxValue.
            subjects.ValidateRange(Math.Abs(halfSegment.X) + Math.Abs(halfSegment.Y), StringTable.GetFormatString(23736));

            Clipper2Lib.PathsD bands = new Clipper2Lib.PathsD();
            foreach (Clipper2Lib.PathD subject in subjects.Subjects)
            {
                for (int index = 0; index < subject.Count; index++)
                {
                    // For a one-point path, start equals end, so the band has zero area and is
                    // skipped. An empty path runs no iteration.
                    Clipper2Lib.PointD start = subject[index];
                    Clipper2Lib.PointD end = subject[(index + 1) % subject.Count];
                    // The corners run start-h, end-h, end+h, start+h and form a parallelogram.
                    // Example: edge (0,0)->(10,0) with half segment (0,1) gives
                    // (0,-1),(10,-1),(10,1),(0,1), with area 20.
                    Clipper2Lib.PathD band = new Clipper2Lib.PathD
                    {
                        new Clipper2Lib.PointD(start.x - halfSegment.X, start.y - halfSegment.Y),
                        new Clipper2Lib.PointD(end.x - halfSegment.X, end.y - halfSegment.Y),
                        new Clipper2Lib.PointD(end.x + halfSegment.X, end.y + halfSegment.Y),
                        new Clipper2Lib.PointD(start.x + halfSegment.X, start.y + halfSegment.Y),
                    };

                    double area = Clipper2Lib.Clipper.Area(band);
                    // Zero area means the edge is degenerate or parallel to the half segment, so
                    // it sweeps no band.
                    if (area == 0.0)
                    {
                        continue;
                    }

                    // Every band is turned to positive orientation so that, under NonZero,
                    // overlapping bands add up instead of cancelling, and their whole union is
                    // removed.
                    if (area < 0.0)
                    {
                        band.Reverse();
                    }

                    bands.Add(band);
                }
            }

            var clipper = new IntegerClipper();
            // Loads the prepared subject rings, scaled by ScaleFactor, from the reusable
            // container, so they are not converted or rescaled on each call.
            clipper.AddReuseableData(subjects.ClipContainer);
            clipper.AddClip(Clipper2Lib.Clipper.ScalePaths64(bands, subjects.ScaleFactor));
            Clipper2Lib.Paths64 solution = new Clipper2Lib.Paths64();
            // A failed Execute throws here, whereas the open-path helpers report failure by
            // returning an empty set.
            if (!clipper.Execute(Clipper2Lib.ClipType.Difference, Clipper2Lib.FillRule.NonZero, solution))
            {
                throw new InvalidOperationException(StringTable.GetFormatString(23725));
            }

            // Every output point gets Z 0.
            return FromClipperPaths(Clipper2Lib.Clipper.ScalePathsD(solution, subjects.SampleSpacing), PathKind.Closed, 0.0);
        }

        /// <summary>
        /// Validates the region and wraps all of its paths, including those with fewer than three
        /// points, in an InfillSubjectSet. Subjects keeps every path for band building, while the
        /// set's container receives only rings of three or more points. minLength is stored as
        /// given.
        /// </summary>
        internal static InfillSubjectSet PrepareSubjects(PathsD region, int precision = DefaultPrecision, int minLength = 0)
        {
            ValidatePaths(region, PathKind.Closed, StringTable.GetFormatString(23779));
            ValidatePrecision(precision);
            ValidatePathsRange(region, precision, 0.0, StringTable.GetFormatString(23779));
            return new InfillSubjectSet(ToClipperPaths(region, 0), precision, minLength);
        }

        /// <summary>
        /// Prepares the shared fixed-bound closed-clip state once so later
        /// open-region and contour-clipping calls can reuse it.
        /// </summary>
        public static PreparedClosedClip PrepareClosedClipForTraversal(PathsD closedClip, int precision = DefaultPrecision)
        {
            ValidatePaths(closedClip, PathKind.Closed, StringTable.GetFormatString(23762));
            ValidatePrecision(precision);
            ValidatePathsRange(closedClip, precision, 0.0, StringTable.GetFormatString(23762));
            // Paths with fewer than three points are dropped. Passing false builds the plain clip
            // container now and no Z container, so grouped and flag-based calls on this object
            // later take the per-path fallback.
            return new PreparedClosedClip(ToClipperPaths(closedClip, 3), precision, false);
        }

        /// <summary>
        /// Validates like PrepareClosedClipForTraversal but also builds the Z-library container.
        /// That container enables the single-pass route in IntersectOpenWithPreparedClipGrouped and
        /// ClipOpenPathsByFlags, and the plain container is then built lazily on first use.
        /// </summary>
        internal static PreparedClosedClip PrepareClosedClip(PathsD closedClip, int precision = DefaultPrecision)
        {
            ValidatePaths(closedClip, PathKind.Closed, StringTable.GetFormatString(23759));
            ValidatePrecision(precision);
            ValidatePathsRange(closedClip, precision, 0.0, StringTable.GetFormatString(23759));
            return new PreparedClosedClip(ToClipperPaths(closedClip, 3), precision, true);
        }

        /// <summary>
        /// Public entry that runs the per-path intersection with no cancellation token.
        /// </summary>
        public static PathsD IntersectOpenWithPreparedClosedClip(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            OutputZPolicy outputZ,
            InfillFillRule fillRule)
        {
            return IntersectOpenWithPreparedClip(openSubjects, preparedClip, outputZ, fillRule, default);
        }

        /// <summary>
        /// Returns the inside fragments of every open subject. Subjects are handled one by one in
        /// input order, and each source's fragments are ordered along that source. The range check
        /// uses the clip's precision, the scale its container was built with.
        /// </summary>
        internal static PathsD IntersectOpenWithPreparedClip(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            OutputZPolicy outputZ,
            InfillFillRule fillRule,
            CancellationToken cancellationToken)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(23613));
            ArgumentNullException.ThrowIfNull(preparedClip, StringTable.GetFormatString(23592));
            ValidatePathsRange(openSubjects, preparedClip.Precision, 0.0, StringTable.GetFormatString(23613));
            // Cancellation is checked once here, and ClipOpenPaths checks it again before each
            // path.
            cancellationToken.ThrowIfCancellationRequested();
            // An empty input, or a clip that kept no path of three or more points, yields an empty
            // open set without running Clipper.
            if (openSubjects.Count == 0 || preparedClip.IsEmpty)
            {
                return new PathsD(PathKind.Open, 0);
            }

            return ClipOpenPaths(openSubjects, preparedClip, outputZ, fillRule, cancellationToken);
        }

        /// <summary>
        /// Produces the same fragments as IntersectOpenWithPreparedClip, but first tries one
        /// Z-tagged Clipper pass over all subjects and regroups the fragments by source index.
        /// Fragments from the grouped route always carry Z 0. The fallback uses
        /// default(OutputZPolicy) for Z.
        /// </summary>
        internal static PathsD IntersectOpenWithPreparedClipGrouped(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(23579));
            ArgumentNullException.ThrowIfNull(preparedClip, StringTable.GetFormatString(23574));
            ValidatePathsRange(openSubjects, preparedClip.Precision, 0.0, StringTable.GetFormatString(23579));
            cancellationToken.ThrowIfCancellationRequested();
            if (openSubjects.Count == 0 || preparedClip.IsEmpty)
            {
                return new PathsD(PathKind.Open, 0);
            }

            // The single pass needs the Z container, which only PrepareClosedClip builds. Any path
            // that repeats a segment on the scaled grid also sends the whole call to the per-path
            // route.
            if (preparedClip.ZClipContainer == null || HasRepeatedSegments(openSubjects, preparedClip.ScaleFactor))
            {
                return IntersectOpenWithPreparedClip(openSubjects, preparedClip, default(OutputZPolicy), fillRule, cancellationToken);
            }

            // A fragment with a missing or mixed source tag makes grouping fail, and the whole
            // input is then clipped again path by path.
            if (!TryGroupFragmentsBySource(openSubjects, preparedClip, fillRule, cancellationToken, out List<PathsD> groups))
            {
                return IntersectOpenWithPreparedClip(openSubjects, preparedClip, default(OutputZPolicy), fillRule, cancellationToken);
            }

            PathsD result = new PathsD(PathKind.Open, 0);
            // groups is index-aligned with openSubjects, so each group is sorted against its own
            // source. Paths with fewer than two points add an empty group, so they contribute
            // nothing.
            for (int index = 0; index < openSubjects.Count; index++)
            {
                PathsD sorted = SortFragmentsAlongSource(groups[index], openSubjects[index]);
                result.AddRange(sorted);
            }

            return result;
        }

        /// <summary>
        /// Returns one fragment list per input path, index-aligned, so a caller can tell which
        /// source produced which pieces. A path with fewer than two points, or whose clip fails,
        /// gets an empty list and the other paths are still processed. An empty clip gives one
        /// empty list per path. No cancellation is checked.
        /// </summary>
        internal static List<PathsD> SplitOpenWithPreparedClip(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            OutputZPolicy outputZ,
            InfillFillRule fillRule)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(23630));
            ArgumentNullException.ThrowIfNull(preparedClip, StringTable.GetFormatString(24505));
            ValidatePathsRange(openSubjects, preparedClip.Precision, 0.0, StringTable.GetFormatString(23630));
            List<PathsD> groups = new List<PathsD>(openSubjects.Count);
            if (preparedClip.IsEmpty)
            {
                for (int index = 0; index < openSubjects.Count; index++)
                {
                    groups.Add(new PathsD(PathKind.Open, 0));
                }

                return groups;
            }

            // One OpenClipperD serves every subject, because TryClipOpenPath clears it and reloads
            // the clip container before each path.
            var clipper = new OpenClipperD(preparedClip.Precision);
            foreach (PathD subject in openSubjects)
            {
                if (subject.Count < 2 || !TryClipOpenPath(subject, preparedClip, clipper, outputZ, fillRule, default, out PathsD fragments))
                {
                    groups.Add(new PathsD(PathKind.Open, 0));
                }
                else
                {
                    groups.Add(fragments);
                }
            }

            return groups;
        }

        /// <summary>
        /// Keeps whole source paths rather than fragments. A path is returned unchanged when at
        /// least one of its inside fragments has endpoints at least EndpointTolerance apart on some
        /// axis. Paths with fewer than two points are dropped.
        /// </summary>
        internal static PathsD ClipOpenPathsWithPreparedClip(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(24466));
            ArgumentNullException.ThrowIfNull(preparedClip, StringTable.GetFormatString(24461));
            ValidatePathsRange(openSubjects, preparedClip.Precision, 0.0, StringTable.GetFormatString(24466));
            cancellationToken.ThrowIfCancellationRequested();
            PathsD result = new PathsD(PathKind.Open, 0);
            if (openSubjects.Count == 0 || preparedClip.IsEmpty)
            {
                return result;
            }

            var clipper = new OpenClipperD(preparedClip.Precision);
            foreach (PathD subject in openSubjects)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (subject.Count < 2)
                {
                    continue;
                }

                if (HasInsideFragment(subject, preparedClip, clipper, fillRule, cancellationToken))
                {
                    result.Add(subject);
                }
            }

            return result;
        }

        /// <summary>
        /// Filters like ClipOpenPathsWithPreparedClip, but first tries one Z-tagged pass that marks
        /// each source owning a long enough fragment. It falls back under the same conditions as
        /// the grouped intersection: no Z container, a repeated segment, or bad tags.
        /// </summary>
        internal static PathsD ClipOpenPathsByFlags(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(24539));
            ArgumentNullException.ThrowIfNull(preparedClip, StringTable.GetFormatString(24534));
            ValidatePathsRange(openSubjects, preparedClip.Precision, 0.0, StringTable.GetFormatString(24539));
            cancellationToken.ThrowIfCancellationRequested();
            PathsD result = new PathsD(PathKind.Open, 0);
            if (openSubjects.Count == 0 || preparedClip.IsEmpty)
            {
                return result;
            }

            if (preparedClip.ZClipContainer == null || HasRepeatedSegments(openSubjects, preparedClip.ScaleFactor))
            {
                return ClipOpenPathsWithPreparedClip(openSubjects, preparedClip, fillRule, cancellationToken);
            }

            if (!TryFlagPathsBySource(openSubjects, preparedClip, fillRule, cancellationToken, out bool[] flags))
            {
                return ClipOpenPathsWithPreparedClip(openSubjects, preparedClip, fillRule, cancellationToken);
            }

            // Kept paths are added in input order, whatever order Clipper returned the fragments
            // in.
            for (int index = 0; index < openSubjects.Count; index++)
            {
                if (flags[index])
                {
                    result.Add(openSubjects[index]);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets flags[i] when some fragment tagged with source i+1 has endpoints at least
        /// EndpointTolerance apart in X or Y, so point-like fragments touching the clip boundary do
        /// not count. It returns false on the first fragment with invalid tags. The caller then
        /// ignores the partly set flags and falls back.
        /// </summary>
        private static bool TryFlagPathsBySource(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken,
            out bool[] flags)
        {
            flags = new bool[openSubjects.Count];
            if (!TryClipWithSourceIds(openSubjects, preparedClip, fillRule, cancellationToken, out Clipper2ZLib.PathsD openSolution))
            {
                return false;
            }

            foreach (Clipper2ZLib.PathD fragment in openSolution)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!TryGetSourceIndex(fragment, openSubjects.Count, out int sourceIndex))
                {
                    return false;
                }

                // Fragments shorter than two points are skipped only after their tags have passed
                // validation, so a malformed short fragment still forces the fallback.
                if (fragment.Count < 2)
                {
                    continue;
                }

                Clipper2ZLib.PointD first = fragment[0];
                Clipper2ZLib.PointD last = fragment[fragment.Count - 1];
                if (Math.Abs(first.x - last.x) >= EndpointTolerance || Math.Abs(first.y - last.y) >= EndpointTolerance)
                {
                    flags[sourceIndex] = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates one empty group per source before clipping, so sources that produce no fragment,
        /// or have fewer than two points, end with an empty group. Converted points drop the source
        /// tag and get Z 0.
        /// </summary>
        private static bool TryGroupFragmentsBySource(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken,
            out List<PathsD> groups)
        {
            groups = new List<PathsD>(openSubjects.Count);
            for (int index = 0; index < openSubjects.Count; index++)
            {
                groups.Add(new PathsD(PathKind.Open, 0));
            }

            if (!TryClipWithSourceIds(openSubjects, preparedClip, fillRule, cancellationToken, out Clipper2ZLib.PathsD openSolution))
            {
                return false;
            }

            foreach (Clipper2ZLib.PathD fragment in openSolution)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!TryGetSourceIndex(fragment, openSubjects.Count, out int sourceIndex))
                {
                    return false;
                }

                PathD converted = new PathD(PathKind.Open, fragment.Count);
                foreach (Clipper2ZLib.PointD point in fragment)
                {
                    converted.Add(new PointD(point.x, point.y, 0.0));
                }

                groups[sourceIndex].Add(converted);
            }

            return true;
        }

        /// <summary>
        /// Clips all open subjects against the Z clip container in one Intersection pass. Each
        /// subject vertex's Z is set to its index plus one, and clip vertices carry 0, so 0 means
        /// "no source". Paths with fewer than two points are left out but do not shift the
        /// numbering, so the third path gets id 3 even if the second was skipped. With no usable
        /// path it returns true and an empty solution.
        /// </summary>
        private static bool TryClipWithSourceIds(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            InfillFillRule fillRule,
            CancellationToken cancellationToken,
            out Clipper2ZLib.PathsD openSolution)
        {
            openSolution = new Clipper2ZLib.PathsD();
            Clipper2ZLib.PathsD subjects = new Clipper2ZLib.PathsD(openSubjects.Count);
            for (int index = 0; index < openSubjects.Count; index++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                PathD subject = openSubjects[index];
                if (subject.Count < 2)
                {
                    continue;
                }

                subjects.Add(ToZPath(subject, (long)index + 1));
            }

            if (subjects.Count == 0)
            {
                return true;
            }

            var clipper = new ZClipperD(preparedClip.Precision);
            // Clipper calls MergeSourceZ for each vertex it creates where edges cross, so
            // fragments cut at the clip boundary keep their source id.
            clipper.ZCallback = MergeSourceZ;
            clipper.AddReuseableData(preparedClip.ZClipContainer);
            clipper.AddOpenSubject(subjects);
            Clipper2ZLib.PathsD closedSolution = new Clipper2ZLib.PathsD();
            // The closed solution is required by Execute but stays unused, as only open subjects
            // were added.
            if (!clipper.Execute(Clipper2ZLib.ClipType.Intersection, ToZFillRule(fillRule), closedSolution, openSolution))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An edge's tag counts only when both of its ends carry the same Z; otherwise it is taken
        /// as 0. A positive tag on exactly one edge wins, two equal positive tags keep that tag,
        /// and any other mix yields 0. Example: a subject edge tagged 3 crossing a clip edge tagged
        /// 0 gives 3. Subject edges tagged 2 and 5 give 0, which TryGetSourceIndex later rejects.
        /// </summary>
        private static void MergeSourceZ(
            Clipper2ZLib.PointD bottom1,
            Clipper2ZLib.PointD top1,
            Clipper2ZLib.PointD bottom2,
            Clipper2ZLib.PointD top2,
            ref Clipper2ZLib.PointD intersection)
        {
            long first = bottom1.z == top1.z ? bottom1.z : 0;
            long second = bottom2.z == top2.z ? bottom2.z : 0;
            if (first > 0 && second <= 0)
            {
                intersection.z = first;
                return;
            }

            if (second > 0 && first <= 0)
            {
                intersection.z = second;
                return;
            }

            if (first > 0 && first == second)
            {
                intersection.z = first;
                return;
            }

            intersection.z = 0;
        }

        /// <summary>
        /// Accepts a fragment only when its first Z lies in 1..sourceCount and every vertex shares
        /// that value, then returns it as a zero-based index. Example: tags 4,4,4 with five sources
        /// give index 3. Tags 4,0,4, a tag of 6, or an empty fragment return false.
        /// </summary>
        private static bool TryGetSourceIndex(Clipper2ZLib.PathD fragment, int sourceCount, out int sourceIndex)
        {
            sourceIndex = -1;
            if (fragment.Count == 0)
            {
                return false;
            }

            long sourceId = fragment[0].z;
            if (sourceId <= 0 || sourceId > sourceCount)
            {
                return false;
            }

            foreach (Clipper2ZLib.PointD point in fragment)
            {
                if (point.z != sourceId)
                {
                    return false;
                }
            }

            sourceIndex = checked((int)sourceId - 1);
            return true;
        }

        /// <summary>
        /// Reports whether the path has at least one inside fragment with real extent. A path with
        /// a repeated segment goes through the segment-by-segment clip and counts any fragment
        /// whose first and last points differ exactly. Any other path gets one Clipper pass, and
        /// there the endpoints must differ by at least EndpointTolerance on X or Y. A failed clip
        /// counts as having no fragment.
        /// </summary>
        private static bool HasInsideFragment(
            PathD subject,
            PreparedClosedClip preparedClip,
            OpenClipperD clipper,
            InfillFillRule fillRule,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (HasRepeatedSegment(subject, preparedClip.ScaleFactor))
            {
                if (!TryClipOpenPath(subject, preparedClip, clipper, default(OutputZPolicy), fillRule, cancellationToken, out PathsD fragments))
                {
                    return false;
                }

                foreach (PathD fragment in fragments)
                {
                    if (fragment.Count > 1 && !fragment[0].Equals(fragment[fragment.Count - 1]))
                    {
                        return true;
                    }
                }

                return false;
            }

            // The clipper is shared across paths, so Clear removes the previous subject and clip
            // data before the prepared container is loaded again.
            clipper.Clear();
            clipper.AddReuseableData(preparedClip.ClipContainer);
            clipper.AddOpenSubject(ToClipperPath(subject));
            Clipper2Lib.PathsD closedSolution = new Clipper2Lib.PathsD();
            Clipper2Lib.PathsD openSolution = new Clipper2Lib.PathsD();
            if (!clipper.Execute(Clipper2Lib.ClipType.Intersection, ToClipperFillRule(fillRule), closedSolution, openSolution))
            {
                return false;
            }

            foreach (Clipper2Lib.PathD fragment in openSolution)
            {
                if (fragment.Count < 2)
                {
                    continue;
                }

                Clipper2Lib.PointD first = fragment[0];
                Clipper2Lib.PointD last = fragment[fragment.Count - 1];
                if (Math.Abs(first.x - last.x) >= EndpointTolerance || Math.Abs(first.y - last.y) >= EndpointTolerance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Offsets closed rings by delta with Clipper's InflatePaths, treating them as polygons, so
        /// a negative delta shrinks them. Interpolated Z is rejected, and every output point takes
        /// the single Z that ResolveZ returns. Rings with fewer than three points are dropped, and
        /// if none remain the result is an empty closed set.
        /// </summary>
        public static PathsD OffsetClosed(PathsD paths, double delta, InfillJoinType joinType, OutputZPolicy outputZ, int precision = DefaultPrecision, double miterLimit = 2d)
        {
            ValidatePaths(paths, PathKind.Closed, StringTable.GetFormatString(24379));
            ValidatePrecision(precision);
            if (outputZ.Mode == OutputZMode.Interpolate)
            {
                throw new ArgumentException(StringTable.GetFormatString(24381), StringTable.GetFormatString(24437));
            }

            ValidateFinite(delta, StringTable.GetFormatString(24429));
            ValidateFinite(miterLimit, StringTable.GetFormatString(24423));
            if (miterLimit < 0.0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(24423));
            }

            // The range check leaves room for points to move outward by |delta| times the larger
            // of MarginFactor and miterLimit. Example: delta -2 with miterLimit 2 reserves at
            // least 4 units per axis, since the sign of delta is ignored.
            double margin = Math.Abs(delta) * Math.Max(MarginFactor, miterLimit);
            ValidatePathsRange(paths, precision, margin, StringTable.GetFormatString(24379));
            if (paths.Count == 0)
            {
                return new PathsD(PathKind.Closed, 0);
            }

            Clipper2Lib.PathsD clipperPaths = ToClipperPaths(paths, 3);
            if (clipperPaths.Count == 0)
            {
                return new PathsD(PathKind.Closed, 0);
            }

            Clipper2Lib.PathsD inflated = Clipper2Lib.Clipper.InflatePaths(
                clipperPaths,
                delta,
                ToClipperJoinType(joinType),
                Clipper2Lib.EndType.Polygon,
                miterLimit,
                precision,
                0.0);
            // ResolveZ reads the input paths, not the inflated ones, because inflated points have
            // no Z of their own.
            return FromClipperPaths(inflated, PathKind.Closed, ResolveZ(outputZ, paths));
        }

        /// <summary>
        /// Turns open paths into closed outlines around them, with endType shaping the path ends.
        /// An open path has no inside to shrink, so a zero or negative delta returns an empty
        /// closed set. Paths with fewer than two points are dropped, and the result is always of
        /// kind Closed.
        /// </summary>
        public static PathsD OffsetOpen(PathsD paths, double delta, InfillJoinType joinType, InfillEndType endType, OutputZPolicy outputZ, int precision = DefaultPrecision, double miterLimit = 2d)
        {
            ValidatePaths(paths, PathKind.Open, StringTable.GetFormatString(24412));
            ValidatePrecision(precision);
            if (outputZ.Mode == OutputZMode.Interpolate)
            {
                throw new ArgumentException(StringTable.GetFormatString(24406), StringTable.GetFormatString(24206));
            }

            ValidateFinite(delta, StringTable.GetFormatString(24198));
            ValidateFinite(miterLimit, StringTable.GetFormatString(24312));
            if (miterLimit < 0.0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(24312));
            }

            double margin = Math.Abs(delta) * Math.Max(MarginFactor, miterLimit);
            ValidatePathsRange(paths, precision, margin, StringTable.GetFormatString(24412));
            if (paths.Count == 0 || delta <= 0.0)
            {
                return new PathsD(PathKind.Closed, 0);
            }

            Clipper2Lib.PathsD clipperPaths = ToClipperPaths(paths, 2);
            if (clipperPaths.Count == 0)
            {
                return new PathsD(PathKind.Closed, 0);
            }

            Clipper2Lib.PathsD inflated = Clipper2Lib.Clipper.InflatePaths(
                clipperPaths,
                delta,
                ToClipperJoinType(joinType),
                ToClipperEndType(endType),
                miterLimit,
                precision,
                0.0);
            return FromClipperPaths(inflated, PathKind.Closed, ResolveZ(outputZ, paths));
        }

        /// <summary>
        /// One-shot intersection of open paths with a closed clip, with no prepared object.
        /// ClipperOpenSolution runs a single ClipperD pass, returns fragments in Clipper's order
        /// with one uniform Z, and gives an empty set if the pass fails. PreserveSourceTraversal
        /// wraps the clip in a temporary PreparedClosedClip and clips path by path, ordering
        /// fragments along each source.
        /// </summary>
        public static PathsD IntersectOpenWithClosed(
            PathsD openSubjects,
            PathsD closedClip,
            OutputZPolicy outputZ,
            InfillFillRule fillRule,
            int precision = DefaultPrecision,
            InfillOpenPathMode pathMode = InfillOpenPathMode.PreserveSourceTraversal)
        {
            ValidatePaths(openSubjects, PathKind.Open, StringTable.GetFormatString(24309));
            ValidatePaths(closedClip, PathKind.Closed, StringTable.GetFormatString(24288));
            ValidatePrecision(precision);
            ValidatePathsRange(openSubjects, precision, 0.0, StringTable.GetFormatString(24309));
            ValidatePathsRange(closedClip, precision, 0.0, StringTable.GetFormatString(24288));
            // Empty inputs, or a clip with no ring of three or more points, return before the mode
            // is looked at.
            if (openSubjects.Count == 0 || closedClip.Count == 0)
            {
                return new PathsD(PathKind.Open, 0);
            }

            Clipper2Lib.PathsD clip = ToClipperPaths(closedClip, 3);
            if (clip.Count == 0)
            {
                return new PathsD(PathKind.Open, 0);
            }

            if (pathMode == InfillOpenPathMode.ClipperOpenSolution)
            {
                if (outputZ.Mode == OutputZMode.Interpolate)
                {
                    throw new ArgumentException(StringTable.GetFormatString(24285), StringTable.GetFormatString(24100));
                }

                var clipper = new Clipper2Lib.ClipperD(precision);
                clipper.AddOpenSubject(ToClipperPaths(openSubjects, 2));
                clipper.AddClip(clip);
                Clipper2Lib.PathsD closedSolution = new Clipper2Lib.PathsD();
                Clipper2Lib.PathsD openSolution = new Clipper2Lib.PathsD();
                if (!clipper.Execute(Clipper2Lib.ClipType.Intersection, ToClipperFillRule(fillRule), closedSolution, openSolution))
                {
                    return new PathsD(PathKind.Open, 0);
                }

                return FromClipperPaths(openSolution, PathKind.Open, ResolveZ(outputZ, openSubjects));
            }

            // This is reached only when there is work to do, so an unknown pathMode with empty
            // inputs returns an empty set instead of throwing.
            if (pathMode != InfillOpenPathMode.PreserveSourceTraversal)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(24092));
            }

            // The temporary clip has no Z container, and its plain container is built at once in
            // the constructor.
            return ClipOpenPaths(openSubjects, new PreparedClosedClip(clip, precision, false), outputZ, fillRule, default);
        }

        /// <summary>
        /// Concatenates each source's fragments in input order. A clip failure on any one path
        /// discards everything gathered so far and returns an empty set.
        /// </summary>
        private static PathsD ClipOpenPaths(
            PathsD openSubjects,
            PreparedClosedClip preparedClip,
            OutputZPolicy outputZ,
            InfillFillRule fillRule,
            CancellationToken cancellationToken = default)
        {
            PathsD result = new PathsD(PathKind.Open, 0);
            var clipper = new OpenClipperD(preparedClip.Precision);
            foreach (PathD subject in openSubjects)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (subject.Count < 2)
                {
                    continue;
                }

                if (!TryClipOpenPath(subject, preparedClip, clipper, outputZ, fillRule, cancellationToken, out PathsD fragments))
                {
                    return new PathsD(PathKind.Open, 0);
                }

                result.AddRange(fragments);
            }

            return result;
        }

        /// <summary>
        /// Interpolated Z, or a path that repeats a segment on the scaled grid, takes the
        /// segment-by-segment route. Otherwise the whole path is clipped once. Its fragments all
        /// get the single Z that ResolveZ finds for this path, and they are then reversed and
        /// ordered to follow the source.
        /// </summary>
        private static bool TryClipOpenPath(
            PathD subject,
            PreparedClosedClip preparedClip,
            OpenClipperD clipper,
            OutputZPolicy outputZ,
            InfillFillRule fillRule,
            CancellationToken cancellationToken,
            out PathsD fragments)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (outputZ.Mode == OutputZMode.Interpolate || HasRepeatedSegment(subject, preparedClip.ScaleFactor))
            {
                return TryClipOpenPathBySegment(subject, preparedClip.ClipContainer, clipper, outputZ, fillRule, cancellationToken, out fragments);
            }

            clipper.Clear();
            clipper.AddReuseableData(preparedClip.ClipContainer);
            clipper.AddOpenSubject(ToClipperPath(subject));
            Clipper2Lib.PathsD closedSolution = new Clipper2Lib.PathsD();
            Clipper2Lib.PathsD openSolution = new Clipper2Lib.PathsD();
            if (!clipper.Execute(Clipper2Lib.ClipType.Intersection, ToClipperFillRule(fillRule), closedSolution, openSolution))
            {
                fragments = new PathsD(PathKind.Open, 0);
                return false;
            }

            PathsD source = new PathsD(PathKind.Open, 1);
            source.Add(subject);
            // ResolveZ sees only this one path, so when the mode is neither Zero nor Constant each
            // path may have its own Z, but all points within a path must agree.
            double z = ResolveZ(outputZ, source);
            fragments = FromClipperPaths(openSolution, PathKind.Open, z);
            fragments = SortFragmentsAlongSource(fragments, subject);
            return true;
        }

        /// <summary>
        /// Clips each segment on its own and stitches consecutive inside pieces back into chains. A
        /// piece that starts within EndpointTolerance of the current chain's end is appended
        /// without its first point. Any other piece ends the chain and starts a new one. A segment
        /// with no inside piece ends the chain, but near-zero segments are skipped without ending
        /// it. Example: A-&gt;B and B-&gt;C both inside give one chain A,B,C.
        /// </summary>
        private static bool TryClipOpenPathBySegment(
            PathD subject,
            Clipper2Lib.ReuseableDataContainer64 clipContainer,
            OpenClipperD clipper,
            OutputZPolicy outputZ,
            InfillFillRule fillRule,
            CancellationToken cancellationToken,
            out PathsD fragments)
        {
            fragments = new PathsD(PathKind.Open, 0);
            PathsD source = new PathsD(PathKind.Open, 1);
            source.Add(subject);
            bool interpolate = outputZ.Mode == OutputZMode.Interpolate;
            double z = interpolate ? 0.0 : ResolveZ(outputZ, source);
            // All source Z values are checked before any clipping, so a non-finite Z fails early.
            // Each piece's Z is then set by InterpolateZ rather than taken from z.
            if (interpolate)
            {
                foreach (PointD point in subject)
                {
                    ValidateFinite(point.Z, StringTable.GetFormatString(24075));
                }
            }

            PathD current = null;
            for (int index = 0; index + 1 < subject.Count; index++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                PointD start = subject[index];
                PointD end = subject[index + 1];
                double dx = end.X - start.X;
                double dy = end.Y - start.Y;
                double lengthSquared = dx * dx + dy * dy;
                if (lengthSquared <= SquaredLengthEpsilon)
                {
                    continue;
                }

                PathD segment = new PathD(PathKind.Open, 2);
                segment.Add(start);
                segment.Add(end);
                clipper.Clear();
                clipper.AddReuseableData(clipContainer);
                clipper.AddOpenSubject(ToClipperPath(segment));
                Clipper2Lib.PathsD closedSolution = new Clipper2Lib.PathsD();
                Clipper2Lib.PathsD openSolution = new Clipper2Lib.PathsD();
                if (!clipper.Execute(Clipper2Lib.ClipType.Intersection, ToClipperFillRule(fillRule), closedSolution, openSolution))
                {
                    fragments = new PathsD(PathKind.Open, 0);
                    return false;
                }

                PathsD pieces = FromClipperPaths(openSolution, PathKind.Open, z);
                // Sorting against the two-point segment orients the pieces from start to end and
                // puts them in travel order, which the stitching below depends on.
                pieces = SortFragmentsAlongSource(pieces, segment);
                if (interpolate)
                {
                    InterpolateZ(pieces, start, end, lengthSquared);
                }

                if (pieces.Count == 0)
                {
                    // A segment lying fully outside the clip separates the inside parts before and
                    // after it, so they are not joined.
                    FlushPath(fragments, ref current);
                    continue;
                }

                foreach (PathD piece in pieces)
                {
                    if (piece.Count < 2)
                    {
                        continue;
                    }

                    // Joining requires the next piece to begin within EndpointTolerance of the
                    // chain's end on both axes; pieces with fewer than two points are ignored.
                    if (current != null && PointsNear(current[current.Count - 1], piece[0], EndpointTolerance))
                    {
                        for (int pointIndex = 1; pointIndex < piece.Count; pointIndex++)
                        {
                            current.Add(piece[pointIndex]);
                        }

                        continue;
                    }

                    FlushPath(fragments, ref current);
                    // The piece itself becomes the new chain, so later appends grow it in place.
                    current = piece;
                }
            }

            // The last open chain is emitted after the loop; a chain shorter than two points is
            // discarded by FlushPath.
            FlushPath(fragments, ref current);
            return true;
        }

        /// <summary>
        /// Sets each point's Z by projecting the point onto the segment and interpolating between
        /// the end Z values. The fraction is clamped to 0..1, so a point just past an end takes
        /// that end's Z. Example: start (0,0,1), end (10,0,3) and point (5,0) give fraction 0.5 and
        /// Z 2. lengthSquared must be positive, which the caller ensures by skipping short
        /// segments.
        /// </summary>
        private static void InterpolateZ(PathsD fragments, PointD start, PointD end, double lengthSquared)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            foreach (PathD fragment in fragments)
            {
                for (int index = 0; index < fragment.Count; index++)
                {
                    PointD point = fragment[index];
                    double fraction = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared;
                    fraction = Math.Clamp(fraction, 0.0, 1.0);
                    point.Z = start.Z + (end.Z - start.Z) * fraction;
                    fragment[index] = point;
                }
            }
        }

        /// <summary>
        /// Emits current only when it holds at least two points, and resets it to null either way,
        /// so the next piece always starts a fresh chain.
        /// </summary>
        private static void FlushPath(PathsD target, ref PathD current)
        {
            if (current != null && current.Count >= 2)
            {
                target.Add(current);
            }

            current = null;
        }

        /// <summary>
        /// Box test: both axis differences must be within tolerance, which is looser than a
        /// Euclidean distance of the same size.
        /// </summary>
        private static bool PointsNear(PointD first, PointD second, double tolerance)
        {
            if (Math.Abs(first.X - second.X) <= tolerance)
            {
                return Math.Abs(first.Y - second.Y) <= tolerance;
            }

            return false;
        }

        /// <summary>
        /// True as soon as any single path repeats one of its own segments; segments shared between
        /// different paths are not compared.
        /// </summary>
        private static bool HasRepeatedSegments(PathsD paths, double scaleFactor)
        {
            foreach (PathD path in paths)
            {
                if (HasRepeatedSegment(path, scaleFactor))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Detects a path that traverses the same segment twice, in either direction, after
        /// snapping its vertices to the integer grid of scaleFactor. Each key stores the
        /// lexicographically smaller end first, so A-&gt;B and B-&gt;A give the same key, and
        /// zero-length segments are ignored. Example: (0,0)-&gt;(1,0)-&gt;(0,0) repeats. The
        /// checked casts throw OverflowException for scaled coordinates that do not fit a long.
        /// </summary>
        private static bool HasRepeatedSegment(PathD path, double scaleFactor)
        {
            HashSet<(long, long, long, long)> segments = new HashSet<(long, long, long, long)>();
            for (int index = 0; index + 1 < path.Count; index++)
            {
                PointD start = path[index];
                PointD end = path[index + 1];
                long x1 = checked((long)Math.Round(start.X * scaleFactor));
                long y1 = checked((long)Math.Round(start.Y * scaleFactor));
                long x2 = checked((long)Math.Round(end.X * scaleFactor));
                long y2 = checked((long)Math.Round(end.Y * scaleFactor));
                if (x1 == x2 && y1 == y2)
                {
                    continue;
                }

                if (x2 < x1 || (x2 == x1 && y2 < y1))
                {
                    (x1, x2) = (x2, x1);
                    (y1, y2) = (y2, y1);
                }

                if (!segments.Add((x1, y1, x2, y2)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the outer polygon minus all holes in three Clipper passes. The outer ring is
        /// first unioned with EvenOdd to resolve self-crossings. The holes are then turned to
        /// positive orientation and unioned with NonZero, so overlapping holes merge, and the
        /// merged holes are subtracted. Holes with fewer than three points are ignored, any failed
        /// pass returns an empty set, and output Z is 0.
        /// </summary>
        public static PathsD CreateRegionExcludingHoles(PathD outer, PathsD holes, int precision = DefaultPrecision)
        {
            ValidatePath(outer, PathKind.Closed, StringTable.GetFormatString(24178));
            ValidatePaths(holes, PathKind.Closed, StringTable.GetFormatString(24180));
            ValidatePrecision(precision);
            ValidatePathRange(outer, precision, 0.0, StringTable.GetFormatString(24178));
            ValidatePathsRange(holes, precision, 0.0, StringTable.GetFormatString(24180));
            // A ring with fewer than three points has no area, so no pass is run.
            if (outer.Count < 3)
            {
                return new PathsD(PathKind.Closed, 0);
            }

            var outerClipper = new Clipper2Lib.ClipperD(precision);
            Clipper2Lib.PathsD outerPaths = new Clipper2Lib.PathsD();
            outerPaths.Add(ToClipperPath(outer));
            outerClipper.AddSubject(outerPaths);
            Clipper2Lib.PathsD outerRegion = new Clipper2Lib.PathsD();
            if (!outerClipper.Execute(Clipper2Lib.ClipType.Union, Clipper2Lib.FillRule.EvenOdd, outerRegion))
            {
                return new PathsD(PathKind.Closed, 0);
            }

            Clipper2Lib.PathsD holePaths = ToClipperPaths(holes, 3);
            if (holePaths.Count == 0)
            {
                // With no usable holes, the cleaned outer region is returned directly and the
                // other two passes are skipped.
                return FromClipperPaths(outerRegion, PathKind.Closed, 0.0);
            }

            foreach (Clipper2Lib.PathD hole in holePaths)
            {
                // Under NonZero, a hole wound the other way would cancel another hole where they
                // overlap, leaving that spot uncut.
                if (!Clipper2Lib.Clipper.IsPositive(hole))
                {
                    hole.Reverse();
                }
            }

            var holeClipper = new Clipper2Lib.ClipperD(precision);
            holeClipper.AddSubject(holePaths);
            Clipper2Lib.PathsD holeRegion = new Clipper2Lib.PathsD();
            if (!holeClipper.Execute(Clipper2Lib.ClipType.Union, Clipper2Lib.FillRule.NonZero, holeRegion))
            {
                return new PathsD(PathKind.Closed, 0);
            }

            var differenceClipper = new Clipper2Lib.ClipperD(precision);
            differenceClipper.AddSubject(outerRegion);
            differenceClipper.AddClip(holeRegion);
            Clipper2Lib.PathsD region = new Clipper2Lib.PathsD();
            if (!differenceClipper.Execute(Clipper2Lib.ClipType.Difference, Clipper2Lib.FillRule.NonZero, region))
            {
                return new PathsD(PathKind.Closed, 0);
            }

            return FromClipperPaths(region, PathKind.Closed, 0.0);
        }

        /// <summary>
        /// Reverses each fragment where needed so it runs with the source, then orders fragments by
        /// the arc length along the source at which each fragment's start projects. Ties keep input
        /// order through the index key, and empty fragments are placed at FarDistance. Reversal
        /// happens in place, so the caller's fragment paths change too. Example: fragments starting
        /// at arc lengths 7 and 2 come out with the one at 2 first.
        /// </summary>
        private static PathsD SortFragmentsAlongSource(PathsD fragments, PathD source)
        {
            if (fragments.Count <= 1)
            {
                if (fragments.Count == 1)
                {
                    OrientAlongSource(fragments[0], source);
                }

                return fragments;
            }

            List<(PathD Fragment, double Position, int Index)> entries = new List<(PathD Fragment, double Position, int Index)>(fragments.Count);
            for (int index = 0; index < fragments.Count; index++)
            {
                PathD fragment = fragments[index];
                OrientAlongSource(fragment, source);
                double position = fragment.Count == 0 ? FarDistance : GetArcPosition(source, fragment);
                entries.Add((fragment, position, index));
            }

            entries.Sort((left, right) =>
            {
                int byPosition = left.Position.CompareTo(right.Position);
                if (byPosition == 0)
                {
                    return left.Index.CompareTo(right.Index);
                }

                return byPosition;
            });

            PathsD sorted = new PathsD(PathKind.Open, entries.Count);
            foreach ((PathD Fragment, double Position, int Index) entry in entries)
            {
                sorted.Add(entry.Fragment);
            }

            return sorted;
        }

        /// <summary>
        /// Finds the source segment nearest the fragment's start, preferring one that runs along
        /// the fragment's first direction. The fragment is reversed when the value in Distance
        /// falls below ReverseAlignmentThreshold. FindNearestPoint puts the best alignment, the
        /// cosine between that segment and the fragment direction, into that slot, so the test is
        /// on the cosine.
        /// </summary>
        private static void OrientAlongSource(PathD fragment, PathD source)
        {
            if (fragment.Count < 2 || source.Count < 2)
            {
                return;
            }

            (double X, double Y) direction = GetDirection(fragment, true);
            NearestPointResult nearest = FindNearestPoint(source, fragment[0], direction.X, direction.Y);
            if (nearest.Distance < ReverseAlignmentThreshold)
            {
                fragment.Reverse();
            }
        }

        /// <summary>
        /// Returns the value in PointX, which FindNearestPoint fills with the arc length from the
        /// source's start to the projection of the fragment's first point.
        /// </summary>
        private static double GetArcPosition(PathD source, PathD fragment)
        {
            (double X, double Y) direction = GetDirection(fragment, true);
            NearestPointResult nearest = FindNearestPoint(source, fragment[0], direction.X, direction.Y);
            return nearest.PointX;
        }

        /// <summary>
        /// Walks the path's segments, projects the point onto each with the fraction clamped to
        /// 0..1, and keeps the segment with the smallest squared distance. Distances within
        /// max(TieTolerance, bestDistance·RelativeTieTolerance) of the best count as equal. Among
        /// equal distances, the segment whose direction has the higher cosine with the given
        /// direction wins, which separates overlapping or back-and-forth segments. Segments at or
        /// below SquaredLengthEpsilon are skipped without adding to traveled.
        /// </summary>
        private static NearestPointResult FindNearestPoint(PathD path, PointD point, double directionX, double directionY)
        {
            double traveled = 0.0;
            double bestArcLength = 0.0;
            double bestDistance = FarDistance;
            double bestAlignment = InitialAlignment;
            int bestIndex = 0;
            double bestFraction = 0.0;
            double directionLength = Math.Sqrt(directionX * directionX + directionY * directionY);
            for (int index = 0; index + 1 < path.Count; index++)
            {
                PointD start = path[index];
                PointD end = path[index + 1];
                double dx = end.X - start.X;
                double dy = end.Y - start.Y;
                double lengthSquared = dx * dx + dy * dy;
                double length = Math.Sqrt(lengthSquared);
                if (lengthSquared <= SquaredLengthEpsilon)
                {
                    continue;
                }

                double fraction = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared;
                fraction = Math.Clamp(fraction, 0.0, 1.0);
                double projectedX = start.X + fraction * dx;
                double projectedY = start.Y + fraction * dy;
                double offsetX = point.X - projectedX;
                double offsetY = point.Y - projectedY;
                double distanceSquared = offsetX * offsetX + offsetY * offsetY;
                // Alignment is the cosine of the angle between the segment and the given
                // direction, from -1 for opposite to 1 for parallel.
                double alignment = directionLength <= DirectionEpsilon
                    ? 0.0
                    : (dx * directionX + dy * directionY) / (length * directionLength);
                double tolerance = Math.Max(TieTolerance, bestDistance * RelativeTieTolerance);
                if (distanceSquared + tolerance < bestDistance || Math.Abs(distanceSquared - bestDistance) <= tolerance && alignment > bestAlignment)
                {
                    bestDistance = distanceSquared;
                    bestArcLength = traveled + fraction * length;
                    bestAlignment = alignment;
                    bestIndex = index;
                    bestFraction = fraction;
                }

                traveled += length;
            }

            // The result is built as arc length, squared distance, alignment, segment index,
            // fraction, so PointX, PointY and Distance hold the first three of these. With no
            // usable segment it reports arc length 0, distance FarDistance and alignment
            // InitialAlignment.
            return new NearestPointResult(bestArcLength, bestDistance, bestAlignment, bestIndex, bestFraction);
        }

        /// <summary>
        /// Returns the vector from the first point to the first later point farther away than the
        /// epsilon. When fromStart is false it returns the vector from the last earlier such point
        /// to the last point, so repeated points at the end do not yield a zero direction. Example:
        /// (0,0),(0,0),(3,4) gives (3,4). A path with no such point gives (0,0).
        /// </summary>
        private static (double X, double Y) GetDirection(PathD path, bool fromStart)
        {
            if (fromStart)
            {
                for (int index = 1; index < path.Count; index++)
                {
                    double dx = path[index].X - path[0].X;
                    double dy = path[index].Y - path[0].Y;
                    if (dx * dx + dy * dy > SquaredLengthEpsilon)
                    {
                        return (dx, dy);
                    }
                }
            }
            else
            {
                int last = path.Count - 1;
                for (int index = last - 1; index >= 0; index--)
                {
                    double dx = path[last].X - path[index].X;
                    double dy = path[last].Y - path[index].Y;
                    if (dx * dx + dy * dy > SquaredLengthEpsilon)
                    {
                        return (dx, dy);
                    }
                }
            }

            return (0.0, 0.0);
        }

        /// <summary>
        /// Rounds every point, Z included, to whole numbers. When distanceUM is positive, it also
        /// simplifies each ring with tolerance distanceUM / MarginFactor and drops rings that
        /// become too small. Emptied paths are left out, so the result can hold fewer paths than
        /// the input. With distanceUM 0 the paths are only rounded. No precision or range check
        /// runs here, but ToLongPoints rejects non-finite and overflowing values.
        /// </summary>
        public static PathsD CleanClosedLegacyCompatible(PathsD paths, int distanceUM = 10, bool doNotDeleteSmallArea = false, int thresholdPerimeterUM = 8000, int thresholdAreaUM2 = 150000)
        {
            ValidatePaths(paths, PathKind.Closed, StringTable.GetFormatString(24130));
            if (distanceUM < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(24132));
            }

            if (thresholdPerimeterUM < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22961));
            }

            if (thresholdAreaUM2 < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22948));
            }

            PathsD cleaned = new PathsD(PathKind.Closed, paths.Count);
            foreach (PathD path in paths)
            {
                List<LongPoint3D> points = ToLongPoints(path);
                // Simplification needs at least three points to form a ring; shorter paths are
                // copied as they are and left to the cleanup rules.
                List<LongPoint3D> simplified = distanceUM > 0 && points.Count > 2
                    ? SimplifyLongPoints(points, distanceUM / MarginFactor)
                    : new List<LongPoint3D>(points);
                if (distanceUM > 0)
                {
                    ApplyLegacyCleanup(simplified, distanceUM, doNotDeleteSmallArea, thresholdPerimeterUM, thresholdAreaUM2);
                }

                if (simplified.Count == 0)
                {
                    continue;
                }

                PathD result = new PathD(PathKind.Closed, simplified.Count);
                foreach (LongPoint3D point in simplified)
                {
                    result.Add(new PointD(Convert.ToDouble(point.X), Convert.ToDouble(point.Y), Convert.ToDouble(point.Z)));
                }

                cleaned.Add(result);
            }

            return cleaned;
        }

        /// <summary>
        /// Runs OffsetClosed, then passes its output through the integer cleanup, so the offset
        /// ring is rounded to whole units and filtered by the same thresholds.
        /// </summary>
        public static PathsD OffsetClosedLegacyCompatible(PathsD paths, double delta, InfillJoinType joinType, OutputZPolicy outputZ, int distanceUM = 10, bool doNotDeleteSmallArea = false, int thresholdPerimeterUM = 8000, int thresholdAreaUM2 = 150000, int precision = DefaultPrecision, double miterLimit = 2d)
        {
            return CleanClosedLegacyCompatible(
                OffsetClosed(paths, delta, joinType, outputZ, precision, miterLimit),
                distanceUM,
                doNotDeleteSmallArea,
                thresholdPerimeterUM,
                thresholdAreaUM2);
        }

        /// <summary>
        /// Signed area from Clipper, whose sign gives the orientation; Z is ignored. Fewer than
        /// three points give 0 without calling Clipper.
        /// </summary>
        public static double Area(PathD path)
        {
            ValidatePath(path, PathKind.Closed, StringTable.GetFormatString(22923));
            if (path.Count >= 3)
            {
                return Clipper2Lib.Clipper.Area(ToClipperPath(path));
            }

            return 0.0;
        }

        /// <summary>
        /// Fewer than three points return false, the same as a non-positive ring.
        /// </summary>
        public static bool IsPositive(PathD path)
        {
            ValidatePath(path, PathKind.Closed, StringTable.GetFormatString(22926));
            if (path.Count >= 3)
            {
                return Clipper2Lib.Clipper.IsPositive(ToClipperPath(path));
            }

            return false;
        }

        /// <summary>
        /// Both the polygon and the point are range-checked at the precision Clipper uses to scale
        /// them. A polygon with fewer than three points reports Outside.
        /// </summary>
        public static InfillPointLocation PointInPolygon(PointD point, PathD polygon, int precision = DefaultPrecision)
        {
            ValidatePath(polygon, PathKind.Closed, StringTable.GetFormatString(22913));
            ValidatePrecision(precision);
            ValidatePathRange(polygon, precision, 0.0, StringTable.GetFormatString(22913));
            ValidatePointRange(point, precision, StringTable.GetFormatString(23033), 0.0);
            if (polygon.Count < 3)
            {
                return InfillPointLocation.Outside;
            }

            return ToPointLocation(Clipper2Lib.Clipper.PointInPolygon(new Clipper2Lib.PointD(point.X, point.Y), ToClipperPath(polygon), precision));
        }

        /// <summary>
        /// Drops paths with fewer than minimumPointCount points and discards Z. Callers pass 3 for
        /// closed rings, 2 for open paths and 0 to keep every path.
        /// </summary>
        private static Clipper2Lib.PathsD ToClipperPaths(PathsD paths, int minimumPointCount)
        {
            Clipper2Lib.PathsD result = new Clipper2Lib.PathsD(paths.Count);
            foreach (PathD path in paths)
            {
                if (path.Count >= minimumPointCount)
                {
                    result.Add(ToClipperPath(path));
                }
            }

            return result;
        }

        private static Clipper2Lib.PathD ToClipperPath(PathD path)
        {
            Clipper2Lib.PathD result = new Clipper2Lib.PathD(path.Count);
            foreach (PointD point in path)
            {
                result.Add(new Clipper2Lib.PointD(point.X, point.Y));
            }

            return result;
        }

        /// <summary>
        /// Copies paths into the Z library with Z 0, the value MergeSourceZ treats as "no source",
        /// which marks clip edges.
        /// </summary>
        private static Clipper2ZLib.PathsD ToZPaths(Clipper2Lib.PathsD paths)
        {
            Clipper2ZLib.PathsD result = new Clipper2ZLib.PathsD(paths.Count);
            foreach (Clipper2Lib.PathD path in paths)
            {
                Clipper2ZLib.PathD converted = new Clipper2ZLib.PathD(path.Count);
                foreach (Clipper2Lib.PointD point in path)
                {
                    converted.Add(new Clipper2ZLib.PointD(point.x, point.y, 0L));
                }

                result.Add(converted);
            }

            return result;
        }

        /// <summary>
        /// Tags every vertex with sourceId, so each edge of the subject has equal end tags, as
        /// MergeSourceZ requires.
        /// </summary>
        private static Clipper2ZLib.PathD ToZPath(PathD path, long sourceId)
        {
            Clipper2ZLib.PathD result = new Clipper2ZLib.PathD(path.Count);
            foreach (PointD point in path)
            {
                result.Add(new Clipper2ZLib.PointD(point.X, point.Y, sourceId));
            }

            return result;
        }

        /// <summary>
        /// Every point of every path gets the same z, and the Clipper point order is kept.
        /// </summary>
        private static PathsD FromClipperPaths(Clipper2Lib.PathsD paths, PathKind kind, double z)
        {
            PathsD result = new PathsD(kind, paths.Count);
            foreach (Clipper2Lib.PathD path in paths)
            {
                PathD converted = new PathD(kind, path.Count);
                foreach (Clipper2Lib.PointD point in path)
                {
                    converted.Add(new PointD(point.x, point.y, z));
                }

                result.Add(converted);
            }

            return result;
        }

        /// <summary>
        /// Zero gives 0 and Constant gives outputZ.Value. Any other mode requires every source Z to
        /// be finite and within EndpointTolerance of the first one, and then returns that first Z.
        /// Example: Z values 1.0, 1.0, 1.0 give 1.0, while a value outside the tolerance throws
        /// InvalidOperationException. A source with no points gives 0.
        /// </summary>
        private static double ResolveZ(OutputZPolicy outputZ, PathsD source)
        {
            if (outputZ.Mode == OutputZMode.Zero)
            {
                return 0.0;
            }

            if (outputZ.Mode == OutputZMode.Constant)
            {
                return outputZ.Value;
            }

            bool found = false;
            double z = 0.0;
            foreach (PathD path in source)
            {
                foreach (PointD point in path)
                {
                    if (!found)
                    {
                        ValidateFinite(point.Z, StringTable.GetFormatString(23027));
                        z = point.Z;
                        found = true;
                        continue;
                    }

                    ValidateFinite(point.Z, StringTable.GetFormatString(23027));
                    if (Math.Abs(point.Z - z) > EndpointTolerance)
                    {
                        throw new InvalidOperationException(StringTable.GetFormatString(23028));
                    }
                }
            }

            if (!found)
            {
                return 0.0;
            }

            return z;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null collection and ArgumentException when the kind
        /// differs, naming both kinds in the message; the paths inside are not checked.
        /// </summary>
        private static void ValidatePaths(PathsD paths, PathKind expectedKind, string paramName)
        {
            if (paths == null)
            {
                throw new ArgumentNullException(paramName);
            }

            if (paths.Kind != expectedKind)
            {
                throw new ArgumentException(
                    $"{StringTable.GetFormatString(22790)}{expectedKind}{StringTable.GetFormatString(22813)}{paths.Kind}{StringTable.GetFormatString(22784)}",
                    paramName);
            }
        }

        /// <summary>
        /// Single-path counterpart of ValidatePaths, with the same null and kind checks.
        /// </summary>
        private static void ValidatePath(PathD path, PathKind expectedKind, string paramName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(paramName);
            }

            if (path.Kind != expectedKind)
            {
                throw new ArgumentException(
                    $"{StringTable.GetFormatString(22886)}{expectedKind}{StringTable.GetFormatString(22898)}{path.Kind}{StringTable.GetFormatString(22908)}",
                    paramName);
            }
        }

        /// <summary>
        /// Both bounds are inclusive; a precision outside them throws before any scaling by
        /// 10^precision.
        /// </summary>
        private static void ValidatePrecision(int precision)
        {
            if (precision < MinPrecision || precision > MaxPrecision)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22866), StringTable.GetFormatString(22856));
            }
        }

        /// <summary>
        /// Maps each join type to its Clipper counterpart; a value outside the three named members
        /// throws instead of being passed on.
        /// </summary>
        private static Clipper2Lib.JoinType ToClipperJoinType(InfillJoinType joinType)
        {
            Clipper2Lib.JoinType result;
            switch (joinType)
            {
                case InfillJoinType.Square:
                    result = Clipper2Lib.JoinType.Square;
                    break;
                case InfillJoinType.Round:
                    result = Clipper2Lib.JoinType.Round;
                    break;
                case InfillJoinType.Miter:
                    result = Clipper2Lib.JoinType.Miter;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22683));
            }

            return result;
        }

        /// <summary>
        /// Maps end types one to one; any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static Clipper2Lib.EndType ToClipperEndType(InfillEndType endType)
        {
            Clipper2Lib.EndType result;
            switch (endType)
            {
                case InfillEndType.Butt:
                    result = Clipper2Lib.EndType.Butt;
                    break;
                case InfillEndType.Square:
                    result = Clipper2Lib.EndType.Square;
                    break;
                case InfillEndType.Round:
                    result = Clipper2Lib.EndType.Round;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22674));
            }

            return result;
        }

        /// <summary>
        /// Maps the four fill rules to Clipper2Lib; an unnamed value throws.
        /// </summary>
        private static Clipper2Lib.FillRule ToClipperFillRule(InfillFillRule fillRule)
        {
            Clipper2Lib.FillRule result;
            switch (fillRule)
            {
                case InfillFillRule.EvenOdd:
                    result = Clipper2Lib.FillRule.EvenOdd;
                    break;
                case InfillFillRule.NonZero:
                    result = Clipper2Lib.FillRule.NonZero;
                    break;
                case InfillFillRule.Positive:
                    result = Clipper2Lib.FillRule.Positive;
                    break;
                case InfillFillRule.Negative:
                    result = Clipper2Lib.FillRule.Negative;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22666));
            }

            return result;
        }

        /// <summary>
        /// Same mapping as ToClipperFillRule, but targeting the Z library's FillRule for
        /// TryClipWithSourceIds.
        /// </summary>
        private static Clipper2ZLib.FillRule ToZFillRule(InfillFillRule fillRule)
        {
            Clipper2ZLib.FillRule result;
            switch (fillRule)
            {
                case InfillFillRule.EvenOdd:
                    result = Clipper2ZLib.FillRule.EvenOdd;
                    break;
                case InfillFillRule.NonZero:
                    result = Clipper2ZLib.FillRule.NonZero;
                    break;
                case InfillFillRule.Positive:
                    result = Clipper2ZLib.FillRule.Positive;
                    break;
                case InfillFillRule.Negative:
                    result = Clipper2ZLib.FillRule.Negative;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22657));
            }

            return result;
        }

        /// <summary>
        /// Translates Clipper's three point-in-polygon results; any other value throws.
        /// </summary>
        private static InfillPointLocation ToPointLocation(Clipper2Lib.PointInPolygonResult location)
        {
            InfillPointLocation result;
            switch (location)
            {
                case Clipper2Lib.PointInPolygonResult.IsOutside:
                    result = InfillPointLocation.Outside;
                    break;
                case Clipper2Lib.PointInPolygonResult.IsInside:
                    result = InfillPointLocation.Inside;
                    break;
                case Clipper2Lib.PointInPolygonResult.IsOn:
                    result = InfillPointLocation.OnBoundary;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetFormatString(22776));
            }

            return result;
        }

        /// <summary>
        /// Checks every point of every path, so one bad point rejects the whole collection.
        /// </summary>
        private static void ValidatePathsRange(PathsD paths, int precision, double margin, string paramName)
        {
            foreach (PathD path in paths)
            {
                ValidatePathRange(path, precision, margin, paramName);
            }
        }

        private static void ValidatePathRange(PathD path, int precision, double margin, string paramName)
        {
            foreach (PointD point in path)
            {
                ValidatePointRange(point, precision, paramName, margin);
            }
        }

        /// <summary>
        /// Rejects non-finite coordinates and any coordinate whose absolute value exceeds
        /// CoordinateLimit / 10^precision minus margin. Each extra digit of precision shrinks the
        /// allowed range tenfold. A large enough margin makes the limit negative, and then every
        /// point fails.
        /// </summary>
        private static void ValidatePointRange(PointD point, int precision, string paramName, double margin = 0d)
        {
            ValidateFinite(point.X, paramName);
            ValidateFinite(point.Y, paramName);
            ValidateFinite(margin, StringTable.GetFormatString(22769));
            double scale = Math.Pow(10.0, precision);
            double limit = CoordinateLimit / scale;
            if (Math.Abs(point.X) > limit - margin || Math.Abs(point.Y) > limit - margin)
            {
                throw new ArgumentOutOfRangeException(paramName, StringTable.GetFormatString(22760));
            }
        }

        /// <summary>
        /// NaN and both infinities throw ArgumentOutOfRangeException under the given parameter
        /// name.
        /// </summary>
        private static void ValidateFinite(double value, string paramName)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                throw new ArgumentOutOfRangeException(paramName, StringTable.GetFormatString(22571));
            }
        }

        /// <summary>
        /// Math.Round rounds half to even by default, so 2.5 becomes 2 and 3.5 becomes 4. The
        /// checked context turns values beyond the range of long into OverflowException.
        /// </summary>
        private static List<LongPoint3D> ToLongPoints(PathD path)
        {
            List<LongPoint3D> points = new List<LongPoint3D>(path.Count);
            foreach (PointD point in path)
            {
                ValidateFinite(point.X, StringTable.GetFormatString(22539));
                ValidateFinite(point.Y, StringTable.GetFormatString(22539));
                ValidateFinite(point.Z, StringTable.GetFormatString(22539));
                points.Add(checked(new LongPoint3D((long)Math.Round(point.X), (long)Math.Round(point.Y), (long)Math.Round(point.Z))));
            }

            return points;
        }

        /// <summary>
        /// Links the points into a circular doubly linked ring and walks it. A vertex is removed
        /// when it is within tolerance of its predecessor, removed together with its successor when
        /// its predecessor and successor coincide, or removed when it is nearly collinear with its
        /// neighbours. Index marks a vertex as kept (1). The walk stops at an already kept vertex,
        /// or when two or fewer vertices remain.
        /// </summary>
        private static List<LongPoint3D> SimplifyLongPoints(List<LongPoint3D> points, double tolerance)
        {
            int count = points.Count;
            if (count == 0)
            {
                return new List<LongPoint3D>();
            }

            VertexNode[] nodes = new VertexNode[count];
            for (int index = 0; index < count; index++)
            {
                nodes[index] = new VertexNode(points[index]);
            }

            for (int index = 0; index < count; index++)
            {
                nodes[index].Next = nodes[(index + 1) % count];
                nodes[index].Next.Prev = nodes[index];
            }

            // Comparisons use squared distances, so tolerance is squared once instead of taking a
            // square root per test.
            double toleranceSquared = tolerance * tolerance;
            VertexNode current = nodes[0];
            // Next equal to Prev means at most two vertices are left, which cannot be simplified
            // further.
            while (current.Index == 0 && current.Next != current.Prev)
            {
                if (PointsWithin(current.Point, current.Prev.Point, toleranceSquared))
                {
                    // RemoveNode returns the predecessor with Index reset to 0, so the walk
                    // re-examines it against its new neighbour.
                    current = RemoveNode(current);
                    count--;
                }
                else if (PointsWithin(current.Prev.Point, current.Next.Point, toleranceSquared))
                {
                    RemoveNode(current.Next);
                    current = RemoveNode(current);
                    count -= 2;
                }
                else if (IsNearCollinear(current.Prev.Point, current.Point, current.Next.Point, toleranceSquared))
                {
                    current = RemoveNode(current);
                    count--;
                }
                else
                {
                    current.Index = 1;
                    current = current.Next;
                }
            }

            // count follows every removal, so the survivors are read by walking count nodes from
            // where the loop stopped; Math.Max keeps the list capacity from going negative.
            List<LongPoint3D> result = new List<LongPoint3D>(Math.Max(0, count));
            for (int index = 0; index < count; index++)
            {
                result.Add(current.Point);
                current = current.Next;
            }

            return result;
        }

        /// <summary>
        /// A two-point ring shorter than distance is removed. A ring of more than two points is
        /// removed when IsSmallPolygon holds, unless doNotDeleteSmallArea is set. A one-point ring
        /// is always removed. The squared distance is computed in double, so squaring a large int
        /// does not overflow.
        /// </summary>
        private static void ApplyLegacyCleanup(List<LongPoint3D> points, int distance, bool doNotDeleteSmallArea, int thresholdPerimeter, int thresholdArea)
        {
            if (points.Count == 2 && DistanceSquared2D(points[0], points[1]) < (double)distance * (double)distance)
            {
                points.Clear();
            }

            if (!doNotDeleteSmallArea && points.Count > 2 && IsSmallPolygon(points, thresholdPerimeter, thresholdArea))
            {
                points.Clear();
            }

            if (points.Count == 1)
            {
                points.Clear();
            }
        }

        /// <summary>
        /// Returns true only when both the squared-length test and the area test pass; either check
        /// exceeding its threshold returns false.
        /// </summary>
        private static bool IsSmallPolygon(List<LongPoint3D> points, int thresholdPerimeter, int thresholdArea)
        {
            // The first test sums squared 3D edge lengths, Z included, compares the sum with the
            // squared threshold, and leaves as soon as the running sum exceeds it.
            long perimeterLimit = (long)thresholdPerimeter * (long)thresholdPerimeter;
            long perimeter = 0;
            LongPoint3D previous = points[0];
            for (int index = 1; index < points.Count; index++)
            {
                perimeter += DistanceSquared3DLong(previous, points[index]);
                if (perimeter > perimeterLimit)
                {
                    return false;
                }

                previous = points[index];
            }

            perimeter += DistanceSquared3DLong(points[points.Count - 1], points[0]);
            if (perimeter > perimeterLimit)
            {
                return false;
            }

            // Area uses the trapezoid form, with each edge term halved by integer division that
            // truncates toward zero. The sign depends on orientation, so the absolute value is
            // compared. Example: the square (0,0),(100,0),(100,100),(0,100) sums 40000 in the
            // first test and gives area -10000, so with the defaults 8000 and 150000 it counts as
            // small.
            long area = 0;
            previous = points[0];
            for (int index = 1; index < points.Count; index++)
            {
                LongPoint3D point = points[index];
                area += (previous.Y + point.Y) * (point.X - previous.X) / 2;
                previous = point;
            }

            LongPoint3D last = points[points.Count - 1];
            LongPoint3D first = points[0];
            area += (last.Y + first.Y) * (first.X - last.X) / 2;
            return Math.Abs(area) <= thresholdArea;
        }

        /// <summary>
        /// Unlinks node, resets its predecessor's Index to 0 so the predecessor is checked again,
        /// and returns the predecessor as the new walk position.
        /// </summary>
        private static VertexNode RemoveNode(VertexNode node)
        {
            VertexNode previous = node.Prev;
            previous.Next = node.Next;
            node.Next.Prev = previous;
            previous.Index = 0;
            return previous;
        }

        /// <summary>
        /// Picks the axis on which first and second differ more and finds the point that lies
        /// between the other two along that axis. It then tests that point's squared distance to
        /// the line through the other two. Each test (a &gt; b) == (a &lt; c) holds when a lies
        /// between b and c. Example: (0,0),(10,1),(20,0) picks X, finds the middle point and
        /// measures 1 against toleranceSquared.
        /// </summary>
        private static bool IsNearCollinear(LongPoint3D first, LongPoint3D second, LongPoint3D third, double toleranceSquared)
        {
            if (Math.Abs(first.X - second.X) > Math.Abs(first.Y - second.Y))
            {
                if (first.X > second.X == first.X < third.X)
                {
                    return DistanceSquaredToLine(first, second, third) < toleranceSquared;
                }

                if (second.X > first.X == second.X < third.X)
                {
                    return DistanceSquaredToLine(second, first, third) < toleranceSquared;
                }

                return DistanceSquaredToLine(third, first, second) < toleranceSquared;
            }

            if (first.Y > second.Y == first.Y < third.Y)
            {
                return DistanceSquaredToLine(first, second, third) < toleranceSquared;
            }

            if (second.Y > first.Y == second.Y < third.Y)
            {
                return DistanceSquaredToLine(second, first, third) < toleranceSquared;
            }

            return DistanceSquaredToLine(third, first, second) < toleranceSquared;
        }

        /// <summary>
        /// Writes the line through lineStart and lineEnd as a·x + b·y = c and returns the squared
        /// perpendicular distance, (a·px + b·py - c)² / (a² + b²). When the two line points
        /// coincide the result is NaN, and the caller's &lt; comparison is then false.
        /// </summary>
        private static double DistanceSquaredToLine(LongPoint3D point, LongPoint3D lineStart, LongPoint3D lineEnd)
        {
            double a = lineStart.Y - lineEnd.Y;
            double b = lineEnd.X - lineStart.X;
            double c = a * lineStart.X + b * lineStart.Y;
            c = a * point.X + b * point.Y - c;
            return c * c / (a * a + b * b);
        }

        /// <summary>
        /// Distance includes Z, so points at the same X and Y but different rounded Z can stay
        /// apart.
        /// </summary>
        private static bool PointsWithin(LongPoint3D first, LongPoint3D second, double toleranceSquared)
        {
            return DistanceSquared3D(first, second) <= toleranceSquared;
        }

        private static double DistanceSquared2D(LongPoint3D first, LongPoint3D second)
        {
            double dx = first.X - second.X;
            double dy = first.Y - second.Y;
            return dx * dx + dy * dy;
        }

        private static double DistanceSquared3D(LongPoint3D first, LongPoint3D second)
        {
            double dx = first.X - second.X;
            double dy = first.Y - second.Y;
            double dz = first.Z - second.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        private static long DistanceSquared3DLong(LongPoint3D first, LongPoint3D second)
        {
            long dx = first.X - second.X;
            long dy = first.Y - second.Y;
            long dz = first.Z - second.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        internal sealed partial class InfillSubjectSet
        {
            /// <summary>
            /// Lets ValidateRange skip sets that hold no point at all.
            /// </summary>
            private readonly bool hasPoints;
            /// <summary>
            /// Largest |x| or |y| over every subject point, including paths too short to enter the
            /// container.
            /// </summary>
            private readonly double maxAbsCoordinate;
            private readonly Clipper2Lib.PathsD subjects;
            /// <summary>
            /// Kept as given and exposed through MinLength.
            /// </summary>
            private readonly int minLength;
            private readonly int totalPointCount;
            private readonly int precision;
            private readonly double scaleFactor;
            private readonly double sampleSpacing;
            /// <summary>
            /// Holds only the rings of three or more points, scaled by scaleFactor and stored as
            /// closed subjects.
            /// </summary>
            private readonly Clipper2Lib.ReuseableDataContainer64 clipContainer;

            /// <summary>
            /// scaleFactor is 10^precision and sampleSpacing its reciprocal, so precision 8 gives
            /// 1e8 and 1e-8. A single pass collects the ring list, total point count and coordinate
            /// extent. The checked addition throws when the point total overflows int.
            /// </summary>
            internal InfillSubjectSet(Clipper2Lib.PathsD subjects, int precision, int minLength)
            {
                this.subjects = subjects;
                this.precision = precision;
                this.minLength = minLength;
                scaleFactor = Math.Pow(10.0, precision);
                sampleSpacing = 1.0 / ScaleFactor;
                Clipper2Lib.PathsD closedSubjects = new Clipper2Lib.PathsD(subjects.Count);
                double maxAbs = 0.0;
                bool anyPoint = false;
                int pointCount = 0;
                foreach (Clipper2Lib.PathD path in subjects)
                {
                    if (path.Count >= 3)
                    {
                        closedSubjects.Add(path);
                    }

                    pointCount = checked(pointCount + path.Count);
                    foreach (Clipper2Lib.PointD point in path)
                    {
                        anyPoint = true;
                        maxAbs = Math.Max(maxAbs, Math.Max(Math.Abs(point.x), Math.Abs(point.y)));
                    }
                }

                hasPoints = anyPoint;
                maxAbsCoordinate = maxAbs;
                totalPointCount = pointCount;
                clipContainer = new Clipper2Lib.ReuseableDataContainer64();
                // Stored with the subject role and not open, which is why ClipSegmentsWithRegion
                // adds only the bands, as the clip.
                ClipContainer.AddPaths(Clipper2Lib.Clipper.ScalePaths64(closedSubjects, ScaleFactor), Clipper2Lib.PathType.Subject, false);
            }

            internal Clipper2Lib.PathsD Subjects => subjects;

            internal int MinLength => minLength;

            /// <summary>
            /// Counts every path in Subjects, including those left out of the container.
            /// </summary>
            internal int ContainerPathCount => Subjects.Count;

            internal int TotalPointCount => totalPointCount;

            internal int Precision => precision;

            internal double ScaleFactor => scaleFactor;

            internal double SampleSpacing => sampleSpacing;

            internal Clipper2Lib.ReuseableDataContainer64 ClipContainer => clipContainer;

            /// <summary>
            /// Throws when the subjects grown by extent no longer fit Clipper's integer range once
            /// scaled by ScaleFactor.
            /// </summary>
            internal void ValidateRange(double extent, string paramName)
            {
                if (!hasPoints)
                {
                    return;
                }

                // long.MaxValue / 4 is an integer divided before the comparison. Example: maxAbs
                // 100 and extent 1 at precision 8 scale to 1.01e10, far below the limit.
                if ((maxAbsCoordinate + extent) * ScaleFactor > long.MaxValue / 4)
                {
                    throw new ArgumentOutOfRangeException(paramName);
                }
            }
        }

        /// <summary>
        /// Holds a closed clip region scaled by 10^precision in Clipper's reusable container with
        /// the clip role. It can also hold a second container from the Z library for source-tagged
        /// passes. Instances are created only inside this class, through the prepare methods and
        /// IntersectOpenWithClosed.
        /// </summary>
        public sealed class PreparedClosedClip
        {
            /// <summary>
            /// ExecutionAndPublication means that concurrent first reads of ClipContainer build the
            /// container once and share it.
            /// </summary>
            private readonly Lazy<Clipper2Lib.ReuseableDataContainer64> clipContainer;
            private readonly bool isEmpty;
            private readonly int precision;
            private readonly double scaleFactor;
            private readonly Clipper2ZLib.ReuseableDataContainer64 zClipContainer;

            internal PreparedClosedClip(Clipper2Lib.PathsD paths, int precision, bool includeZContainer = false)
            {
                this.precision = precision;
                scaleFactor = Math.Pow(10.0, precision);
                // IsEmpty reflects the paths after the three-point filter applied by the callers.
                isEmpty = paths.Count == 0;
                clipContainer = new Lazy<Clipper2Lib.ReuseableDataContainer64>(
                    () => CreateClipContainer(paths, ScaleFactor),
                    LazyThreadSafetyMode.ExecutionAndPublication);
                if (includeZContainer)
                {
                    zClipContainer = new Clipper2ZLib.ReuseableDataContainer64();
                    // The Z container is built at once, with every clip vertex tagged 0.
                    ZClipContainer.AddPaths(Clipper2ZLib.Clipper.ScalePaths64(ToZPaths(paths), ScaleFactor), Clipper2ZLib.PathType.Clip, false);
                    return;
                }

                // Without a Z container, the plain container is forced here, so its cost is paid
                // at preparation rather than inside the first clip.
                _ = clipContainer.Value;
            }

            public bool IsEmpty => isEmpty;

            internal int Precision => precision;

            internal double ScaleFactor => scaleFactor;

            internal Clipper2Lib.ReuseableDataContainer64 ClipContainer => clipContainer.Value;

            internal Clipper2ZLib.ReuseableDataContainer64 ZClipContainer => zClipContainer;

            private static Clipper2Lib.ReuseableDataContainer64 CreateClipContainer(Clipper2Lib.PathsD paths, double scaleFactor)
            {
                var container = new Clipper2Lib.ReuseableDataContainer64();
                container.AddPaths(Clipper2Lib.Clipper.ScalePaths64(paths, scaleFactor), Clipper2Lib.PathType.Clip, false);
                return container;
            }
        }

        /// <summary>
        /// Carries FindNearestPoint's result. Its values fill the constructor in order, so PointX
        /// holds the arc length, PointY the squared distance and Distance the alignment cosine.
        /// </summary>
        internal readonly struct NearestPointResult
        {
            public NearestPointResult(double pointX, double pointY, double distance, int segmentIndex, double fraction)
            {
                PointX = pointX;
                PointY = pointY;
                Distance = distance;
                SegmentIndex = segmentIndex;
                Fraction = fraction;
            }

            public double PointX { get; }

            public double PointY { get; }

            public double Distance { get; }

            public int SegmentIndex { get; }

            public double Fraction { get; }
        }

        /// <summary>
        /// ClipperD subclass that redeclares AddReuseableData with internal access and forwards it
        /// to the base. This lets one instance load a prepared container for each path.
        /// </summary>
        internal sealed class OpenClipperD : Clipper2Lib.ClipperD
        {
            public OpenClipperD(int precision)
                : base(precision)
            {
            }

            internal new void AddReuseableData(Clipper2Lib.ReuseableDataContainer64 data) => base.AddReuseableData(data);
        }

        /// <summary>
        /// Clipper64 subclass with no added members, used for the integer Difference pass in
        /// ClipSegmentsWithRegion.
        /// </summary>
        internal sealed class IntegerClipper : Clipper2Lib.Clipper64
        {
            public IntegerClipper()
            {
            }
        }

        /// <summary>
        /// Z-library ClipperD whose ZCallback TryClipWithSourceIds sets to MergeSourceZ.
        /// </summary>
        internal sealed class ZClipperD : Clipper2ZLib.ClipperD
        {
            public ZClipperD(int precision)
                : base(precision)
            {
            }
        }

        /// <summary>
        /// Integer point produced by ToLongPoints and used by the legacy simplification and
        /// cleanup.
        /// </summary>
        internal readonly struct LongPoint3D
        {
            public LongPoint3D(long x, long y, long z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            public long X { get; }

            public long Y { get; }

            public long Z { get; }
        }

        /// <summary>
        /// Node of the circular list that SimplifyLongPoints walks. Index 0 marks a vertex still to
        /// check and 1 a vertex already kept.
        /// </summary>
        internal sealed class VertexNode
        {
            public VertexNode(LongPoint3D point)
            {
                Point = point;
            }

            public LongPoint3D Point { get; }

            public VertexNode Next { get; set; }

            public VertexNode Prev { get; set; }

            public int Index { get; set; }
        }
    }
}
