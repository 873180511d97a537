/*
 * Orders infill chain nodes into a single path and scores, emits and measures that path.
 * TraverseChainCost walks the nodes greedily and only sums a cost. BuildChains builds the same
 * kind of walk with random choices and returns it as a ContourLoop list for ComputeChainCost to
 * score and EmitSegments to turn into extruded segments. Both walks copy the caller's node list
 * and degree array, so neither input is changed. They keep a pool of nodes still to visit, lower
 * neighbour degrees as each node is taken, and set a taken node's degree to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        private static double TraverseChainCost(IReadOnlyList<ChainNode> a, IReadOnlyList<ChainNode> b, IReadOnlyList<int> c, InfillContext d)
        {
            // Starts from the last node in b with orientation false, then repeatedly moves to the
            // best-quality open neighbour. If no neighbour is open, it jumps to any node left in
            // the pool, and each step adds node cost plus connecting edge cost.
            InfillDegreeState e = new InfillDegreeState();
            List<ChainNode> i = b.ToList();
            e.Degrees = c.ToArray();
            ChainNode l = i[^1];
            i.RemoveAt(i.Count - 1);
            e.Degrees[l.Index] -= 1;
            bool o = false;
            double p = NodeCost(l, o);
            while (i.Count > 0 || l.Neighbors.Count > 0)
            {
                // The open-node filter is created once and reused on every pass.
                e.OpenFilter ??= new Func<ChainNode, bool>(e.IsOpen);
                List<ChainNode> q = l.Neighbors.Where(e.OpenFilter).ToList();
                bool r = q.Count == 0;
                if (r)
                    q = i.ToList();
                if (q.Count == 0)
                    break;
                (ChainNode, bool) s = SelectNeighbor(l, o, q, d);
                foreach (ChainNode x in l.Neighbors)
                {
                    // A neighbour whose degree drops to one joins the pool so it can still be
                    // reached later by a jump; the chosen node is left out.
                    int y = --e.Degrees[x.Index];
                    if (y == 1 && x != s.Item1)
                        i.Add(x);
                }

                // Only a jump takes the node from the pool, because a neighbour picked directly
                // was never added there.
                if (r)
                    RemoveNode(i, s.Item1);
                p += NodeCost(s.Item1, s.Item2) + CreateEdge(d, l, o, s.Item1, s.Item2).Cost;
                l = s.Item1;
                o = s.Item2;
                e.Degrees[l.Index] = 0;
            }

            return p;
        }

        private static List<ContourLoop> BuildChains(IReadOnlyList<ChainNode> a, IReadOnlyList<ChainNode> b, IReadOnlyList<int> c, InfillContext d, MersenneTwister e)
        {
            List<ChainNode> i = b.ToList();
            int[] l = c.ToArray();
            // The start index is a random draw modulo the pool size, and the start orientation
            // also comes from a random draw.
            int o = (int)(e.NextULong() % (ulong)i.Count);
            List<ContourLoop> p = new List<ContourLoop>();
            p.Add(new ContourLoop { Node = i[o], Reversed = e.NextULong() > (ulong)ConstantProvider.LongConstants(0) });
            // Swap-remove: the last entry overwrites the chosen slot, so the pool's order is not
            // kept.
            i[o] = i[i.Count - 1];
            i.RemoveAt(i.Count - 1);
            l[p[^1].Node.Index] -= 1;
            while (i.Count > 0 || p[^1].Node.Neighbors.Count > 0)
            {
                ChainNode q = p[^1].Node;
                bool r = p[^1].Reversed;
                List<ChainNode> s = new List<ChainNode>();
                foreach (ChainNode x in q.Neighbors)
                {
                    // Neighbours whose degree falls to one become the only candidates; when there
                    // are none, the whole remaining pool is searched.
                    if (--l[x.Index] == 1)
                        s.Add(x);
                }

                List<ChainNode> @is = s.Count > 0 ? s : i;
                if (@is.Count == 0)
                    break;
                List<(ChainNode, bool, InfillEdge, double)> t = new List<(ChainNode, bool, InfillEdge, double)>();
                foreach (ChainNode @as in @is)
                {
                    for (int by = 0; by < 2; by++)
                    {
                        bool ct = by > 0;
                        InfillEdge @do = CreateEdge(d, q, r, @as, ct);
                        // Each candidate is tried in both orientations and scored as Weight times
                        // Quality squared, so quality counts more than weight. For example, weight
                        // 2 with quality 0.5 scores 0.5, while weight 1 with quality 1 scores 1.
                        t.Add((@as, ct, @do, @do.Weight * @do.Quality * @do.Quality));
                    }
                }

                (ChainNode, bool, InfillEdge, double) w = PickBestEdge(t, e);
                foreach (ChainNode dx in s)
                {
                    if (dx != w.Item1)
                    {
                        // Candidates that were passed over stay reachable through the pool, and
                        // the Contains check prevents duplicates.
                        if (!i.Contains(dx))
                            i.Add(dx);
                    }
                }

                if (s.Count == 0)
                    RemoveNode(i, w.Item1);
                // Blends the chosen edge's weight with the context penalty, which changes that
                // edge's score in later picks.
                w.Item3.Weight = ConstantProvider.NumericConstants(87) * w.Item3.Weight + ConstantProvider.NumericConstants(76) * d.Penalty;
                p.Add(new ContourLoop { Node = w.Item1, Reversed = w.Item2 });
                l[w.Item1.Index] = 0;
            }

            return p;
        }

        private static (ChainNode, bool, InfillEdge, double) PickBestEdge(IReadOnlyList<(ChainNode, bool, InfillEdge, double)> a, MersenneTwister b)
        {
            // A scaled random draw decides between a greedy pick and weighted sampling. In the
            // greedy pick, ties keep the earlier entry. Callers always pass at least two entries,
            // one per orientation.
            if ((b.NextULong() / ConstantProvider.NumericConstants(145)) < ConstantProvider.NumericConstants(87))
            {
                int e = 0;
                for (int i = 1; i < a.Count; i++)
                {
                    if (a[i].Item4 > a[e].Item4)
                        e = i;
                }

                return a[e];
            }

            double c = a.Sum(static (a) => a.Item4);
            // Roulette sampling: each entry's share of the total score is its chance of being
            // picked. With scores 1, 3 and a draw giving 2, the first entry leaves 1, the second
            // brings it to -2, and the second entry is returned.
            double d = (b.NextULong() / ConstantProvider.NumericConstants(145)) * c;
            foreach ((ChainNode, bool, InfillEdge, double) l in a)
            {
                d -= l.Item4;
                if (d <= 0)
                    return l;
            }

            // Reached only when rounding leaves a positive remainder.
            return a[^1];
        }

        private static (ChainNode, bool) SelectNeighbor(ChainNode a, bool b, IReadOnlyList<ChainNode> c, InfillContext d)
        {
            bool i = false;
            // Only a quality strictly above this starting value can win, and ties keep the earlier
            // candidate. If nothing beats it, the node comes back null with orientation false.
            double l = ConstantProvider.NumericConstants(106);
            ChainNode e = null;
            foreach (ChainNode o in c)
            {
                for (int q = 0; q < 2; q++)
                {
                    bool r = q > 0;
                    double s = CreateEdge(d, a, b, o, r).Quality;
                    if (s > l)
                    {
                        i = r;
                        e = o;
                        l = s;
                    }
                }
            }

            return (e, i);
        }

        private static double ComputeChainCost(IReadOnlyList<ContourLoop> a, InfillContext b)
        {
            // Empty input costs 0. No edge joins the last loop back to the first.
            double c = 0.0;
            for (int d = 0; d < a.Count; d++)
            {
                c += NodeCost(a[d].Node, a[d].Reversed);
                if (d + 1 < a.Count)
                    c += CreateEdge(b, a[d].Node, a[d].Reversed, a[d + 1].Node, a[d + 1].Reversed).Cost;
            }

            return c;
        }

        private void EmitSegments(IReadOnlyList<ContourLoop> a, ScaledPoint b, ICollection<List<Segment>> c)
        {
            ScaledPoint q = default;
            ScaledPoint r = default;
            ScaledPoint s = default;
            ScaledPoint t = default;
            foreach (ContourLoop z in a)
            {
                // Points inside a node alternate direction, which gives a back-and-forth pass. A
                // non-reversed node starts from End toward Start.
                bool e = !z.Reversed;
                foreach (ChainPoint l in z.Node.Points)
                {
                    PointD o = e ? l.End : l.Start;
                    PointD p = e ? l.Start : l.End;
                    q = ToScaled(o);
                    r = ToScaled(p);
                    s = new ScaledPoint(q.X + b.X, q.Y + b.Y, 0);
                    t = new ScaledPoint(r.X + b.X, r.Y + b.Y, 0);
                    // Zero-length segments are skipped. Each segment is added as its own
                    // one-element list.
                    if (s != t)
                    {
                        c.Add(new List<Segment>
                        {
                            new Segment(s, t) { IsExtruded = true }
                        });
                    }

                    e = !e;
                }
            }
        }

        private static void AdjustNodeSplit(ChainNode a)
        {
            double b = ComputeRunLength(a.Points, false);
            double c = ComputeRunLength(a.Points, true);
            // The difference between the two orientations' travel distances goes into one field
            // and the other is set to zero. Equal lengths leave both at zero.
            if (b > c)
            {
                a.ForwardExcess = b - c;
                a.ReverseExcess = 0;
            }
            else
            {
                a.ForwardExcess = 0;
                a.ReverseExcess = c - b;
            }
        }

        private static double ComputeRunLength(IReadOnlyList<ChainPoint> a, bool b)
        {
            double d = 0.0;
            PointD e = default;
            bool i = false;
            // With b false, the first point is run End to Start, the same way EmitSegments runs a
            // non-reversed node.
            bool c = !b;
            foreach (ChainPoint l in a)
            {
                PointD o = c ? l.End : l.Start;
                PointD p = c ? l.Start : l.End;
                // Sums only the moves between points, from each exit to the next entry. For two
                // points, the forward run measures from the first point's Start to the second
                // point's Start.
                if (i)
                    d += EuclideanDistance(e, o);
                e = p;
                i = true;
                c = !c;
            }

            return d;
        }

        private static double EuclideanDistance(PointD a, PointD b)
        {
            double i = b.X - a.X;
            double l = b.Y - a.Y;
            return Math.Sqrt(i * i + l * l);
        }

        private static void AddUnique(ICollection<ChainNode> a, ChainNode b)
        {
            if (!a.Contains(b))
                a.Add(b);
        }

        private static void RemoveNode(IList<ChainNode> a, ChainNode b)
        {
            // b must be present: IndexOf returns -1 otherwise and the indexer throws.
            int c = a.IndexOf(b);
            a[c] = a[a.Count - 1];
            a.RemoveAt(a.Count - 1);
        }
    }
}
