/// <summary>
/// Models weighted segments and chains of them. Each WeightedSegment pairs a fixed model segment
/// with a weight that can be changed later. A SegmentChain starts from one such segment in a list
/// that can grow, and fixes at construction whether the chain is closed. Queue-related factors and
/// a zero-length epsilon are declared as constants.
/// </summary>
internal sealed class SegmentSplitter
{
    internal const double UnitLength = 1d;

    private const double QUEUE_MERGE_THRESHOLD_FACTOR = 10d;

    private const double QUEUE_WIDTH_FACTOR = 0.4;

    private const double QUEUE_ZERO_LENGTH_EPSILON_MM = 1e-9;

    internal sealed class SegmentChain
    {
        internal SegmentChain(WeightedSegment startSegment, bool isClosed)
        {
            // The chain starts with only its start segment. Segments has no setter, but the list
            // itself stays mutable, so more segments can be appended.
            Segments = [startSegment];
            IsClosed = isClosed;
        }

        internal System.Collections.Generic.List<WeightedSegment> Segments { get; }

        internal bool IsClosed { get; }
    }

    internal sealed class WeightedSegment
    {
        private readonly Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD _segment;

        private double _weight;
        internal WeightedSegment(Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD segment, double weight)
        {
            _segment = segment;
#pragma warning disable RCS1073
            Weight = weight;
#pragma warning restore RCS1073
        }

        internal Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD Segment => _segment;

        /// <summary>
        /// Unlike Segment, Weight has a setter, so a segment's weight can be updated in place while
        /// the segment itself stays fixed.
        /// </summary>
        internal double Weight { get { return _weight; } set { _weight = value; } }
    }
}
