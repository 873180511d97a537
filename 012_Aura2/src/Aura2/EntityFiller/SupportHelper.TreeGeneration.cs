/*
 * Builds one layer of tree-support geometry from a list of support nodes. Each node is handed, in
 * parallel, to a shared context that sorts its polygons into eight concurrent bags. The bags are
 * then merged by union, smoothed by an outward-then-inward offset, and cut against the layer's own
 * polygons and against each other. The result goes to a tree builder, and its output and the
 * remaining sets fill the returned layer record. Beside this path sit helpers that read a numeric
 * value from a layer by reflection, clamp a node's position, radius and velocity, build a circle
 * or square outline, and copy points into a path state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ClipperPair = System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>;
using ClipperTree = System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Tries three reflected properties in a fixed order and returns the first non-null value
    /// converted to double, so an earlier property wins even when later ones also hold values. If
    /// every property is missing or null, or any read or conversion throws, constant 29 is returned
    /// instead.
    /// </summary>
    private static double ReadLayerValue(SupportLayerData layer)
    {
        try
        {
            var pi = PrimaryValueProperty.Value;
            if (pi != null)
            {
                var v = pi.GetValue(layer);
                if (v != null) return Convert.ToDouble(v);
            }
            var pi2 = ReflectedPropertyThird.Value;
            if (pi2 != null)
            {
                var v2 = pi2.GetValue(layer);
                if (v2 != null) return Convert.ToDouble(v2);
            }
            var pi3 = FallbackValueProperty.Value;
            if (pi3 != null)
            {
                var v3 = pi3.GetValue(layer);
                if (v3 != null) return Convert.ToDouble(v3);
            }
            return ConstantProvider.NumericConstants(29);
        }
        catch
        {
            return ConstantProvider.NumericConstants(29);
        }
    }

    /// <summary>
    /// Returns true only if it changed the node; a null node returns false untouched. Position is
    /// clamped first, so the velocity limits below are computed from a position already in range.
    /// </summary>
    private static bool ConstrainNode(SupportHelper.SupportNode node)
    {
        if (node == null) return false;

        var stateModified = false;
        var min = ConstantProvider.LongConstants(9);
        var max = ConstantProvider.LongConstants(10);

        if (node.Position.X < min || node.Position.X > max ||
            node.Position.Y < min || node.Position.Y > max)
        {
            node.Position = new SupportHelper.Point2D(
                Math.Max(min, Math.Min(max, node.Position.X)),
                Math.Max(min, Math.Min(max, node.Position.Y)));
            stateModified = true;
        }

        // A radius at or below constant 7 or above constant 27 is replaced by that radius clamped
        // between constants 16 and 18.
        if (node.Radius <= ConstantProvider.NumericConstants(7) || node.Radius > ConstantProvider.NumericConstants(27))
        {
            node.Radius = Math.Max(ConstantProvider.NumericConstants(16), Math.Min(ConstantProvider.NumericConstants(18), node.Radius));
            stateModified = true;
        }

        // Velocity is shrunk so that one step keeps the position inside bounds. Example with
        // bounds -100 and 100: a node at X=90 with velocity X=30 gives limits -190 and 10, so
        // velocity X becomes 10 and X+velocity lands exactly on 100.
        if (node.Velocity.X != 0L || node.Velocity.Y != 0L)
        {
            long newX = node.Position.X + node.Velocity.X;
            long newY = node.Position.Y + node.Velocity.Y;

            if (newX < min || newX > max ||
                newY < min || newY > max)
            {
                // Clamp velocity to stay within bounds
                node.Velocity = new SupportHelper.Point2D(
                    Math.Max(min - node.Position.X, Math.Min(max - node.Position.X, node.Velocity.X)),
                    Math.Max(min - node.Position.Y, Math.Min(max - node.Position.Y, node.Velocity.Y)));
                stateModified = true;
            }
        }

        return stateModified;
    }

    /// <summary>
    /// With aliasingOff it returns the four corners of an axis-aligned square of half-side r, and
    /// the segment count and offset angle have no effect. Otherwise it samples polySegmentCount
    /// points on the circle, spaced by constant 5 divided by the count and starting at offsetAngle.
    /// An invalid radius, a radius above the coordinate limit, or too few points throws.
    /// </summary>
    private static List<Aura2.Geometry.ScaledPoint> BuildCirclePoints(double radius, int polySegmentCount, bool aliasingOff, double offsetAngle)
    {
        try
        {
            if (radius <= ConstantProvider.NumericConstants(7) || radius > ConstantProvider.NumericConstants(27))
            {
                throw new ArgumentException($"{StringTable.GetFormatString(33378)}{radius}");
            }

            // An out-of-range segment count is not rejected but replaced: by constant 12 when
            // aliasing is off, otherwise by constant 89.
            if (polySegmentCount < ConstantProvider.GetConstant(12) || polySegmentCount > ConstantProvider.GetConstant(214))
            {
                polySegmentCount = aliasingOff ? ConstantProvider.GetConstant(12) : ConstantProvider.GetConstant(89);
            }

            // The cast truncates the micron value toward zero, so sub-micron parts of the radius
            // are dropped.
            var scaledRadius = (long)MicronConverter.ToMicrons(radius);
            var limit = ConstantProvider.LongConstants(10);

            if (scaledRadius > limit)
            {
                throw new ArgumentException($"{StringTable.GetFormatString(36278)}{scaledRadius}{StringTable.GetFormatString(33363)}");
            }

            var points = new List<Aura2.Geometry.ScaledPoint>();

            if (aliasingOff)
            {
                // Simple square
                points.Add(new Aura2.Geometry.ScaledPoint(-scaledRadius, -scaledRadius, 0));
                points.Add(new Aura2.Geometry.ScaledPoint(scaledRadius, -scaledRadius, 0));
                points.Add(new Aura2.Geometry.ScaledPoint(scaledRadius, scaledRadius, 0));
                points.Add(new Aura2.Geometry.ScaledPoint(-scaledRadius, scaledRadius, 0));
            }
            else
            {
                var angleStep = ConstantProvider.NumericConstants(5) / polySegmentCount;

                for (var i = 0; i < polySegmentCount; i++)
                {
                    var angle = i * angleStep + offsetAngle;
                    // Each coordinate is truncated toward zero. For example, r=1000 at an angle
                    // whose cosine is 0.9999 gives x=999, not 1000.
                    var x = (long)(scaledRadius * Math.Cos(angle));
                    var y = (long)(scaledRadius * Math.Sin(angle));

                    if (Math.Abs(x) > limit || Math.Abs(y) > limit)
                        continue;

                    points.Add(new Aura2.Geometry.ScaledPoint(x, y, 0));
                }
            }

            // Constant 8 is the minimum number of points that a valid outline must have.
            if (points.Count < ConstantProvider.GetConstant(8))
            {
                throw new Exception($"{StringTable.GetFormatString(36263)}{points.Count}");
            }

            return points;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Copies the X and Y of each point into a new Point2D list and drops Z. Offset is the diameter
    /// converted to microns and truncated to long, and Count is the input point count.
    /// </summary>
    private static PathState CreateLayer(List<Aura2.Geometry.ScaledPoint> points, double diameter, bool flag)
    {
        var layer = new PathState
        {
            Diameter = diameter,
            Offset = (long)MicronConverter.ToMicrons(diameter),
            Flag = flag,
            Count = points.Count,
            Points = new List<SupportHelper.Point2D>()
        };
        foreach (var point in points)
        {
            layer.Points.Add(new SupportHelper.Point2D(point.X, point.Y));
        }
        return layer;
    }

    /// <summary>
    /// Runs the token-aware version with CancellationToken.None, so this call cannot be cancelled.
    /// </summary>
    private static LayerData2 GenerateTree(
        List<SupportHelper.SupportNode> nodes,
        SupportLayerData layer,
        List<SupportLayerData> layers,
        PathState state,
        SupportHelper.TreeSupportConfig config,
        int layerIndex,
        bool aliasingOff)
    {
        return GenerateTreeWithToken(nodes, layer, layers, state, config, layerIndex, aliasingOff, CancellationToken.None);
    }

    /// <summary>
    /// Cancellation is checked between the expensive steps. An OperationCanceledException from
    /// these checks or from the parallel loop leaves the method without a result.
    /// </summary>
    private static LayerData2 GenerateTreeWithToken(
        List<SupportHelper.SupportNode> nodes,
        SupportLayerData layer,
        List<SupportLayerData> layers,
        PathState state,
        SupportHelper.TreeSupportConfig config,
        int layerIndex,
        bool aliasingOff,
        CancellationToken token)
    {
        // The context carries the token, the path state and the config to context.Apply. Apply
        // runs on many threads at once, so the eight bags are concurrent collections.
        var context = new PolygonBagContext();
        context.Token = token;
        context.PolygonPlanner = state;
        context.Config = config;
        context.Token.ThrowIfCancellationRequested();

        context.PolygonBagG = new ConcurrentBag<ClipperPair>();
        context.PolygonBagH = new ConcurrentBag<ClipperPair>();
        context.PolygonBagF = new ConcurrentBag<ClipperPair>();
        context.PolygonBagD = new ConcurrentBag<ClipperPair>();
        context.PolygonBagE = new ConcurrentBag<ClipperPair>();
        context.PolygonBagC = new ConcurrentBag<ClipperPair>();
        context.PolygonBagB = new ConcurrentBag<ClipperPair>();
        context.PolygonBagA = new ConcurrentBag<ClipperPair>();

        // Parallel.ForEach throws OperationCanceledException if the token fires during the loop.
        // The check after it catches a cancellation that arrives just as the loop ends.
        Parallel.ForEach<SupportHelper.SupportNode>(nodes, new ParallelOptions
        {
            MaxDegreeOfParallelism = Environment.ProcessorCount,
            CancellationToken = context.Token
        }, context.Apply);
        context.Token.ThrowIfCancellationRequested();

        // Enumeration order of a ConcurrentBag is not defined, so each bag is only used through
        // Union and never by position.
        var bagG = context.PolygonBagG.ToList();
        var bagH = context.PolygonBagH.ToList();

        var bagE = context.PolygonBagE.ToList();
        var bagC = context.PolygonBagC.ToList();
        var bagB = context.PolygonBagB.ToList();
        var bagA = context.PolygonBagA.ToList();
        var layerPolygons = LayerCounter.GetPolygons(layerIndex, false);
        var branches = SingletonHolder1957.Union(bagG);
        context.Token.ThrowIfCancellationRequested();
        var supportAreas = SingletonHolder1957.Union(bagE);
        context.Token.ThrowIfCancellationRequested();

        var anchors = SingletonHolder1957.Union(bagC);
        context.Token.ThrowIfCancellationRequested();

        var leaves = SingletonHolder1957.Union(bagB);
        context.Token.ThrowIfCancellationRequested();

        // The merged H set is kept on the context because it is trimmed repeatedly below and
        // finally returned as Tree.
        context.MergedBagH = SingletonHolder1957.Union(bagH);
        var fillAreas = SingletonHolder1957.Union(context.PolygonBagF.ToList());

        var interfaceAreas = SingletonHolder1957.Union(context.PolygonBagD.ToList());
        context.MergedBagA = SingletonHolder1957.Union(bagA);

        context.Token.ThrowIfCancellationRequested();
        // When spacing is positive, an offset out by spacing and then back in closes gaps narrower
        // than about twice the spacing. Branches and leaves are not smoothed this way.
        var spacing = SingletonHolder2087.ToScaled(SingletonHolder2077.GetSpacing(context.Config));

        if (spacing > 0)
        {
            if (supportAreas.Count > 0)
                supportAreas = SingletonHolder1997.Offset(SingletonHolder1997.Offset(supportAreas, spacing), -spacing);
            if (anchors.Count > 0)
                anchors = SingletonHolder1997.Offset(SingletonHolder1997.Offset(anchors, spacing), -spacing);
            if (fillAreas.Count > 0)
                fillAreas = SingletonHolder1997.Offset(SingletonHolder1997.Offset(fillAreas, spacing), -spacing);
            if (interfaceAreas.Count > 0)
                interfaceAreas = SingletonHolder1997.Offset(SingletonHolder1997.Offset(interfaceAreas, spacing), -spacing);
        }

        // Layer polygons are removed from branches, support areas, anchors and the H set. Leaves,
        // fill areas and interface areas keep any overlap with them.
        if (layerPolygons.Count > 0)
        {
            context.Token.ThrowIfCancellationRequested();
            if (branches.Count > 0)
                branches = SingletonHolder2007.Difference(branches, layerPolygons, ConstantProvider.GetConstant(2), true);
            if (supportAreas.Count > 0)
                supportAreas = SingletonHolder2007.Difference(supportAreas, layerPolygons, ConstantProvider.GetConstant(2), true);
            if (anchors.Count > 0)
                anchors = SingletonHolder2007.Difference(anchors, layerPolygons, ConstantProvider.GetConstant(2), true);
            if (context.MergedBagH.Count > 0)
                context.MergedBagH = SingletonHolder2007.Difference(context.MergedBagH, layerPolygons, ConstantProvider.GetConstant(2), true);
        }

        // After this step, anchors and support areas no longer overlap.
        if (anchors.Count > 0 && supportAreas.Count > 0)
        {
            anchors = SingletonHolder2007.Difference(anchors, supportAreas, ConstantProvider.GetConstant(2), true);
        }

        // Branches and the H set give up any area already taken by anchors, support areas or
        // leaves. These three are merged once so the union is reused for both differences.
        if (branches.Count > 0)
        {
            var occupied = new ClipperTree();
            occupied.AddRange(anchors);
            occupied.AddRange(supportAreas);
            occupied.AddRange(leaves);
            if (occupied.Count > 0)
            {
                var mergedOccupied = SingletonHolder1957.Union(occupied);
                branches = SingletonHolder2007.Difference(branches, mergedOccupied, ConstantProvider.GetConstant(2), true);
                if (context.MergedBagH.Count > 0)
                    context.MergedBagH = SingletonHolder2007.Difference(context.MergedBagH, mergedOccupied, ConstantProvider.GetConstant(2), true);
            }
        }

        // Item1 replaces the branches and Item2 becomes Height. The outline is combined from the H
        // set before the new branches are added to it, so combinedOutline does not contain them.
        var built = TreeBuilder2.Build(branches, layers, layerIndex, context.Config, context.Token);
        var combinedOutline = ListCombiner.Combine(context.MergedBagH, built.Item2);
        branches = built.Item1;
        context.MergedBagH = ListCombiner.Combine(context.MergedBagH, branches);
        // Branches that pass context.Apply as a predicate are copied into polylines. Flag reports
        // whether at least one remained.
        var treeLayers = branches.Where(context.Apply).Select(DelegateCache2.Instance.CopyAllPolylines).ToList();

        // Outline is the union of fill areas clipped to support areas, interface areas clipped to
        // anchors, and the H-plus-height outline. Bounds receives the layer index.
        return new LayerData2
        {
            Branches = branches,
            Tree = context.MergedBagH,
            Outline = SingletonHolder1957.Union(Holder1972.IntersectArea(fillAreas, supportAreas)
                .Concat(Holder1972.IntersectArea(interfaceAreas, anchors))
                .Concat(combinedOutline)
                .ToList()),
            Layers = treeLayers,
            Motion = supportAreas,
            Anchor = anchors,
            Leaf = leaves,
            Height = built.Item2,
            Bounds = layerIndex,
            Flag = treeLayers.Count > 0
        };
    }
}
