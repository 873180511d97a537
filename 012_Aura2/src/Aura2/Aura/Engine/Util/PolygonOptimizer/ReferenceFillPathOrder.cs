/*
 * Orders a set of paths and carries a position from one call to the next. Each overload drops
 * empty paths and passes Optimize the start of each path's first segment, the end of its last
 * segment and the current point. Optimize returns indexes with reverse flags, and the paths are
 * rebuilt in that order, with flagged open paths reversed. The ref point then moves to the end of
 * the last path.
 */
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    public static partial class ReferenceFillPathOrder
    {
        /// <summary>
        /// This overload builds each Point64 by passing the model point's X and Y straight to the
        /// constructor.
        /// </summary>
        public static List<List<ModelPathSegmentD>> Prepare(IReadOnlyList<List<ModelPathSegmentD>> paths,
            ref ModelPathPointD point,
            bool canReverse = true)
        {

            var presorted = paths
                .Where(p => p.Count > 0)
                .ToList();

            // If no non-empty paths remain, an empty list is returned and point is left unchanged.
            if (presorted.Count == 0)
            {
                return new List<List<ModelPathSegmentD>>();
            }

            List<(int Index, bool ShouldReverse)> orderedIndexesAndReverseFlags;
            // If every segment of every path is a fly move, Optimize is skipped and the paths keep
            // their input order without reversal.
            if (!presorted.All(l => l.All(l => l.IsFlyMove)))
            {
                // Every path gets the same canReverse flag.
                List<Point64> start = presorted.Select(p => new Point64(p[0].Start.X, p[0].Start.Y)).ToList();
                List<Point64> end = presorted.Select(p => new Point64(p[^1].End.X, p[^1].End.Y)).ToList();
                orderedIndexesAndReverseFlags = Optimize(start, end, presorted.Select(_ => canReverse).ToList(), new Point64(point.X, point.Y));
            }
            else  orderedIndexesAndReverseFlags = Enumerable.Range(0, presorted.Count).Select(i => (i, false)).ToList();

            var ordered = new List<List<ModelPathSegmentD>>(orderedIndexesAndReverseFlags.Count);
            foreach ((int index, bool shouldReverse) in orderedIndexesAndReverseFlags)
            {
                var firstSegment = presorted[index];
                // A closed path, whose first start equals its last end, is never reversed, even
                // when flagged. Reversing flips the segment order and calls Reversed on each
                // segment. Other paths are passed through Clone segment by segment.
                ordered.Add(!shouldReverse || firstSegment[0].Start == firstSegment.Last().End
                    ? firstSegment.Select(l => l.Clone()).ToList()
                    : firstSegment.AsEnumerable().Reverse().Select(l => l.Reversed()).ToList());
            }

            // The caller's point becomes the end of the last emitted path, ready to be the start
            // for the next call.
            point = ordered[^1].Last().End;

            return ordered;
        }

        /// <summary>
        /// Same steps for Segment paths, except that coordinates go through
        /// EuclideanToClipperConverter.
        /// </summary>
        public static List<List<Segment>> Prepare(IReadOnlyList<List<Segment>> paths,
            ref ScaledPoint point,
            bool canReverse = true)
        {
            var presorted = paths
                .Where(p => p.Count > 0)
                .ToList();

            if (presorted.Count == 0)
            {
                return new List<List<Segment>>();
            }

            List<(int Index, bool ShouldReverse)> orderedIndexesAndReverseFlags;
            if (!presorted.All(l => l.All(l => l.IsFlyMove)))
            {
                List<Point64> start = presorted.Select(p => EuclideanToClipperConverter.Convert(p[0].Start)).ToList();
                List<Point64> end = presorted.Select(p => EuclideanToClipperConverter.Convert(p[^1].End)).ToList();
                orderedIndexesAndReverseFlags = Optimize(start, end, presorted.Select(_ => canReverse).ToList(), EuclideanToClipperConverter.Convert(point));
            }
            else  orderedIndexesAndReverseFlags = Enumerable.Range(0, presorted.Count).Select(i => (i, false)).ToList();

            var ordered = new List<List<Segment>>(orderedIndexesAndReverseFlags.Count);
            foreach ((int index, bool shouldReverse) in orderedIndexesAndReverseFlags)
            {
                var firstSegment = presorted[index];
                ordered.Add(!shouldReverse || firstSegment[0].Start == firstSegment.Last().End
                    ? firstSegment.Select(l => l.Clone()).ToList()
                    : firstSegment.AsEnumerable().Reverse().Select(l => l.Reversed()).ToList());
            }

            point = ordered[^1].Last().End;

            return ordered;
        }
    }
}
