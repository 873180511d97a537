using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The path caches CacheScope and CacheScope2 open and close: one dictionary per async flow,
    /// so nested scopes and parallel flows never share a cache.
    /// </summary>
    private static readonly AsyncLocal<ConcurrentDictionary<PathCacheKey, List<TreeGeometry.PathsD>>> PathsCacheAsync = new();

    private static readonly AsyncLocal<ConcurrentDictionary<(int, bool), List<TreeGeometry.PathsD>>> IntBoolPathsCacheAsync = new();
}
