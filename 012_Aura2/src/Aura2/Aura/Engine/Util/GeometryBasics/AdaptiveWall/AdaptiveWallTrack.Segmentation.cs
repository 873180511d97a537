/*
 * Turns a track's points into a list of Segment objects. Both entry points call the private
 * ToSegmentPath. It builds one AdaptiveWidthSpan for each pair of distinct consecutive points and
 * maps each width through a delegate. It then sets up AdaptiveWidthSegmentOptions and hands the
 * spans to SelfInstanceHolder147.cbrb. The public overload keeps widths unchanged, while
 * BuildSegmentsWithTolerance binds the delegate to a WidthSpanContext that holds its widthUM.
 */
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed partial class AdaptiveWallTrack
{
    /// <summary>
    /// Passes widths through untouched, so each span carries the widths stored on its points.
    /// </summary>
    public List<Segment> ToSegmentPath(long widthTransitionToleranceUM, long maximumSegmentLengthUM)
    {
        return ToSegmentPath(widthTransitionToleranceUM, maximumSegmentLengthUM, (long width) => width);
    }

    internal List<Segment> BuildSegmentsWithTolerance(long widthTransitionToleranceUM, long maximumSegmentLengthUM, long widthUM)
    {
        // The context carries widthUM into the delegate, which is called for both ends of every
        // span.
        WidthSpanContext context = new WidthSpanContext();
        context.widthValue = widthUM;
        return ToSegmentPath(widthTransitionToleranceUM, maximumSegmentLengthUM, new Func<long, long>(context.auzg));
    }

    /// <summary>
    /// Returns an empty list in three cases: too few points, SpanCountAccessor.clzi reporting no
    /// spans for this track, or every point sitting at the same position as its neighbour.
    /// </summary>
    private List<Segment> ToSegmentPath(long widthTransitionToleranceUM, long maximumSegmentLengthUM, Func<long, long> effectiveWidthUM)
    {
        if (Points.Count < ConstantProvider.GetConstant(5) || SpanCountAccessor.clzi(this) <= 0)
        {
            return new List<Segment>();
        }

        List<AdaptiveWidthSpan> list = new List<AdaptiveWidthSpan>();
        for (int i = 0; i + 1 < Points.Count; i++)
        {
            AdaptiveWallVariableWidthPoint adaptiveWallVariableWidthPoint = Points[i];
            AdaptiveWallVariableWidthPoint adaptiveWallVariableWidthPoint2 = Points[i + 1];
            // Consecutive points at the same position would make a zero-length span, so they are
            // dropped.
            if (!(adaptiveWallVariableWidthPoint.Point == adaptiveWallVariableWidthPoint2.Point))
            {
                list.Add(new AdaptiveWidthSpan(adaptiveWallVariableWidthPoint.Point, adaptiveWallVariableWidthPoint2.Point, effectiveWidthUM(adaptiveWallVariableWidthPoint.WidthUM), effectiveWidthUM(adaptiveWallVariableWidthPoint2.WidthUM)));
            }
        }

        int num;
        if (IsClosed)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        // Closed tracks (num is zero) with more than the minimum point count also get a span from
        // the last point back to the first, unless those two points already meet.
        if (num == 0 && Points.Count > ConstantProvider.GetConstant(5))
        {
            AdaptiveWallVariableWidthPoint last = Points[Points.Count - 1];
            AdaptiveWallVariableWidthPoint first = Points[0];
            if (last.Point != first.Point)
            {
                list.Add(new AdaptiveWidthSpan(last.Point, first.Point, effectiveWidthUM(last.WidthUM), effectiveWidthUM(first.WidthUM)));
            }
        }

        if (list.Count == 0)
        {
            return new List<Segment>();
        }

        // The options are filled with this track's span count, the tolerance, the segment length
        // limit, the track's Speed and some fixed zeros before the spans are passed on.
        AdaptiveWidthSegmentOptions options = SingletonHolder4495.bzek();
        Holder2622.cahg(options, SpanCountAccessor.clzi(this));
        Holder2652.cahm(options, 0);
        Holder2662.caho(options, 0);
        Holder2682.cahs(options, widthTransitionToleranceUM);
        Holder2702.cahw(options, 0);
        Holder2742.caie(options, maximumSegmentLengthUM);
        Holder2762.caii(options, Speed);
        return SelfInstanceHolder147.cbrb(list, options, 0.0);
    }

    internal sealed partial class WidthSpanContext
    {
        /// <summary>
        /// The width given to BuildSegmentsWithTolerance, read by the delegate built from this
        /// context.
        /// </summary>
        public long widthValue;
    }
}
