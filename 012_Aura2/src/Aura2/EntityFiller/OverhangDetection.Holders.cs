using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

namespace Aura2.EntityFiller;

using static SupportHelper;

/// <summary>
/// Bounds of an overhang region's shape, in microns like its points.
/// </summary>
internal static class SingletonHolder2847
{
    public static BoundingBox2D ComputeBounds(List<List<ScaledPoint>> shape)
    {
        var points = shape.SelectMany(contour => contour).ToList();
        if (points.Count == 0)
            return BoundingBox2D.FromMicrons(0, 0, 0, 0);
        return BoundingBox2D.FromMicrons(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
    }
}

/// <summary>
/// Area of an overhang region in mm²: the shape's net area (its own holes wound the other way)
/// less the area of the support holes.
/// </summary>
internal static class SingletonHolder3367
{
    private const double SquareMicronsPerSquareMM = 1000.0 * 1000.0;

    public static double ComputeArea(List<List<ScaledPoint>> shape, List<List<List<ScaledPoint>>> holes)
    {
        double areaUM2 = Math.Abs(WallClipperD.SignedArea(shape)) - holes.Sum(hole => Math.Abs(WallClipperD.SignedArea(hole)));
        return Math.Max(0.0, areaUM2) / SquareMicronsPerSquareMM;
    }
}
