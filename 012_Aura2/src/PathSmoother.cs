/*
 * Defines smoothing constants and two holders: a segment with a weight that can change after
 * construction, and a group of such segments that starts with one and records whether it is
 * closed.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

internal sealed class PathSmoother
{
    internal const double UnitLength = 1d;
    private const double SmoothingFactor = 10d;
    private const int MaxIterations = 400;
    private const double Epsilon = 1e-09;

    internal sealed class SegmentGroup
    {
        private readonly List<WeightedSegment> _segments;
        private readonly bool _isClosed;

        /// <summary>
        /// A group is never empty once built. Segments exposes the live list, not a copy, so
        /// additions show up in the group.
        /// </summary>
        internal SegmentGroup(WeightedSegment first, bool isClosed)
        {
            _segments = new List<WeightedSegment> { first };
            _isClosed = isClosed;
        }

        internal List<WeightedSegment> Segments => _segments;

        internal bool IsClosed => _isClosed;
    }

    internal sealed class WeightedSegment
    {
        private readonly Segment _segment;
        private double _weight;

        internal WeightedSegment(Segment segment, double weight)
        {
            _segment = segment;
            Weight = weight;
        }

        internal Segment Segment => _segment;

        internal double Weight
        {
            get => _weight;
            set => _weight = value;
        }
    }
}
