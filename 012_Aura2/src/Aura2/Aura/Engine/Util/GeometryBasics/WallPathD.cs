/*
 * Holds one wall path as a double-precision outline, per-segment WallSegmentD records and a closed
 * flag. FromSegments derives all three from a Segment list, and ToSegments rebuilds the Segment
 * list from the records alone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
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
        /// The wall path of the segments: its outline is the segments' starts (and the last end
        /// when the path is open) in millimetres; it is closed when the last end meets the first
        /// start.
        /// </summary>
        internal static WallPathD FromSegments(List<Segment> segments)
        {
            segments ??= new List<Segment>();
            // An empty list counts as open. For A→B, B→C the path is open and the outline is A, B,
            // C; adding C→A closes it, and the outline stays A, B, C without repeating A.
            bool closed = segments.Count > 0 && segments[0].Start == segments[segments.Count - 1].End;
            var outline = new Geometry.PathD(segments.Select(s => new Geometry.PointD(s.Start.X / ExPolygon.SCALING_FACTOR, s.Start.Y / ExPolygon.SCALING_FACTOR)));
            if (segments.Count > 0 && !closed)
                outline.Add(new Geometry.PointD(segments[segments.Count - 1].End.X / ExPolygon.SCALING_FACTOR, segments[segments.Count - 1].End.Y / ExPolygon.SCALING_FACTOR));
            return new WallPathD
            {
                Geometry = outline,
                Segments = segments.Select(WallSegmentD.FromSegment).ToList(),
                IsClosed = closed,
            };
        }

        internal List<Segment> ToSegments()
        {
            // Geometry and IsClosed are not read here, so edits to the outline or the flag do not
            // reach the returned segments.
            return Segments.Select(segment => segment.ToSegment()).ToList();
        }
    }
}
