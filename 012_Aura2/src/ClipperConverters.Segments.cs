using System.Collections.Generic;
using Aura2.Geometry;

internal static class PointListSegments
{
    /// <summary>
    /// Consecutive points joined into segments, the last point back to the first when closed;
    /// each segment carries the given extrusion width correction.
    /// </summary>
    public static List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> toSegment(this List<ScaledPoint> points, bool closed, double extrusionWidthCorrection)
    {
        var segments = new List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>();
        for (int i = 0; i + 1 < points.Count; i++)
            segments.Add(new Aura2.Aura.Engine.Util.GeometryBasics.Segment(points[i], points[i + 1], extrusionWidthCorrection));
        if (closed && points.Count > 2)
            segments.Add(new Aura2.Aura.Engine.Util.GeometryBasics.Segment(points[^1], points[0], extrusionWidthCorrection));
        return segments;
    }
}
