using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The other names the island builders fill a SupportIslandContent under: the wall (brim)
    /// segments are its Perimeters, the fill lines ("perimeter" in the builders) its Infills, and
    /// the island polygons its Contour.
    /// </summary>
    public partial class SupportIslandContent
    {
        public List<List<Segment>> wall { get => Perimeters; set => Perimeters = value; }
        public List<List<Segment>> BrimPattern { get => Perimeters; set => Perimeters = value; }
        public List<List<Segment>> perimeter { get => Infills; set => Infills = value; }
        public List<List<Segment>> InfillPolygon { get => Infills; set => Infills = value; }
        public List<List<ScaledPoint>> polygons { get => Contour; set => Contour = value; }
        public List<List<ScaledPoint>> InfillContour { get => Contour; set => Contour = value; }

        /// <summary>True when the content carries wall segments of its own.</summary>
        public bool containsPerimeter { get; set; }

        /// <summary>True when the content is printed as a toolpath (normal support).</summary>
        public bool IsToolpath { get; set; }
    }
}
