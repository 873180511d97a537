/*
 * Defines shared types for splitting paths. A role tags a split as falling at a path's start,
 * middle or end. A mutable candidate struct ties a distance to the point, segment and segment list
 * it refers to.
 */
using System.Collections.Generic;

internal static class PathSplitting
{
    internal const double SnapTolerance = 0.001;

    /// <summary>
    /// The explicit values 0, 1 and 2 fix the order Start &lt; Middle &lt; End when roles are cast
    /// to int or compared.
    /// </summary>
    public enum SplitRole
    {
        Start = 0,
        Middle = 1,
        End = 2,
    }

    /// <summary>
    /// This is a mutable value type, so assigning it copies every field. Segments is a list
    /// reference, though, so each copy shares the same list.
    /// </summary>
    public struct SplitCandidate
    {
        private double _distance;
        private Aura2.Aura.Engine.Util.GeometryBasics.ModelPathPointD _point;
        private Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD _segment;
        private SplitRole _role;
        private List<Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD> _segments;

        /// <summary>
        /// The getters are marked readonly, so reading them through a readonly instance needs no
        /// defensive copy of the struct.
        /// </summary>
        public double Distance { readonly get => _distance; set => _distance = value; }
        public Aura2.Aura.Engine.Util.GeometryBasics.ModelPathPointD Point { readonly get => _point; set => _point = value; }
        public Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD Segment { readonly get => _segment; set => _segment = value; }
        public SplitRole Role { readonly get => _role; set => _role = value; }
        public List<Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD> Segments { readonly get => _segments; set => _segments = value; }

        public SplitCandidate(
            double distance,
            Aura2.Aura.Engine.Util.GeometryBasics.ModelPathPointD point,
            Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD segment,
            SplitRole role,
            List<Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD> segments)
        {
            // The constructor assigns through the properties. All five fields end up set, which
            // satisfies the definite-assignment rule for structs.
            Distance = distance;
            Point = point;
            Segment = segment;
            Role = role;
            Segments = segments;
        }
    }
}
