using System.Collections.Generic;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Minimum spanning tree over a layer's support points (Euclidean length), built with Prim's
    /// algorithm; the tree pieces walk it through AdjacentNodes to link each node to its
    /// neighbours.
    /// </summary>
    internal sealed class MinimumSpanningTree
    {
        private readonly Dictionary<Point2D, List<Point2D>> adjacency = new Dictionary<Point2D, List<Point2D>>();

        public MinimumSpanningTree(List<Point2D> points)
        {
            Nodes = new List<Point2D>();
            foreach (var point in points)
            {
                if (adjacency.ContainsKey(point))
                    continue;
                adjacency[point] = new List<Point2D>();
                Nodes.Add(point);
            }

            int count = Nodes.Count;
            if (count < 2)
                return;

            var inTree = new bool[count];
            var bestDistance = new long[count];
            var bestParent = new int[count];
            for (int i = 0; i < count; i++)
            {
                bestDistance[i] = long.MaxValue;
                bestParent[i] = -1;
            }

            bestDistance[0] = 0;
            for (int step = 0; step < count; step++)
            {
                int next = -1;
                for (int i = 0; i < count; i++)
                {
                    if (!inTree[i] && (next < 0 || bestDistance[i] < bestDistance[next]))
                        next = i;
                }

                inTree[next] = true;
                if (bestParent[next] >= 0)
                {
                    adjacency[Nodes[next]].Add(Nodes[bestParent[next]]);
                    adjacency[Nodes[bestParent[next]]].Add(Nodes[next]);
                }

                for (int i = 0; i < count; i++)
                {
                    if (inTree[i])
                        continue;
                    long distance = Nodes[next].DistanceSquaredMicrons(Nodes[i]);
                    if (distance < bestDistance[i])
                    {
                        bestDistance[i] = distance;
                        bestParent[i] = next;
                    }
                }
            }
        }

        /// <summary>The distinct points of the tree, in the order given.</summary>
        public List<Point2D> Nodes { get; }

        /// <summary>The points joined to the given one by a tree edge; empty for a point not in the tree.</summary>
        public List<Point2D> AdjacentNodes(Point2D point) =>
            adjacency.TryGetValue(point, out var neighbours) ? new List<Point2D>(neighbours) : new List<Point2D>();
    }

    internal static class MinimumSpanningTreeQuery
    {
        public static List<Point2D> GetAdjacentPoints(MinimumSpanningTree tree, Point2D point) => tree.AdjacentNodes(point);
    }

    /// <summary>Pairs the delegate cache's projections produce.</summary>
    internal readonly record struct Pair3<T1, T2>(T1 Item1, T2 Item2);

    internal readonly record struct Pair4<T1, T2>(T1 Item1, T2 Item2);

    /// <summary>The box ComputeOutcode clips a point against.</summary>
    internal struct BoundingBoxHolder
    {
        public Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox boundingBox;
    }
}
