/*
 * Holds one triangle entity, its per-layer areas each paired with a long value, a cancellation
 * token, and a concurrent cache of adaptive cubic octrees.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using Aura2.EntityFiller;
using Aura2.Geometry;
using Aura2.Slicer;

internal sealed class InfillContext2
{
    private ITriangleEntity _entity;
    private IReadOnlyList<(List<List<List<ScaledPoint>>>, long)> _layers;
    private CancellationToken _cancellationToken;
    /// <summary>
    /// The values are Lazy&lt;AdaptiveCubicOctree&gt;, so storing an entry does not by itself build
    /// the octree.
    /// </summary>
    private readonly ConcurrentDictionary<(int, double, double, bool), Lazy<AdaptiveCubicOctree>> _octreeCache;

    public InfillContext2(
        ITriangleEntity entity,
        IReadOnlyList<(List<List<List<ScaledPoint>>>, long)> layers,
        CancellationToken cancellationToken = default)
    {
        _entity = entity;
        _layers = layers;
        _cancellationToken = cancellationToken;
        _octreeCache = new ConcurrentDictionary<(int, double, double, bool), Lazy<AdaptiveCubicOctree>>();
    }
}
