using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
    /// <summary>
    /// A wall path keeps its outline and its per-segment settings side by side; the two lists are
    /// not checked against each other.
    /// </summary>
    public sealed class WallPathD
    {
        private readonly Geometry.PathD geometry = GeometryDAdapter.Empty();
        private readonly List<WallSegmentD> segments = new List<WallSegmentD>();
        private readonly bool isClosed;

        public Geometry.PathD Geometry
        {
            get { return geometry; }
            init { geometry = value; }
        }

        public List<WallSegmentD> Segments
        {
            get { return segments; }
            init { segments = value; }
        }

        public bool IsClosed
        {
            get { return isClosed; }
            init { isClosed = value; }
        }

        /// <summary>
        /// Produces a new list; the order of Segments is kept.
        /// </summary>
        internal List<Segment> ToSegments()
        {
            return Segments.Select(segment => segment.ToSegment()).ToList();
        }
    }
}
