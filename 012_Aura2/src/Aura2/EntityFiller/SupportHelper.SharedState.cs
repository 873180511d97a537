using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using PathsD = Aura2.EntityFiller.TreeGeometry.PathsD;

namespace Aura2.EntityFiller;

// Static state of SupportHelper that the built pieces read, declared here (moved out of
// SupportHelperGrok.cs and SupportHelper.67.cs, which are not built yet) so that those pieces can
// come in on their own.
public static partial class SupportHelper
{
    // The async-local path cache CacheScope swaps in and out; SupportHelper.39's static
    // constructor sets it.
    private static readonly AsyncLocal<ConcurrentDictionary<PathCacheKey, List<PathsD>>> PathsCacheAsync;

    // The async-local cache of paths by (radius, flag) that SupportHelper.65 swaps in and out;
    // SupportHelper.39's static constructor sets it.
    private static readonly AsyncLocal<ConcurrentDictionary<(int, bool), List<PathsD>>> IntBoolPathsCacheAsync;

    internal sealed partial class DelegateCache2
    {
        /// <summary>
        /// Single shared instance whose methods back the static delegate fields above, so
        /// lambdas need not be allocated per call.
        /// </summary>
        public static readonly DelegateCache2 Instance = new DelegateCache2();
    }
}
