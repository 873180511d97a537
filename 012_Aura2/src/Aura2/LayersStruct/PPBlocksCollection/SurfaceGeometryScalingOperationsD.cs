using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Clipper2Lib;

namespace Aura2.LayersStruct.PPBlocksCollection;

/// <summary>
/// The boundary query TravelRetractionContextD.HasSurfaceOverlap runs against the outer machine
/// area.
/// </summary>
internal static class SurfaceGeometryScalingOperationsD
{
    /// <summary>
    /// Indices of the surface's boundary rings that some segment of the layer path enters or
    /// crosses, each ring clipped on its own at the surface's precision.
    /// </summary>
    internal static List<int> GetOverlappingBoundaryIndices(SurfaceGeometryD surface, IReadOnlyList<ModelPathSegmentD> layerPath)
    {
        var subject = new PathsD();
        foreach (var segment in layerPath)
            subject.Add(new PathD
            {
                new PointD(segment.StartPoint.X, segment.StartPoint.Y),
                new PointD(segment.EndPoint.X, segment.EndPoint.Y)
            });

        var indices = new List<int>();
        for (int i = 0; i < surface.Paths.Count; i++)
        {
            var clipper = new ClipperD(SurfaceGeometryD.Precision);
            clipper.AddOpenSubject(subject);
            clipper.AddClip(surface.Paths[i]);

            var inside = new PathsD();
            if (!clipper.Execute(ClipType.Intersection, FillRule.NonZero, new PathsD(), inside))
                throw new InvalidOperationException("Layer path/boundary intersection.");
            if (inside.Count > 0)
                indices.Add(i);
        }

        return indices;
    }
}
