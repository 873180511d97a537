/*
 * Plain data holder for one island part: its bounding box, index, name and polygon region, all
 * freely settable without validation.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System.Collections.Generic;

namespace Aura2.EntityFiller.MicroLayer
{
    public class IslandPartMapping {

        public BoundingBox PartBoundingBox { get; set; }
        public int PartIndex { get; set; }
        public string PartName { get; set; }
        public List<List<List<ScaledPoint>>> PolygonRegion { get; set; }
    }
}
