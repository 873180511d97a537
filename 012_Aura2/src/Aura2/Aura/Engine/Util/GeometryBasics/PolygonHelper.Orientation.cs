using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    /// <summary>
    /// The winding of a closed loop from its signed (shoelace) area: positive is CCW, negative
    /// is CW. A loop without area reads as CCW, the default value.
    /// </summary>
    public static ClockWise GetOrientation(List<ScaledPoint> polygon)
    {
        double twiceArea = 0;
        for (int i = 0; i < polygon.Count; i++)
        {
            ScaledPoint current = polygon[i];
            ScaledPoint next = polygon[(i + 1) % polygon.Count];
            twiceArea += (double)current.X * next.Y - (double)next.X * current.Y;
        }
        return twiceArea < 0 ? ClockWise.CW : ClockWise.CCW;
    }

    public static ClockWise GetClockWise(List<ScaledPoint> polygon) => GetOrientation(polygon);

    /// <summary>
    /// Labelled stand-in: the callers do not show what this makes of an island's loops, so it
    /// throws (see HiddenMember in src/HiddenValues.cs).
    /// </summary>
    public static List<List<List<ScaledPoint>>> Bfc(this List<List<ScaledPoint>> loops) =>
        throw HiddenMember.Of("PolygonHelper.Bfc");
}
