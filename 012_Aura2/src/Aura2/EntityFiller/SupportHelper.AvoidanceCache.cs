/*
 * Computes and memoizes tree-support avoidance regions for each layer and tool radius, with radii
 * rounded up to a sampling step so that close radii share one entry. A layer's avoidance is the
 * union of its own collision area with the avoidance of the layer below, shrunk inward by that
 * layer's maximum move distance. Collision areas come from the support layers, or from the outline
 * groups of the first layer that has them when the config enables layer groups; public layer
 * indices are then remapped to group indices. PrecomputeAvoidance warms the cache in parallel, one
 * highest-layer request per radius.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper {
  public partial class AvoidanceCache {
    internal const int MinLayerIndex = 3;
    private readonly List<SupportLayerData> supportLayers;
    private readonly TreeSupportConfig treeConfig;
    private readonly double[] maxMoveDistances;
    private readonly IReadOnlyList<List<List<List<ScaledPoint>>>>? layerGroups;
    private readonly int[]? layerIndexMap;
    private readonly double radiusSampleResolution;
    private const double Epsilon = 1e-6;
    private readonly ConcurrentDictionary<(double radius, int layer), PathsD> pathCache;
    private int hitCounter;
    private int missCounter;
    private int explicitCounter;
    private int recursiveCounter;
    private readonly ConcurrentDictionary<(double radius, int layer), Lazy<PathsD>> lazyPathCache = new();
    private readonly ConcurrentDictionary<(double radius, int layer), PathsD> collisionCache = new();

    /// <summary>
    /// When moveDistances is null, the distances come from the group layer heights if groups are
    /// used, otherwise from each layer's height. Group mode needs both the config flag and at least
    /// one layer with outlines.
    /// </summary>
    public AvoidanceCache(List<SupportLayerData> layers, TreeSupportConfig config,
        double[]? maxMoveDistances = null, double radiusSampleResolutionMM = 0.2) {
      supportLayers = layers;
      treeConfig = config;

      var groupedLayer = layers.FirstOrDefault(layer => layer.SupportPointsPerOutline != null);
      var useGroups = config.UseLayerGroups && groupedLayer != null;
      layerGroups = useGroups ? groupedLayer!.SupportPointsPerOutline : null;
      layerIndexMap = useGroups ? layers.Select(ClampLayerIndex).ToArray() : null;

      this.maxMoveDistances = maxMoveDistances ?? (useGroups ? ScaleMoveDistances(groupedLayer!.LayerHeights, config)
          : ComputeMaxMoveDistances(layers, config));

      radiusSampleResolution = radiusSampleResolutionMM;
      // The concurrency level and initial capacity only size the dictionary ahead of time; they
      // set no limit.
      var capacity = layers.Count * 10;
      pathCache = new ConcurrentDictionary<(double radius, int layer), PathsD>(Environment.ProcessorCount * 4, capacity);
    }

    public int CacheSize => pathCache.Count;

    public int CacheHits => hitCounter;

    public int CacheMisses => missCounter;

    public int ExplicitCalls => explicitCounter;

    public int RecursiveCalls => recursiveCounter;

    /// <summary>
    /// Rounds up to the next multiple of the resolution, with an Epsilon tolerance. For example,
    /// with resolution 0.2 and radius 0.5: steps is 2, remainder is 0.1, and the result is 0.6. A
    /// resolution below Epsilon turns rounding off.
    /// </summary>
    public double CeilRadius(double radiusMM)
    {
        if (radiusSampleResolution < Epsilon) {
          return radiusMM;
        }
        var steps = (int)(radiusMM / radiusSampleResolution);
        var remainder = radiusMM - radiusSampleResolution * steps;
        return remainder > Epsilon ? radiusMM + radiusSampleResolution - remainder
            : radiusMM;
    }

    /// <summary>
    /// The bounds check uses the raw layer count before mapping, and GetCachedAvoidance checks
    /// again against the group count after mapping.
    /// </summary>
    public PathsD GetAvoidance(int layerIndex, double radiusMM) {
      if (layerIndex < 0 || layerIndex >= supportLayers.Count) {
        return PathsD.Empty(PathKind.Closed, 0);
      }
      return GetCachedAvoidance(MapLayerIndex(layerIndex), radiusMM);
    }

    private PathsD GetCachedAvoidance(int layerIndex, double radiusMM) {
      var layerCount = layerGroups?.Count ?? supportLayers.Count;
      if (layerIndex < 0 || layerIndex >= layerCount) {
        return PathsD.Empty(PathKind.Closed, 0);
      }

      // Rounding happens before building the key, so 0.45 and 0.5 both hit the 0.6 entry.
      radiusMM = CeilRadius(radiusMM);
      var key = (radiusMM, layerIndex);
      if (lazyPathCache.TryGetValue(key, out var existing)) {
        Interlocked.Increment(ref hitCounter);
        return existing.Value;
      }
      // ExecutionAndPublication runs the build at most once per stored Lazy. Under a race GetOrAdd
      // may create extra Lazy objects, but only the stored one is evaluated. A caller that loses
      // the race counts as a hit.
      var lazy = new Lazy<PathsD>(() => BuildAvoidance(layerIndex, radiusMM), LazyThreadSafetyMode.ExecutionAndPublication);
      var stored = lazyPathCache.GetOrAdd(key, lazy);
      if (!ReferenceEquals(lazy, stored)) {
        Interlocked.Increment(ref hitCounter);
      } else {
        Interlocked.Increment(ref missCounter);
      }
      return stored.Value;
    }

    private PathsD BuildAvoidance(int layerIndex, double radiusMM) {
      // Layer 0 has nothing below it, so its avoidance is just its collision area.
      if (layerIndex == 0) {
        return GetCachedCollision(layerIndex, radiusMM);
      }

      // The first request for a high layer at a new radius builds every layer beneath it; the
      // uncached ones are built bottom-up here so each build recurses only one layer deep.
      var start = layerIndex - 1;
      // Walks down to the lowest layer whose lower neighbour is uncached. For example, asking for
      // layer 5 when only layers 0 and 1 are cached gives start 2. The loop then builds layers 2
      // and 3, and layer 4 is built next.
      while (start > 0 && !lazyPathCache.ContainsKey((radiusMM, start - 1))) {
        start--;
      }
      for (var i = start; i < layerIndex - 1; i++) {
        GetCachedAvoidance(i, radiusMM);
      }
      var previous = GetCachedAvoidance(layerIndex - 1, radiusMM);
      // An empty layer below gives nothing to carry upward, so only this layer's own collision
      // remains.
      if (previous.Count == 0) {
        return GetCachedCollision(layerIndex, radiusMM);
      }

      // The inward offset is the distance a branch can move sideways between layers, so an area
      // the branch cannot leave in time stays blocked. For example, a 0.2 mm layer at a 45° max
      // angle shrinks the area by 0.2 mm.
      var moveDistance = maxMoveDistances[layerIndex - 1];
      var shrunk = moveDistance > 0 ? GeometryUtils.Offset(previous, -moveDistance, TreeJoinType.Round)
          : new PathsD(previous);

      var collision = GetCachedCollision(layerIndex, radiusMM);
      if (collision.Count == 0) {
        return shrunk;
      }
      if (shrunk.Count == 0) {
        return collision;
      }

      var merged = new PathsD(shrunk);
      foreach (var path in collision) {
        merged.Add(new PathD(path));
      }
      // Simply appending the two path sets would leave overlaps; the NonZero union merges them
      // into one region.
      return GeometryUtils.Union(merged, TreeFillRule.NonZero);
    }

    private int MapLayerIndex(int layerIndex) {
      return layerIndexMap != null ? layerIndexMap[layerIndex]
          : layerIndex;
    }

    /// <summary>
    /// Building one layer builds every layer beneath it at that radius, so only the highest
    /// requested layer per rounded radius is queued. For example, requests {3: {0.5}, 7: {0.45,
    /// 0.5}} reduce to {0.6: 7}. Out-of-range keys and null sets are skipped.
    /// </summary>
    internal void PrecomputeAvoidance(IEnumerable<KeyValuePair<int, HashSet<double>>> requests, CancellationToken token) {
      ArgumentNullException.ThrowIfNull(requests);
      var maxLayerByRadius = new SortedDictionary<double, int>();

      foreach (var request in requests) {
        if (request.Key >= 0 && request.Key < supportLayers.Count
      && request.Value != null) {
          foreach (var radius in request.Value) {
            var ceiled = CeilRadius(radius);
            if (!maxLayerByRadius.TryGetValue(ceiled, out var maxLayer) || request.Key > maxLayer) {
              maxLayerByRadius[ceiled] = request.Key;
            }
          }
        }
      }

      // Uses half the cores, capped at 4 and at least 1; 16 cores give 4 and 2 cores give 1.
      var parallelism = Math.Max(1, Math.Min(4, Environment.ProcessorCount / 2));
      Parallel.ForEach(maxLayerByRadius, new ParallelOptions {
        CancellationToken = token,
        MaxDegreeOfParallelism = parallelism,
      }, pair => {
        token.ThrowIfCancellationRequested();
        // Keys are unmapped indices here; GetAvoidance applies the group mapping itself.
        GetAvoidance(pair.Value, pair.Key);
      });
    }

    public PathsD GetCollision(int layerIndex, double radiusMM) {
      if (layerIndex < 0 || layerIndex >= supportLayers.Count) {
        return PathsD.Empty(PathKind.Closed, 0);
      }
      return GetCachedCollision(MapLayerIndex(layerIndex), radiusMM);
    }

    private PathsD GetCachedCollision(int layerIndex, double radiusMM) {
      var layerCount = layerGroups?.Count ?? supportLayers.Count;

      if (layerIndex < 0 || layerIndex >= layerCount) {
        return PathsD.Empty(PathKind.Closed, 0);
      }
      radiusMM = CeilRadius(radiusMM);

      var key = (radiusMM, layerIndex);
      // Unlike avoidance, there is no Lazy guard here. Concurrent misses may each build the area,
      // TryAdd keeps the first one stored, and each caller returns its own result.
      if (collisionCache.TryGetValue(key, out var cached)) {
        return cached;
      }

      var collision = GeometryUtils.ToPathsD(layerGroups == null
          ? GeometryUtils.BuildCollision(supportLayers, radiusMM, layerIndex, treeConfig)
          : GeometryUtils.BuildCollisionFromOutlines(layerGroups[layerIndex], GeometryUtils.MmToScaled(radiusMM), treeConfig));
      collisionCache.TryAdd(key, collision);
      return collision;
    }

    private static double[] ComputeMaxMoveDistances(List<SupportLayerData> layers, TreeSupportConfig config)
    {
        var distances = new double[layers.Count];
        // Converts the angle from degrees to radians; the tangent times the layer height is the
        // largest lateral move per layer.
        var slope = Math.Tan(config.MaxMoveAngle * Math.PI / 180.0);
        for (var i = 0; i < layers.Count; i++) {
          var layerHeight = GetLayerHeight(layers, i);
          distances[i] = layerHeight * slope;
        }
        return distances;
    }

    private static double[] ScaleMoveDistances(IReadOnlyList<double> layerHeights, TreeSupportConfig config)
    {
        var distances = new double[layerHeights.Count];
        var slope = Math.Tan(config.MaxMoveAngle * Math.PI / 180.0);
        for (var i = 0; i < layerHeights.Count; i++) {
          distances[i] = layerHeights[i] * slope;
        }
        return distances;
    }

    public string GetCacheStatistics()
    {
        var total = hitCounter + missCounter;
        // The hit rate is 0 before any lookup; otherwise it is hits as a percentage of all
        // lookups, e.g. 30 hits and 10 misses give 75.00%.
        var hitRate = total > 0 ? 100.0 * hitCounter / total : 0.0;

        return $"Avoidance cache statistics: Cache size: {pathCache.Count}, Hits: {hitCounter}, Misses: {missCounter}, "
            + $"Explicit calls: {explicitCounter}, Recursive calls: {recursiveCounter}, Hit rate: {hitRate:F2}% of {total}, "
            + $"Radius ceiling resolution: {radiusSampleResolution}mm";
    }
  }
}
