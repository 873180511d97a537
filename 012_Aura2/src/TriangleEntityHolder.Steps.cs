using System;
using System.Linq;
using System.Threading;
using Aura2.Slicer;

// The two steps TriangleEntityHolder names: the entity's triangle (face) indices, then sorted.
internal static class TriangleEntityReader
{
    internal static int[] ReadIndices(ITriangleEntity entity) =>
        Enumerable.Range(0, entity?.Faces?.Count ?? 0).ToArray();
}

internal static class TriangleIndexSorter
{
    internal static int[] Sort(int[] indices, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var sorted = (int[])indices.Clone();
        Array.Sort(sorted);
        return sorted;
    }
}
