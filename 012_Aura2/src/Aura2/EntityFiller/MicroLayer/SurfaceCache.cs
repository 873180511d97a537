using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// Surfaces gathered per height; CacheSurface merges a second surface at the same height into
    /// the first.
    /// </summary>
    internal struct SurfaceCache
    {
        public SurfaceCache()
        {
            SurfaceByHeight = new Dictionary<double, SurfaceGeometryD>();
        }

        public Dictionary<double, SurfaceGeometryD> SurfaceByHeight { get; }
    }
}
