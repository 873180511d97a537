/*
 * Keeps an ITriangleEntity together with its triangle indices, which are read once and sorted at
 * construction. Also declares a path point paired with two indices, and a four-part sort key.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Slicer;

internal sealed class TriangleEntityHolder
{
    private readonly ITriangleEntity _entity;
    private readonly int[] _sortedTriangleIndices;

    internal TriangleEntityHolder(ITriangleEntity entity, CancellationToken cancellationToken = default)
    {
        // Cancellation is checked before any reading or sorting starts.
        cancellationToken.ThrowIfCancellationRequested();
        _entity = entity;
        // The same token is passed to the sort, so a long sort can also be cancelled.
        _sortedTriangleIndices = TriangleIndexSorter.Sort(TriangleEntityReader.ReadIndices(entity), cancellationToken);
    }

    private readonly struct PathPointEntry
    {
        internal readonly ModelPathPointD pathPoint;
        internal readonly int pointIndex;
        internal readonly int segmentIndex;

        internal PathPointEntry(ModelPathPointD point, int pointIdx, int segmentIdx)
        {
            pathPoint = point;
            pointIndex = pointIdx;
            segmentIndex = segmentIdx;
        }
    }

    internal struct LayerSortKey
    {
        internal readonly int primaryKey;
        internal readonly int secondaryKey;
        /// <summary>
        /// Unlike the other three keys, tertiaryKey is not readonly, so it can be reassigned after
        /// construction.
        /// </summary>
        internal int tertiaryKey;
        internal readonly int quaternaryKey;

        internal LayerSortKey(int primary, int secondary, int tertiary, int quaternary)
        {
            primaryKey = primary;
            secondaryKey = secondary;
            tertiaryKey = tertiary;
            quaternaryKey = quaternary;
        }
    }
}
