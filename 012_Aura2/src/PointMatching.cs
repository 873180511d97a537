/*
 * Pairs a model path point with a numeric weight in an immutable record. Two millimetre length
 * tolerances sit alongside it.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

internal static class PointMatching
{
    private const double CUMULATIVE_LENGTH_EPSILON_MM = 1e-6d;

    /// <summary>
    /// This value is just under 1e-9, a far tighter bound than the cumulative-length epsilon.
    /// </summary>
    private const double ZERO_LENGTH_EPSILON_MM = 9.999999999999999e-10d;

    /// <summary>
    /// Being a record, two instances compare equal when both their point and weight fields are
    /// equal.
    /// </summary>
    internal sealed record WeightedPoint
    {
        private readonly ModelPathPointD _point;

        private readonly double _weight;

        public WeightedPoint(ModelPathPointD point, double weight)
        {
            _point = point;
            _weight = weight;
        }

        public ModelPathPointD Point { get => _point; init => _point = value; }

        public double Weight { get => _weight; init => _weight = value; }
    }
}
