using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Slicer
{
    /// <summary>
    /// A named triangle mesh with its bounding box (written from the uses in the slicer and
    /// TriangleEntity).
    /// </summary>
    public interface ITriangleEntity
    {
        string Name { get; }
        ScaledPoint BoxMin { get; }
        ScaledPoint BoxMax { get; }
        List<OptimizedPoint3> Vertices { get; }
        List<OptimizedFace> Faces { get; }
    }
}
