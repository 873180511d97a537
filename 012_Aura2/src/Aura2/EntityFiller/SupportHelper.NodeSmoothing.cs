/*
 * Smooths a chain of support nodes and writes the smoothed geometry back onto the nodes, and
 * supplies helpers for the tree-support pipeline: node statistics, polygon building from layer
 * islands, and a polygon cache keyed by layer index and a flag. SmoothNodes averages each interior
 * point and value with its neighbours over several passes, derives direction vectors, and packs
 * all three into a CollisionInfo that AssignNodeProperties copies onto the nodes index by index.
 * PopulateAvoidanceCache clears the cache returned by ActiveCacheAccessor, gathers the keys the
 * nodes need and processes them in parallel; GetCachedPolygons reads entries back. ActiveCache
 * prefers the cache in IntBoolPathsCacheAsync and falls back to IntBoolPathsCache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.SettingsDB.Models;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
  public static partial class SupportHelper
  {
    private static CollisionInfo SmoothNodes(NodeChain chain, LayerCollection layerCollection, CancellationToken token)
    {
      List<double> values = default(List<double>);
      PathD smoothed = default(PathD);
      List<double> smoothedValues = default(List<double>);
      int iteration = default(int);
      double average = default(double);
      // The chain's path and values are copied first, so the smoothing writes below never touch
      // the chain itself.
      PathD source = SingletonHolder3937.CopyPath(PathPointsAccessor.GetPath(chain));
      values = new List<double>((IEnumerable<double>)NodeListAccessor.GetValues(chain));
      // smoothed starts as a full copy, so the end points that the inner loop never visits already
      // hold their source values.
      smoothed = SingletonHolder3937.CopyPath(source);
      smoothedValues = new List<double>((IEnumerable<double>)values);
      iteration = ConstantProvider.GetConstant(3);
      // The pass count comes from the layer collection. If it is not above the starting value, no
      // pass runs and the unsmoothed copies are returned.
      for (; iteration < SmoothingPassReader.GetPasses(layerCollection); iteration += ConstantProvider.GetConstant(0))
      {
        token.ThrowIfCancellationRequested();
        // The loop stops one neighbour offset short of each end, so every read at index minus and
        // plus the offset stays inside the path.
        for (int index = ConstantProvider.GetConstant(0); index < PathCountGetter.GetCount(source) - ConstantProvider.GetConstant(0); index += ConstantProvider.GetConstant(0))
        {
          PointD point = PointAdjustment.Adjust(PointScaling.Scale(PointAddition.Add(PointAddition.Add(PathPointReader.GetPoint(source, index - ConstantProvider.GetConstant(0)), PathPointReader.GetPoint(source, index)), PathPointReader.GetPoint(source, index + ConstantProvider.GetConstant(0))), ConstantProvider.NumericConstants(17)));
          PathPointWriter.SetPoint(smoothed, index, point);
          // Reads only from values, the previous pass's buffer, and never from smoothedValues. An
          // entry updated earlier in the same pass therefore never feeds its neighbour's average.
          average = (values[index - ConstantProvider.GetConstant(0)] + values[index] + values[index + ConstantProvider.GetConstant(0)]) / ConstantProvider.NumericConstants(17);
          smoothedValues[index] = average;
        }
        // The buffers swap after every pass except the last, so each later pass reads the previous
        // output. Because the last pass skips the swap, smoothed and smoothedValues hold the final
        // result used below.
        if (iteration < SmoothingPassReader.GetPasses(layerCollection) - ConstantProvider.GetConstant(0))
        {
          (PathD, PathD) tuple = (smoothed, source);
          smoothed = source;
          source = tuple.Item1;
          (List<double>, List<double>) tuple2 = (smoothedValues, values);
          smoothedValues = values;
          values = tuple2.Item1;
        }
      }
      // One direction is added per smoothed point, so directions, path and values share the same
      // indices in AssignNodeProperties.
      PathD directions = PathFactory6.Create((PathKind)ConstantProvider.GetConstant(3), PathCountGetter.GetCount(smoothed));
      for (int index = ConstantProvider.GetConstant(3); index < PathCountGetter.GetCount(smoothed); index += ConstantProvider.GetConstant(0))
      {
        token.ThrowIfCancellationRequested();
        // The two end points have a neighbour on only one side, so they get a fixed constant
        // vector instead of a difference.
        if (index == 0 || index == PathCountGetter.GetCount(smoothed) - ConstantProvider.GetConstant(0))
        {
          PathSegmentAdder.Add(directions, new PointD(ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7)));
          continue;
        }
        // Central difference of the following and preceding smoothed points, scaled and then
        // adjusted the same way as the smoothed points.
        PointD tangent = PointScaling.Scale(PointSubtraction.Subtract(PathPointReader.GetPoint(smoothed, index + ConstantProvider.GetConstant(0)), PathPointReader.GetPoint(smoothed, index - ConstantProvider.GetConstant(0))), ConstantProvider.NumericConstants(3));
        PathSegmentAdder.Add(directions, PointAdjustment.Adjust(tangent));
      }
      CollisionInfo result = CollisionInfoFactory.Create();
      CollisionPathWriter.SetPath(result, smoothed);
      CollisionValuesWriter.SetValues(result, smoothedValues);
      CollisionDirectionsWriter.SetDirections(result, directions);
      return result;
    }

    /// <summary>
    /// Copies the CollisionInfo entries at each node index onto that node. The position and the
    /// direction are each projected to 2D, and the direction is stored through NodeHeightSetter2.
    /// The node's flag is then set, and the node is disabled when NodeValidation.IsInvalid reports
    /// it. The collision lists must have at least as many entries as the loop visits.
    /// </summary>
    private static void AssignNodeProperties(NodeChain chain, CollisionInfo collision, LayerCollection layerCollection, CancellationToken token)
    {
      SupportNode node = default(SupportNode);
      int index = ConstantProvider.GetConstant(0);
      // The bound is the node count minus a constant. Nodes past it keep their previous
      // properties.
      while (index < PathItemsAccessor.GetNodes(chain).Count - ConstantProvider.GetConstant(0))
      {
        token.ThrowIfCancellationRequested();
        node = PathItemsAccessor.GetNodes(chain)[index];
        NodePositionSetter.SetPosition(node, PointConversion.ToPoint2D(PathPointReader.GetPoint(CollisionPathReader.GetPath(collision), index)));
        NodeRadiusSetter.SetRadius(node, CollisionValuesReader.GetValues(collision)[index]);
        NodeHeightSetter2.SetHeight(node, PointConversion.ToPoint2D(PathPointReader.GetPoint(CollisionDirectionsReader.GetDirections(collision), index)));
        NodeFlagWriter.SetFlag(node, ConstantProvider.GetConstant(0) != 0);
        // Validation runs after the new radius and position are written, so any check it makes
        // sees the smoothed values.
        if (NodeValidation.IsInvalid(node, chain, layerCollection))
        {
          NodeDisabledWriter.SetDisabled(node, ConstantProvider.GetConstant(0) != 0);
        }
        index += ConstantProvider.GetConstant(0);
      }
    }

    /// <summary>
    /// Combines three tests with OR. In movesTooFar, an X motion over the limit gives a constant,
    /// and otherwise the Y motion decides. In tooThin, the node radius is compared with the radius
    /// limit only when the chain width exceeds the width limit.
    /// </summary>
    private static bool IsNodeInvalid(SupportNode node, NodeChain chain, LayerCollection layerCollection)
    {
      bool hasManyContacts = NodeContactsReader.GetContacts(node).Count > ConstantProvider.GetConstant(0);
      bool movesTooFar = ((NodeMotion.GetMotion(node).X > MotionLimitReader.GetLimit(layerCollection)) ? ConstantProvider.GetConstant(0) : ((NodeMotion.GetMotion(node).Y > MotionLimitReader.GetLimit(layerCollection)) ? 1 : 0)) != 0;
      bool tooThin = ((!(PathWidthGetter.GetWidth(chain) > WidthLimitReader.GetLimit(layerCollection))) ? ConstantProvider.GetConstant(3) : ((NodeRadiusReader.GetRadius(node) < RadiusLimitReader.GetLimit(layerCollection)) ? 1 : 0)) != 0;
      return hasManyContacts || movesTooFar || tooThin;
    }

    /// <summary>
    /// Finds the first and last disabled nodes, then rewrites the disabled state of the nodes
    /// between them. The range stops before last. Nothing changes when no disabled node is found or
    /// when the same index is both first and last.
    /// </summary>
    private static void TrimSupportRange(List<SupportNode> nodes)
    {
      int first = -1;
      int last = -1;
      int index = ConstantProvider.GetConstant(3);
      for (; index < nodes.Count; index += ConstantProvider.GetConstant(0))
      {
        if (NodeDisabledReader.IsDisabled(nodes[index]))
        {
          if (first < ConstantProvider.GetConstant(3))
          {
            first = index;
          }
          last = index;
        }
      }
      if (first < ConstantProvider.GetConstant(3) || last <= first)
      {
        return;
      }
      int current = first + ConstantProvider.GetConstant(0);
      while (current < last)
      {
        NodeDisabledWriter.SetDisabled(nodes[current], ConstantProvider.GetConstant(0) != 0);
        current += ConstantProvider.GetConstant(0);
      }
    }

    /// <summary>
    /// Adds a constant third coordinate. ConvertToPoint2D below drops it again.
    /// </summary>
    private static PointD ConvertToPointD(Point2D point)
    {
      return new PointD(PointXAccessor.GetX(ref point), PointYAccessor.GetY(ref point), ConstantProvider.NumericConstants(7));
    }

    private static Point2D ConvertToPoint2D(PointD point)
    {
      return new Point2D(PointXReader2.ReadX(ref point), PointYReader2.ReadY(ref point));
    }

    /// <summary>
    /// Scales each coordinate, truncates toward zero and converts to long in a checked context, so
    /// a value outside the long range throws OverflowException instead of wrapping. The result is
    /// converted back through DeltaConverter, which snaps both coordinates to the scaled integer
    /// grid.
    /// </summary>
    private static PointD RoundToGrid(PointD point)
    {
      long x = checked((long)Math.Truncate(PointXReader2.ReadX(ref point) * ConstantProvider.NumericConstants(9)));
      long y = checked((long)Math.Truncate(PointYReader2.ReadY(ref point) * ConstantProvider.NumericConstants(9)));
      return new PointD(DeltaConverter.ToMillimeters(x), DeltaConverter.ToMillimeters(y), ConstantProvider.NumericConstants(7));
    }

    /// <summary>
    /// Only nodesByBranch is walked, so a node that appears in several branch lists is counted once
    /// per list. The average motion covers only nodes whose motion length is above the threshold.
    /// </summary>
    private static BoundsInfo ComputeNodeStatistics(Dictionary<int, List<SupportNode>> nodesByLayer, Dictionary<int, List<SupportNode>> nodesByBranch)
    {
      int disabledCount = ConstantProvider.GetConstant(3);
      int withoutContacts = ConstantProvider.GetConstant(3);
      double motionSum = ConstantProvider.NumericConstants(7);
      int movingCount = ConstantProvider.GetConstant(3);
      foreach (List<SupportNode> nodes in nodesByBranch.Values)
      {
        foreach (SupportNode node in nodes)
        {
          if (NodeDisabledReader.IsDisabled(node))
          {
            disabledCount += ConstantProvider.GetConstant(0);
          }
          // Euclidean length of the motion vector. For example, a motion of (3, 4) gives 5.
          double motion = Math.Sqrt((double)(NodeMotion.GetMotion(node).X * NodeMotion.GetMotion(node).X + NodeMotion.GetMotion(node).Y * NodeMotion.GetMotion(node).Y));
          if (motion > ConstantProvider.NumericConstants(7))
          {
            motionSum += motion;
            movingCount += ConstantProvider.GetConstant(0);
          }
          if (NodeContactsReader.GetContacts(node).Count == 0)
          {
            withoutContacts += ConstantProvider.GetConstant(0);
          }
        }
      }
      BoundsInfo result = BoundsInfoFactory.Create();
      BoundsDisabledCountWriter.Set(result, disabledCount);
      BoundsContactlessCountWriter.Set(result, withoutContacts);
      // When no node moved past the threshold, a constant is returned instead of dividing by zero.
      BoundsAverageMotionWriter.Set(result, movingCount > ConstantProvider.GetConstant(3) ? motionSum / movingCount : ConstantProvider.NumericConstants(7));
      return result;
    }

    private static ConcurrentDictionary<(int, bool), List<PathsD>> ActiveCache
    {
      get
      {
        ConcurrentDictionary<(int, bool), List<PathsD>> cache = IntBoolPathsCacheAsync.Value;
        if (cache == null)
        {
          cache = IntBoolPathsCache;
        }
        return cache;
      }
    }

    /// <summary>
    /// When IntBoolPathsCacheAsync already holds a cache, a shared EmptyScope is returned, so a
    /// nested call does not create a second scope. Both branches return an IDisposable, so callers
    /// can use a using block either way.
    /// </summary>
    private static IDisposable EnterCacheScope()
    {
      if (IntBoolPathsCacheAsync.Value != null)
      {
        return EmptyScope.Instance;
      }
      return CacheScopeFactory.Create();
    }

    /// <summary>
    /// Stores the arguments in a struct state machine and starts it through AsyncTaskMethodBuilder.
    /// Work up to the first incomplete await runs on the caller's thread, and exceptions surface
    /// through the returned task. Both progress callbacks may be null.
    /// </summary>
    [AsyncStateMachine(typeof(DrawCirclesStateMachine))]
    public static Task<DrawCirclesResult> DrawCirclesAsync(SmoothNodesResult smoothNodesResult, List<SupportLayerData> layers, SessionSet sessionSet, CancellationToken token = default(CancellationToken), Action<int> progressCallback = null, Action<string, int, int> layerProgressCallback = null)
    {
      DrawCirclesStateMachine stateMachine = default(DrawCirclesStateMachine);
      stateMachine.Builder = AsyncTaskMethodBuilder<DrawCirclesResult>.Create();
      stateMachine.State = -1;
      stateMachine.DrawCirclesReportProgress = progressCallback;
      stateMachine.LayerProgress = layerProgressCallback;
      stateMachine.DrawCirclesCancelToken = token;
      stateMachine.Sessions = sessionSet;
      stateMachine.SmoothResult = smoothNodesResult;
      stateMachine.Layers = layers;
      stateMachine.Builder.Start(ref stateMachine);
      return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to this method and the evaluation of their
    /// arguments are dropped unless SLICING_DIAGNOSTICS is defined where the call is compiled.
    /// </summary>
    [Conditional("SLICING_DIAGNOSTICS")]
    private static void LogSlicingDiagnostic(string message)
    {
    }

    /// <summary>
    /// Passes CancellationToken.None, so this route can't be cancelled.
    /// </summary>
    private static void BuildTreeSupportCache(Dictionary<int, List<SupportNode>> nodesByLayer, List<SupportLayerData> layers, TreeSupportConfig config)
    {
      AvoidanceCachePopulator.Populate(nodesByLayer, layers, config, CancellationToken.None);
    }

    /// <summary>
    /// Builds a set of (layer, flag) keys and hands each distinct key to context.ProcessKey in
    /// parallel. Every layer of nodesByLayer gets a key. A node adds a key for its depth when that
    /// depth lies between a constant and layers.Count, and flagged nodes with a small depth offset
    /// add one more key for the other flag value.
    /// </summary>
    private static void PopulateAvoidanceCache(Dictionary<int, List<SupportNode>> nodesByLayer, List<SupportLayerData> layers, TreeSupportConfig config, CancellationToken token)
    {
      HashSet<(int, bool)> keys = default(HashSet<(int, bool)>);
      CollisionContext context = CollisionContextFactory.Create();
      context.ConfigCancelToken = token;
      context.Layers = layers;
      context.Config = config;
      context.ConfigCancelToken.ThrowIfCancellationRequested();
      // Clearing first removes entries from an earlier run whose keys are no longer needed.
      ActiveCacheAccessor.Get().Clear();
      // The HashSet drops duplicate keys, so each (layer, flag) pair is processed once even when
      // many nodes share a depth.
      keys = new HashSet<(int, bool)>();
      foreach (KeyValuePair<int, List<SupportNode>> entry in nodesByLayer)
      {
        context.ConfigCancelToken.ThrowIfCancellationRequested();
        keys.Add((entry.Key, ConstantProvider.GetConstant(3) != 0));
        foreach (SupportNode node in entry.Value)
        {
          context.ConfigCancelToken.ThrowIfCancellationRequested();
          if (NodeDepthCalculator.Calculate(node) < ConstantProvider.GetConstant(3))
          {
            continue;
          }
          if (NodeDepthCalculator.Calculate(node) >= context.Layers.Count)
          {
            continue;
          }
          keys.Add((NodeDepthCalculator.Calculate(node), ConstantProvider.GetConstant(3) != 0));
          if (NodeFlagReader.ReadFlag(node) && NodeDepthOffsetReader.Read(node) <= ConstantProvider.GetConstant(3))
          {
            keys.Add((NodeDepthCalculator.Calculate(node), ConstantProvider.GetConstant(0) != 0));
          }
        }
      }
      // Workers share one context at the same time. A cancelled token makes Parallel.ForEach throw
      // OperationCanceledException.
      Parallel.ForEach<(int, bool)>((IEnumerable<(int, bool)>)keys, new ParallelOptions
      {
        MaxDegreeOfParallelism = Environment.ProcessorCount,
        CancellationToken = context.ConfigCancelToken
      }, context.ProcessKey);
      context.ConfigCancelToken.ThrowIfCancellationRequested();
    }

    /// <summary>
    /// Same as ComputeLayerPolygons, but it can't be cancelled.
    /// </summary>
    private static List<List<List<ScaledPoint>>> GetLayerIslands(List<SupportLayerData> layers, int layerIndex, TreeSupportConfig config, bool useCollisionOffset)
    {
      return LayerPolygonsComputer.Compute(layers, layerIndex, config, useCollisionOffset, CancellationToken.None);
    }

    /// <summary>
    /// Returns the islands of one layer, grown by an offset, and unions them. With collision
    /// offset, the offset is the reach distance; otherwise it is the layer offset from config.
    /// Micro-layer islands replace the layer's own islands only when config enables them and their
    /// list and height list match in count. An index outside layers returns an empty list.
    /// </summary>
    private static List<List<List<ScaledPoint>>> ComputeLayerPolygons(List<SupportLayerData> layers, int layerIndex, TreeSupportConfig config, bool useCollisionOffset, CancellationToken token)
    {
      double reach = default(double);
      long reachOffset = default(long);
      long layerOffset = default(long);
      token.ThrowIfCancellationRequested();
      if (layerIndex < ConstantProvider.GetConstant(3) || layerIndex >= layers.Count)
      {
        return new List<List<List<ScaledPoint>>>();
      }
      SupportLayerData layer = layers[layerIndex];
      IReadOnlyList<List<List<List<ScaledPoint>>>> microLayers = ConfigLayerFlagReader.IsEnabled(config) ? LayerSource.GetIslands(layer) : null;
      IReadOnlyList<double> microHeights = ConfigLayerFlagReader.IsEnabled(config) ? ContourSource.GetHeights(layer) : null;
      bool useMicroLayers;
      if (microLayers != null && microHeights != null && microLayers.Count > ConstantProvider.GetConstant(3))
      {
        useMicroLayers = microLayers.Count == microHeights.Count;
      }
      else
      {
        useMicroLayers = ConstantProvider.GetConstant(3) != 0;
      }
      // In micro-layer mode, the start is the layer's own index clamped into the micro-layer
      // range, so a stale index can't read past the end.
      int startIndex = useMicroLayers ? Math.Clamp(LayerDataReader.GetIndex(layer), ConstantProvider.GetConstant(3), microLayers.Count - ConstantProvider.GetConstant(0)) : layerIndex;
      int endIndex = useMicroLayers ? microLayers.Count : layers.Count;
      reach = Math.Max(ConstantProvider.NumericConstants(7), SingletonHolder4037.GetDistance(config));
      reachOffset = SingletonHolder2087.ToScaled(reach);
      layerOffset = SingletonHolder2087.ToScaled(LayerOffsetReader.GetOffset(config, startIndex));
      long offset = useCollisionOffset ? reachOffset : layerOffset;
      List<List<List<ScaledPoint>>> baseIslands = useMicroLayers ? microLayers[startIndex] : SingletonHolder3867.GetIslands(layers[startIndex]);
      // Without an offset, the base islands are copied, so the AddRange below never grows the
      // layer's own list.
      List<List<List<ScaledPoint>>> result = offset > ConstantProvider.GetConstant(3) ? SingletonHolder1997.Offset(baseIslands, offset) : new List<List<List<ScaledPoint>>>((IEnumerable<List<List<ScaledPoint>>>)baseIslands);
      // Islands from later layers are added only when either config flag is set and the reach
      // exceeds constant 48.
      if (SingletonHolder2247.IsEnabled(config) || SingletonHolder2257.IsEnabled(config))
      {
        if (reach > ConstantProvider.NumericConstants(48))
        {
          double accumulatedHeight = ConstantProvider.NumericConstants(7);
          for (int index = startIndex + ConstantProvider.GetConstant(0); index < endIndex; index += ConstantProvider.GetConstant(0))
          {
            token.ThrowIfCancellationRequested();
            accumulatedHeight += useMicroLayers ? microHeights[index] : SingletonHolder2597.GetLayerHeight(layers, index);
            // Stops at the first layer whose added height passes reach plus the margin. That
            // layer's islands are not added.
            if (accumulatedHeight > reach + ConstantProvider.NumericConstants(48))
            {
              break;
            }
            List<List<List<ScaledPoint>>> islands = useMicroLayers ? microLayers[index] : SingletonHolder3867.GetIslands(layers[index]);
            // Null or empty layers add nothing, but their height still counts toward the stop
            // test.
            if (islands != null && islands.Count != 0)
            {
              List<List<List<ScaledPoint>>> offsetIslands = reachOffset > ConstantProvider.GetConstant(3) ? SingletonHolder1997.Offset(islands, reachOffset) : new List<List<List<ScaledPoint>>>((IEnumerable<List<List<ScaledPoint>>>)islands);
              result.AddRange((IEnumerable<List<List<ScaledPoint>>>)offsetIslands);
            }
          }
        }
      }
      token.ThrowIfCancellationRequested();
      // A result whose count is not above a constant skips the union and is returned as built.
      if (result.Count <= ConstantProvider.GetConstant(0))
      {
        return result;
      }
      return SingletonHolder1957.Union(result);
    }

    /// <summary>
    /// A missing key yields a new empty list, not null. Each call converts the cached PathsD into a
    /// fresh list.
    /// </summary>
    private static List<List<List<ScaledPoint>>> GetCachedPolygons(int layerIndex, bool withOffset = false)
    {
      if (!ActiveCacheAccessor.Get().TryGetValue((layerIndex, withOffset), out List<PathsD> paths))
      {
        return new List<List<List<ScaledPoint>>>();
      }
      return Enumerable.Select<PathsD, List<List<ScaledPoint>>>(paths, TreeGeometryConversion.ToIsland).ToList<List<List<ScaledPoint>>>();
    }

    /// <summary>
    /// Reads a property through reflection and converts it with Convert.ToInt32 and DeltaConverter.
    /// A missing property, a null value or any exception, such as a failed conversion, returns the
    /// same fallback constant.
    /// </summary>
    private static double TryGetLayerHeight(SupportLayerData layer)
    {
      try
      {
        PropertyInfo property = ReflectedPropertyFirst.Value;
        if (property == (PropertyInfo)null)
        {
          return ConstantProvider.NumericConstants(7);
        }
        object value = property.GetValue((object)layer);
        if (value == null)
        {
          return ConstantProvider.NumericConstants(7);
        }
        return DeltaConverter.ToMillimeters(Convert.ToInt32(value));
      }
      catch
      {
        return ConstantProvider.NumericConstants(7);
      }
    }
  }
}
