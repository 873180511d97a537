/*
 * Extends a polyline whose segments carry a width at each end. Points are added at either end, and
 * each new segment and its pair of end widths go in at the same index of the parallel lists
 * segments_ and controlWidths_, which the later methods read by shared index. The range helpers
 * find stretches, measured as distance along the path, where the linearly varying width exceeds a
 * threshold. GetSegmentPath turns each segment and its widths into an AdaptiveWidthSpan and hands
 * them to AdaptiveWidthSegmenter.Build. SplitIntoGapFreePaths instead breaks the spans into groups
 * wherever the width changes too fast, then tags the resulting segments with a Boundary or Gap
 * extrusion identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        public partial class PolylineWithWidth
        {
            /// <summary>
            /// Shared tolerance for the length and width comparisons in MergeRange,
            /// InterpolateWidth, AddClippedRange and ClipInterval.
            /// </summary>
            private static readonly double Epsilon = ConstantProvider.NumericConstants(48);

            /// <summary>
            /// Adds a new point at the beginning of the polyline
            /// </summary>
            /// <param name="point">New point position</param>
            /// <param name="width1">Width at the new point</param>
            /// <param name="width2">Width at the first point</param>
            public void AddToBegin(ScaledPoint point, double width1, double width2)
            {
                // The maximum width is updated before the early return, so on an empty polyline
                // this call only raises maxWidth_ and the point itself is not stored.
                maxWidth_ = Math.Max(Math.Max(width1, width2), maxWidth_);
                if (segments_.Count == 0)
                {
                    return;
                }

                var firstSegmentPoint = segments_[0].segment.Source;
                // The extra extrusion grows with the sum of both end widths. It is stored
                // alongside the segment, and dividing it by baseExtrusionWidthLength_ gives the
                // segment's width correction.
                var additionalExtrusion = ConstantProvider.NumericConstants(16) * (width1 + width2);

                var segment = new Segment(point, firstSegmentPoint);
                segment.ExtrusionWidthCorrection = additionalExtrusion / baseExtrusionWidthLength_;
                // Inserting at index 0 in both lists keeps segments_[i] paired with
                // controlWidths_[i].
                segments_.Insert(0, (segment, additionalExtrusion));
                controlWidths_.Insert(0, (width1, width2));
            }

            /// <summary>
            /// Adds a new point at the end of the polyline
            /// </summary>
            /// <param name="point">New point position</param>
            /// <param name="width1">Width at the last point</param>
            /// <param name="width2">Width at the new point</param>
            public void AddToEnd(ScaledPoint point, double width1, double width2)
            {
                maxWidth_ = Math.Max(Math.Max(width1, width2), maxWidth_);

                if (segments_.Count == 0)
                {
                    return;
                }

                // The new segment starts at the current last target, so the path stays connected
                // end to end.
                var lastSegmentPoint = segments_[^1].segment.Target;
                var additionalExtrusion = ConstantProvider.NumericConstants(16) * (width1 + width2);

                var segment = new Segment(lastSegmentPoint, point);
                segment.ExtrusionWidthCorrection = additionalExtrusion / baseExtrusionWidthLength_;
                // Appending to both lists keeps the index pairing with controlWidths_ that the
                // range and path methods rely on.
                segments_.Add((segment, additionalExtrusion));
                controlWidths_.Add((width1, width2));
            }

            /// <summary>
            /// Returns the interior stretches where the width exceeds width, as distances from the
            /// first point. Each segment's width is linear between its control widths, and offsets
            /// within a segment are shifted by segmentEnds, the length already walked. Example:
            /// segments of length 10 with widths (2,6) and (6,2) and width 3 give 2.5 to 10 and 10
            /// to 17.5, which merge into 2.5 to 17.5. That range is kept if maxLength is at least
            /// 15.
            /// </summary>
            private List<(double starts, double ends)> ComputeWidthRanges(double width, double maxLength)
            {
                var outputWidths = new List<(double starts, double ends)>();

                // No segments, a non-positive threshold or a non-positive length limit all yield
                // an empty list.
                if (segments_.Count == 0 || width <= 0.0 || maxLength <= 0.0)
                {
                    return outputWidths;
                }

                var totalLength = segments_.Sum(s => s.segment.GetLength());
                var widerRanges = new List<(double starts, double ends)>();
                var segmentEnds = 0.0;

                for (var i = 0; i < segments_.Count; i++)
                {
                    var length = segments_[i].segment.GetLength();
                    var widths = controlWidths_[i];
                    var startsWider = widths.width1 > width;
                    var endsWider = widths.width2 > width;

                    if (startsWider || endsWider)
                    {
                        // A side that is already wider runs from that segment end; otherwise that
                        // side is the interpolated point where the width crosses width.
                        var segmentStart = startsWider ? 0.0 : InterpolateWidth(widths.width1, widths.width2, width, length);
                        var segmentEnd = endsWider ? length : InterpolateWidth(widths.width1, widths.width2, width, length);

                        MergeRange(widerRanges, segmentEnds + segmentStart, segmentEnds + segmentEnd);
                    }

                    segmentEnds += length;
                }

                foreach (var range in widerRanges)
                {
                    AddClippedRange(outputWidths, range.starts, range.ends, totalLength, maxLength);
                }

                return outputWidths;
            }

            /// <summary>
            /// Appends the interval width1 to width2 and joins it to the last entry when it starts
            /// no more than Epsilon after that entry ends. Intervals no longer than Epsilon are
            /// dropped. Only the last entry is compared, so intervals must arrive sorted by start,
            /// as ComputeWidthRanges supplies them by walking segments in order.
            /// </summary>
            private static void MergeRange(List<(double starts, double ends)> outputWidths, double width1, double width2)
            {
                if (width2 - width1 <= Epsilon)
                {
                    return;
                }

                if (!outputWidths.Any())
                {
                    outputWidths.Add((width1, width2));
                    return;
                }

                if (width1 > outputWidths[outputWidths.Count - 1].ends + Epsilon)
                {
                    outputWidths.Add((width1, width2));
                    return;
                }
                
                var last = outputWidths[outputWidths.Count - 1];
                outputWidths[outputWidths.Count - 1] = (last.starts, Math.Max(last.ends, width2)); // From the previous
            }

            /// <summary>
            /// Returns the distance along a segment of the given length at which a width going
            /// linearly from width1 to width2 equals position, clamped to the segment. Example:
            /// widths 2 to 6, position 3 and length 10 give t = 0.25, so the result is 2.5. A
            /// nearly constant width returns 0.
            /// </summary>
            private static double InterpolateWidth(double width1, double width2, double position, double length)
            {
                var diff = width2 - width1;
                if (Math.Abs(diff) <= Epsilon)
                {
                    return 0.0;
                }

                var t = (position - width1) / diff;
                return length * Math.Max(0.0, Math.Min(1.0, t));
            }

            /// <summary>
            /// Keeps a range only if it lies more than Epsilon from both the start and totalLength,
            /// is longer than Epsilon and is no longer than maxLength. Ranges that touch either end
            /// are discarded, not trimmed.
            /// </summary>
            private static void AddClippedRange(List<(double starts, double ends)> controlWidths, double start, double end, double totalLength, double maxLength)
            {
                var diff = end - start;
                if (start <= Epsilon)
                {
                    return;
                }

                if (end >= totalLength - Epsilon)
                {
                    return;
                }

                if (diff <= Epsilon)
                {
                    return;
                }

                if (diff > maxLength)
                {
                    return;
                }

                controlWidths.Add((start, end));
            }

            private static bool OverlapsAnyRange(double position, List<(double starts, double ends)> ranges)
            {
                // Both ends are inclusive, so a position exactly on a boundary counts as
                // overlapping.
                return ranges.Any(range => position >= range.starts && position <= range.ends);
            }

            /// <summary>
            /// Finds the part of the unit parameter interval where a width going linearly from
            /// width1 to width2 lies between minWidth and maxWidth, and returns it in start and
            /// end. Taking the min and max of the two solutions handles decreasing widths. Example:
            /// widths 2 to 6 with bounds 3 and 5 give 0.25 to 0.75. A constant width yields the
            /// whole interval when it lies within bounds.
            /// </summary>
            private static bool ClipInterval(double width1, double width2, double minWidth, double maxWidth, out double start, out double end)
            {
                start = 0.0;
                end = 1.0;
                var diff = width2 - width1;
                if (Math.Abs(diff) <= Epsilon)
                {
                    return width1 >= minWidth && width1 <= maxWidth;
                }

                var a = (minWidth - width1) / diff;
                var b = (maxWidth - width1) / diff;

                var s = Math.Min(a, b);
                var e = Math.Max(a, b);

                start = Math.Max(0.0, s);
                end = Math.Min(1.0, e);

                // An overlap that is too short is reported as none, although start and end are
                // still set.
                return end - start > ConstantProvider.NumericConstants(4);
            }

            /// <summary>
            /// Rounds halfway values away from zero before converting to integer coordinates,
            /// whereas LerpPoint truncates.
            /// </summary>
            private static ScaledPoint RoundedLerpPoint(ScaledPoint start, ScaledPoint end, double position)
            {
                var x = Math.Round(start.X + (end.X - start.X) * position, MidpointRounding.AwayFromZero);
                var y = Math.Round(start.Y + (end.Y - start.Y) * position, MidpointRounding.AwayFromZero);
                var z = Math.Round(start.Z + (end.Z - start.Z) * position, MidpointRounding.AwayFromZero);

                return new ScaledPoint((long)x, (long)y, (long)z);
            }

            /// <summary>
            /// Gets all segments in the polyline as a single path
            /// </summary>
            /// <param name="additionalExtrusion">
            /// A constant value added to the extrusion of all segments
            /// </param>
            /// <returns>
            /// A list of segments in the polyline
            /// </returns>
            public List<Segment> GetSegmentPath(double additionalExtrusion = 0.0)
            {
                // These defaults set the hold-shifter threshold to zero, so the length check in
                // the other overload cannot clear a path whose segment lengths are non-negative.
                var options = new AdaptiveWidthSegmentOptions()
                {
                    BaseWidthForExtrudedLength = baseExtrusionWidthLength_,
                    MaxGeneratedSubsegments = 0,
                    MinimumAdaptiveWidthSegmentCount = 0,
                    ReferenceExtrusionWidthMm = 0.0,
                    RetractionHoldShifterWidth = 0
                };

                return GetSegmentPath(options, additionalExtrusion);
            }

            /// <summary>
            /// Gets all segments in the polyline as a single path
            /// </summary>
            /// <param name="options">Adaptive width sampling options.</param>
            /// <param name="additionalExtrusion">
            /// A constant value added to the extrusion of all segments
            /// </param>
            /// <returns>
            /// A list of segments in the polyline
            /// </returns>
            public List<Segment> GetSegmentPath(AdaptiveWidthSegmentOptions options, double additionalExtrusion = 0.0)
            {
                // Each span pairs a segment's original endpoints with the control widths at the
                // same index.
                var spans = new List<AdaptiveWidthSpan>(segments_.Count);
                for (var i = 0; i < segments_.Count; ++i)
                {
                    var segment = segments_[i].segment;
                    var widths = controlWidths_[i];
                    spans.Add(new AdaptiveWidthSpan(
                        segment.GetOriginalSource(),
                        segment.GetOriginalTarget(),
                        widths.width1,
                        widths.width2));
                }

                var path = AdaptiveWidthSegmenter.Build(spans, options, additionalExtrusion);
                if (path.Sum(s => s.GetLength()) < options.RetractionHoldShifterWidth)
                {
                    // Skip this path that is shorter than the hold shifter trim.
                    path.Clear();
                }

                return path;
            }

            /// <summary>
            /// Composes reference and gap segment paths used by reference-aware reductions.
            /// </summary>
            /// <param name="options">Adaptive width sampling options.</param>
            /// <returns>Segment groups in centerline order.</returns>
            /// <exception cref="ArgumentNullException">options is null.</exception>
            /// <exception cref="ArgumentOutOfRangeException">options.MinimumAdaptiveWidthSegmentCount is not positive.</exception>
            public List<List<Segment>> GetReferenceGapSegmentPaths(AdaptiveWidthSegmentOptions options)
            {
                if (options is null) throw new ArgumentNullException(nameof(options));
                if (options.MinimumAdaptiveWidthSegmentCount <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(options.MinimumAdaptiveWidthSegmentCount));
                }

                // The gap minimum is the reference extrusion width minus the reference limit. If
                // it is negative, no non-negative control width can fail the minimum check in
                // SplitIntoGapFreePaths.
                var referenceMaxWidthMm = options.MinimumAdaptiveWidthSegmentCount * ConstantProvider.NumericConstants(67);
                var gapMinWidthMm = options.ReferenceExtrusionWidthMm - referenceMaxWidthMm;

                return SplitIntoGapFreePaths(options, referenceMaxWidthMm, gapMinWidthMm);
            }

            /// <summary>
            /// Groups spans so that widths within a group change by at most
            /// options.MaximumBoundaryWidthStepMm. Any control width below minWidthMm rejects the
            /// whole polyline with an empty list. An open polyline, whose first source differs from
            /// its last target, comes back as one flattened group under a single Boundary identity.
            /// A closed polyline returns each group with its own Gap identity.
            /// </summary>
            internal List<List<Segment>> SplitIntoGapFreePaths(AdaptiveWidthSegmentOptions options, double referenceMaxWidthMm, double minWidthMm)
            {
                if (segments_.Count == 0 || controlWidths_.Any(widths => widths.width1 < minWidthMm || widths.width2 < minWidthMm))
                {
                    return new List<List<Segment>>();
                }

                var spans = new List<AdaptiveWidthSpan>(segments_.Count);
                foreach (var item in segments_)
                {
                    var segment = item.segment;
                    // spans.Count equals the index of the current item, which keeps the widths
                    // aligned with segments_.
                    var widths = controlWidths_[spans.Count];
                    spans.Add(new AdaptiveWidthSpan(
                        segment.GetOriginalSource(),
                        segment.GetOriginalTarget(),
                        widths.width1,
                        widths.width2));
                }

                var groups = new List<List<Segment>>();
                var groupStart = 0;
                // previousEnd1 and previousEnd2 track the largest and smallest widths in the
                // current group; both start at the first span's Width1.
                double previousEnd1 = 0.0;
                double previousEnd2 = 0.0;
                for (var spanIndex = 0; spanIndex < spans.Count; ++spanIndex)
                {
                    var span = spans[spanIndex];
                    if (spanIndex == 0)
                    {
                        previousEnd1 = span.Width1;
                        previousEnd2 = span.Width1;
                    }

                    // Zero-length spans stay in the list and in their group but do not update the
                    // tracked widths.
                    if (SpanLength(span) <= 0.0)
                    {
                        continue;
                    }

                    // A span breaks the group when its end width is more than one step away from
                    // either tracked extreme.
                    var maxBoundaryJump = Math.Max(Math.Abs(previousEnd1 - span.Width2), Math.Abs(previousEnd2 - span.Width2));
                    if (maxBoundaryJump > options.MaximumBoundaryWidthStepMm)
                    {
                        if (groupStart != spanIndex)
                        {
                            // The finished group covers span indices from groupStart up to, but
                            // not including, spanIndex. Nothing is passed when the break falls on
                            // the group's first span.
                            AddBoundarySplitCount(groups, groupStart, spanIndex);
                        }

                        groupStart = spanIndex;
                        previousEnd1 = span.Width1;
                        previousEnd2 = span.Width1;
                        var boundaryJump = Math.Abs(span.Width1 - span.Width2);
                        if (boundaryJump > options.MaximumBoundaryWidthStepMm)
                        {
                            // Example: widths 1 to 4 with a step of 1 give three pieces of 1 to 2,
                            // 2 to 3 and 3 to 4. Adjacent pieces compute their shared endpoint
                            // from the same fraction, so they meet exactly.
                            var splitCount = (int)Math.Ceiling(boundaryJump / options.MaximumBoundaryWidthStepMm);
                            spans.RemoveAt(spanIndex);
                            for (var splitIndex = 0; splitIndex < splitCount; ++splitIndex)
                            {
                                var start = (double)splitIndex / splitCount;
                                var end = (double)(splitIndex + 1) / splitCount;
                                spans.Insert(
                                    spanIndex + splitIndex,
                                    new AdaptiveWidthSpan(
                                        LerpPoint(span.A, span.B, start),
                                        LerpPoint(span.A, span.B, end),
                                        span.Width1 + (span.Width2 - span.Width1) * start,
                                        span.Width1 + (span.Width2 - span.Width1) * end));
                            }

                            // Stepping back one lets the loop's increment revisit spanIndex, which
                            // now holds the first piece, with the trackers already reset to its
                            // Width1.
                            spanIndex -= 1;
                            continue;
                        }

                        // A span that opens a new group leaves the trackers at its Width1. In the
                        // example above, the second piece ends 2 away from the tracked minimum of
                        // 1, and the third ends 2 away from 2, so each piece lands in a group of
                        // its own.
                        continue;
                    }

                    previousEnd1 = Math.Max(previousEnd1, Math.Max(span.Width1, span.Width2));
                    previousEnd2 = Math.Min(previousEnd2, Math.Min(span.Width1, span.Width2));
                }

                // The last group runs to the end of the span list, which splitting may have
                // lengthened.
                if (groupStart < spans.Count)
                {
                    AddBoundarySplitCount(groups, groupStart, spans.Count);
                }

                if (groups.Count > 0)
                {
                    var first = groups[0][0].GetOriginalSource();
                    var lastGroup = groups[groups.Count - 1];
                    // Comparing the first group's first source with the last group's last target
                    // decides between an open path and a closed loop.
                    if (first != lastGroup[lastGroup.Count - 1].GetOriginalTarget())
                    {
                        var extrusionSource = ExtrusionIdentityFactory.CreateExtrusionIdentity(ExtrusionSourceKind.Boundary);
                        var outputSegments = groups.SelectMany(g => g).ToList();
                        foreach (var generatedSegment in outputSegments)
                        {
                            ExtrusionIdentityFactory.AssignExtrusionSource(generatedSegment, extrusionSource);
                        }

                        return new List<List<Segment>> { outputSegments };
                    }
                }

                // On a closed loop each group gets a fresh Gap identity, so segments share an
                // identity only within their own group.
                foreach (var generatedSegments in groups)
                {
                    var extrusionSource = ExtrusionIdentityFactory.CreateExtrusionIdentity(ExtrusionSourceKind.Gap);
                    foreach (var generatedSegment in generatedSegments)
                    {
                        ExtrusionIdentityFactory.AssignExtrusionSource(generatedSegment, extrusionSource);
                    }
                }

                return groups;
            }

            private static ScaledPoint LerpPoint(ScaledPoint a, ScaledPoint b, double position)
            {
                // The casts truncate each interpolated coordinate toward zero.
                return new ScaledPoint(
                    (long)(a.X + (b.X - a.X) * position),
                    (long)(a.Y + (b.Y - a.Y) * position),
                    (long)(a.Z + (b.Z - a.Z) * position));
            }

            internal static double SpanLength(AdaptiveWidthSpan span)
            {
                // Each coordinate is converted to double before subtracting, so the difference of
                // two large long values cannot overflow.
                var dx = (double)span.B.X - (double)span.A.X;
                var dy = (double)span.B.Y - (double)span.A.Y;
                var dz = (double)span.B.Z - (double)span.A.Z;
                return Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }
    }
}
