using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using PathsD = Aura2.EntityFiller.TreeGeometry.PathsD;

namespace Aura2.EntityFiller;

// Static state of SupportHelper that the built pieces read, declared here (moved out of
// SupportHelper.SupportParts.cs and SupportHelper.DelegateCache2.cs, which are not built yet) so that those pieces can
// come in on their own.
public static partial class SupportHelper
{
    // The async-local path cache CacheScope swaps in and out (SupportHelper.RegionSegments's static
    // constructor, not built yet, sets it the same way).
    private static readonly AsyncLocal<ConcurrentDictionary<PathCacheKey, List<PathsD>>> PathsCacheAsync = new AsyncLocal<ConcurrentDictionary<PathCacheKey, List<PathsD>>>();

    // The async-local cache of paths by (radius, flag) that SupportHelper.NodeProcessingTypes swaps in and out
    // (set the same way by SupportHelper.RegionSegments's static constructor).
    private static readonly AsyncLocal<ConcurrentDictionary<(int, bool), List<PathsD>>> IntBoolPathsCacheAsync = new AsyncLocal<ConcurrentDictionary<(int, bool), List<PathsD>>>();

    internal sealed partial class DelegateCache2
    {
        /// <summary>
        /// Single shared instance whose methods back the static delegate fields (SupportHelper.DelegateCache2), so
        /// lambdas need not be allocated per call.
        /// </summary>
        public static readonly DelegateCache2 Instance = new DelegateCache2();
    }
}
