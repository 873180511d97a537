using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The segment operations the cutting and overlap-merging helpers call: transforms, chains of
/// segments from points, and a segment cut where another polygon comes near it.
/// </summary>
public static partial class PolygonHelper
{
    public static ScaledPoint ApplyMatrix(this ScaledPoint point, PointMatrix matrix) => matrix.Apply(point);

    public static Segment ApplyMatrix(this Segment segment, PointMatrix matrix) => matrix.Apply(segment);

    extension(ScaledPoint vector)
    {
        /// <summary>The planar length of the point taken as a vector, in whole microns.</summary>
        public long VectorLength => vector.Length();
    }

    /// <summary>
    /// How far the second vector reaches along the first (their dot product divided by the first
    /// one's length); 0 when the first has no length.
    /// </summary>
    public static double GetLineDistance(ScaledPoint direction, ScaledPoint vector)
    {
        double length = Math.Sqrt((double)direction.X * direction.X + (double)direction.Y * direction.Y);
        return length == 0 ? 0 : ((double)direction.X * vector.X + (double)direction.Y * vector.Y) / length;
    }

    /// <summary>
    /// The points joined in order into an open chain of segments.
    /// </summary>
    public static List<Segment> SegmentizePolygon(this List<ScaledPoint> polygon)
    {
        var segments = new List<Segment>();
        for (int i = 0; i + 1 < polygon.Count; i++)
            segments.Add(new Segment(polygon[i], polygon[i + 1]));
        return segments;
    }

    /// <summary>
    /// The chain closed with a segment back to its first point when its ends do not meet (the
    /// list itself is changed and returned).
    /// </summary>
    public static List<Segment> ClosePolygon(this List<Segment> polygon)
    {
        if (polygon.Count > 1 && polygon[^1].End != polygon[0].Start)
            polygon.Add(new Segment(polygon[^1].End, polygon[0].Start));
        return polygon;
    }

    /// <summary>
    /// The open chain through the points with every segment split into equal pieces no longer
    /// than the distance, so pieces of two lines running side by side can be paired.
    /// </summary>
    public static List<Segment> SegmentsFromPolygon(this List<ScaledPoint> polygon, long maxSegmentLength)
    {
        var result = new List<Segment>();
        foreach (var segment in polygon.SegmentizePolygon())
        {
            int pieces = maxSegmentLength > 0 ? Math.Max(1, (int)Math.Ceiling(segment.Length / maxSegmentLength)) : 1;
            var start = segment.Start;
            for (int i = 1; i <= pieces; i++)
            {
                var end = i == pieces ? segment.End : segment.GetPointFrom(segment.Length * i / pieces);
                result.Add(new Segment(start, end, segment.ExtrusionWidthCorrection, segment.Density));
                start = end;
            }
        }
        return result;
    }

    /// <summary>
    /// The segment cut where the other polygon's points come within the distance of it: at the
    /// foot of each such point strictly between its ends, in order along the segment. Empty when
    /// nothing cuts it.
    /// </summary>
    public static List<Segment> Destruct(this Segment segment, List<ScaledPoint> destructingPolygon, long maxProximityDistance)
    {
        var cuts = new List<(double Along, ScaledPoint Point)>();
        double length = segment.Length;
        if (length == 0 || destructingPolygon == null)
            return new List<Segment>();
        foreach (var point in destructingPolygon)
        {
            var foot = point.MiddlePointBetweenSegments(segment.Start, segment.End);
            double along = foot.Distance(segment.Start);
            if (!foot.IsSegmentPoint(segment.Start, segment.End) || along <= 0 || along >= length)
                continue;
            if (point.Distance(foot) <= maxProximityDistance && cuts.All(c => c.Point != foot))
                cuts.Add((along, foot));
        }
        if (cuts.Count == 0)
            return new List<Segment>();
        var pieces = new List<Segment>();
        var start = segment.Start;
        foreach (var cut in cuts.OrderBy(c => c.Along))
        {
            pieces.Add(new Segment(start, cut.Point, segment.ExtrusionWidthCorrection, segment.Density));
            start = cut.Point;
        }
        pieces.Add(new Segment(start, segment.End, segment.ExtrusionWidthCorrection, segment.Density));
        return pieces;
    }

    public static List<Segment> Destruct(this Segment segment, List<Segment> destructingPolygon, long maxProximityDistance) =>
        segment.Destruct(destructingPolygon?.Select(s => s.Start).ToList(), maxProximityDistance);
}
