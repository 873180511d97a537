/// <summary>
/// Holds two per-layer path lists, a build-area path set and several concurrent dictionaries keyed
/// by distance and depth. The constructor rejects null arguments and keeps the build area as
/// returned by PathCopier5.dfdy. It converts every layer twice, once through ExtraPathSource.cuhw
/// and once through AltLayerPathConverter.cuhy, and passes each result through twc.dfha and then
/// tvj.dffo. LayerCount reports how many layers were converted.
/// </summary>
internal sealed class SupportPathCache
{
    private const long DefaultCellSizeUm = 500;
    private const long CoarseCellSizeUm = 1500;
    private const double CellSizeFactor = 1.5;
    private const double SlackCells = 10.0d;

    private readonly TreeGenerationSettings settings;
    private readonly System.Collections.Generic.IReadOnlyList<Clipper2Lib.Paths64> layerPaths;
    private readonly System.Collections.Generic.IReadOnlyList<Clipper2Lib.Paths64> altLayerPaths;
    private readonly Clipper2Lib.Paths64 buildAreaPaths;
    /// <summary>
    /// The (long, int) key has the same shape as CacheKey's Distance and Depth, and
    /// ConcurrentDictionary allows concurrent reads and writes.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<(long, int), Clipper2Lib.Paths64>
        primaryCellCache = new();

    private readonly System.Collections.Concurrent.ConcurrentDictionary<(long, int), Clipper2Lib.Paths64>
        secondaryCellCache = new();

    private readonly System.Collections.Concurrent.ConcurrentDictionary<(long, int), Clipper2Lib.Paths64>
        tertiaryCellCache = new();

    /// <summary>
    /// This key adds an avoidance type and a flag, matching AvoidanceCacheKey's fields.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<(long, int, Aura2.EntityFiller.OrganicTreeAvoidanceType, bool), Clipper2Lib.Paths64>
        avoidanceCache = new();

    private readonly System.Collections.Concurrent.ConcurrentDictionary<(long, int, bool), Clipper2Lib.Paths64>
        buildAreaCellCache = new();

    /// <summary>
    /// A plain HashSet, unlike the dictionaries above, so any concurrent access needs external
    /// locking.
    /// </summary>
    private readonly System.Collections.Generic.HashSet<long> trackedLayers = new();

    public SupportPathCache(TreeGenerationSettings supportables, System.Collections.Generic.IReadOnlyList<Aura2.EntityFiller.SupportLayerData> allLayers, Clipper2Lib.Paths64 buildArea)
    {
        // Each null argument throws ArgumentNullException with its parameter name before any
        // conversion runs.
        this.settings = supportables ?? throw new System.ArgumentNullException(nameof(supportables));
        System.ArgumentNullException.ThrowIfNull(allLayers);
        if (buildArea == null) throw new System.ArgumentNullException(nameof(buildArea));

        buildAreaPaths = PathCopier5.dfdy(buildArea);
        // ToArray converts each layer once, in input order, so index i matches allLayers[i].
        layerPaths = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(allLayers, layerData => tvj.dffo(twc.dfha(ExtraPathSource.cuhw(layerData)))));
        // Built from the same allLayers in the same order, so it has the same length as
        // layerPaths.
        altLayerPaths = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(allLayers, layerData => tvj.dffo(twc.dfha(AltLayerPathConverter.cuhy(layerData)))));
    }

    public int LayerCount => layerPaths.Count;

    internal readonly record struct CacheKey(long Distance, int Depth);

    internal readonly record struct AvoidanceCacheKey(CacheKey Key, Aura2.EntityFiller.OrganicTreeAvoidanceType AvoidanceType, bool Enabled);
}
