// The holder PerimeterLinker's path chains take their length from.

using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>The length of a polyline: the sum of its consecutive point distances.</summary>
internal static class Holder4042
{
    public static double casf(List<ModelPathPointD> points)
    {
        double length = 0;
        for (int i = 1; i < points.Count; i++)
        {
            length += points[i - 1].DistanceTo(points[i]);
        }
        return length;
    }
}
