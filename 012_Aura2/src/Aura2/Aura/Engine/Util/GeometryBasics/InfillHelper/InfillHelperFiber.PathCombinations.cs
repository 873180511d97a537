/*
 * Chooses which connected runs of infill nodes become long paths and which nodes' segments are
 * left over. Nodes are deduplicated and numbered by list index, paths are grown from each tail
 * node, and each path that is long enough becomes a Combination of node indices mapped to that
 * path. Parts of those combinations from GetCorrectParts, and single nodes that are long enough,
 * are added as further candidates. Candidate groups from GetSortedOutCombinations are scored by
 * total node length, the winning group's paths are trimmed to the nodes they cover, and nodes
 * outside that group return their segments. The shared cancellationToken is checked at nearly
 * every loop step, so cancellation surfaces as OperationCanceledException mid-search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperFiber
{
    public (List<List<PathNode>>, List<Segment>) GetPathsAndSubstitutions(
        List<InfillNode> nodes,
        int sufficientPathLength,
        int lineSpacing)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Deduplication must come before numbering, because every Combination stores indices into
        // this list, and GetBestPaths and GetNotEnoughLengthLines index the same deduplicated
        // list.
        RemoveDuplicateNodes(ref nodes);

        foreach (var node in nodes)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var sum = node.Segments.Sum(x => x.Length);
            node.PathLength = sum;
        }

        // Maps each node to (index in nodes, total segment length); Item2 equals the PathLength
        // set above and is the value that scoring sums.
        var nodeNumbers = new Dictionary<InfillNode, (int, int)>();
        for (var i = 0; i < nodes.Count; i++)
            nodeNumbers.Add(nodes[i], (i, nodes[i].Segments.Sum(x => x.Length)));

        var tails = FindTails(nodes);

        var allPaths = new List<List<PathNode>>();
        foreach (var tail in tails)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var pathNode = new PathNode();
            pathNode.AddNode(tail);
            allPaths.AddRange(FindAllPaths(null, pathNode));
        }

        var combinationToPaths =
            CreateDictCombinationToPath(nodes, sufficientPathLength, lineSpacing, allPaths, nodeNumbers);
        // Combinations with more nodes come first before they are grouped.
        var bestCombinations = combinationToPaths.Keys.OrderByDescending(x => x.Count).ToList();
        var bestLongCombinations = GetSortedOutCombinations(bestCombinations);

        var bestCombination = GetBestLongCombination(nodes, bestLongCombinations, nodeNumbers);
        var bestPaths = GetBestPaths(nodes, bestCombination, combinationToPaths);
        var notEnoughLengthLines = GetNotEnoughLengthLines(nodes, bestCombination);

        return (bestPaths, notEnoughLengthLines);
    }

    /// <summary>
    /// Scores each group by summing node lengths over all its combinations and keeps the highest;
    /// on a tie the group with fewer combinations wins, and among equal counts the earlier group
    /// stays. Example: groups totalling 120 with 3 combinations and 120 with 2 give the second.
    /// Because max starts at 0 and the initial list has count 0, a group totalling 0 never replaces
    /// it, so input with no positive group returns an empty list.
    /// </summary>
    public List<Combination> GetBestLongCombination(List<InfillNode> nodes,
        List<List<Combination>> bestCombinations, Dictionary<InfillNode, (int, int)> nodeNumbers)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var max = 0;
        var bestCombination = new List<Combination>();

        foreach (var combination in bestCombinations)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var sum = 0;
            foreach (var combinations in combination)
            {
                cancellationToken.ThrowIfCancellationRequested();
                foreach (var number in combinations)
                    sum += nodeNumbers[nodes[number]].Item2;
            }

            if (max > sum) continue;
            if (max < sum)
            {
                max = sum;
                bestCombination = combination;
            }
            else
            {
                if (combination.Count < bestCombination.Count) bestCombination = combination;
            }
        }

        return bestCombination;
    }

    /// <summary>
    /// Paths flagged false are returned whole. Flagged paths were stored for a part of a longer
    /// path, so they are cut down. Indices of path nodes whose node is the part's first or last
    /// node are collected, up to five. The nodes from the lowest to the highest of these indices
    /// are then copied into fresh PathNodes that keep Connection and Substitution. The path must
    /// contain one of those nodes, otherwise First on the empty index list throws.
    /// </summary>
    public List<List<PathNode>> GetBestPaths(List<InfillNode> nodes, List<Combination> bestLongCombination,
        Dictionary<Combination, (List<PathNode>, bool)> combinationToPaths)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var newBestLongPaths = new List<List<PathNode>>();
        foreach (var c in bestLongCombination)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var tuple = combinationToPaths[c];
            var path = tuple.Item1;
            // False marks a whole path or a single-node path, used as is.
            if (tuple.Item2 == false)
            {
                newBestLongPaths.Add(path);
                continue;
            }

            var intersection = new List<int>();
            var first = nodes[c.First()];
            var last = nodes[c.Last()];
            for (var i = 0; i < path.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var p = path[i];
                if (!p.LastNode().Equals(first) && !p.LastNode().Equals(last)) continue;
                intersection.Add(i);
                // Stops at the fifth match, so the copied range ends there even if later nodes
                // also match.
                if (intersection.Count == 5) break;
            }

            intersection = intersection.OrderBy(x => x).ToList();
            var newBestLongPath = new List<PathNode>();
            for (var i = intersection.First(); i <= intersection.Last(); i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var node = new PathNode();
                node.AddNode(path[i].LastNode());
                node.Connection = path[i].Connection;
                node.Substitution = path[i].Substitution;
                newBestLongPath.Add(node);
            }

            newBestLongPaths.Add(newBestLongPath);
        }

        return newBestLongPaths;
    }

    /// <summary>
    /// Builds the candidate set in three layers: whole paths, then parts of those paths, then
    /// single nodes whose own length reaches sufficientPathLength, each mapped to a one-node path.
    /// Dictionary.Add throws ArgumentException if the single-node layer produces a key already
    /// present.
    /// </summary>
    public Dictionary<Combination, (List<PathNode>, bool)> CreateDictCombinationToPath(List<InfillNode> nodes,
        int sufficientPathLength, int lineSpacing, List<List<PathNode>> allPaths,
        Dictionary<InfillNode, (int, int)> nodeNumbers)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var combinationToPaths =
            CreateDictCombinationToPath(sufficientPathLength, lineSpacing, allPaths, nodeNumbers);

        foreach (var pair in CreateDictAdditionCombinationToPath(nodes, sufficientPathLength, combinationToPaths))
        {
            cancellationToken.ThrowIfCancellationRequested();
            combinationToPaths.Add(pair.Key, pair.Value);
        }

        foreach (var node in nodes)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var path = new List<PathNode>();
            var pathNode = new PathNode();
            pathNode.AddNode(node);
            pathNode.HasSubstitution = true;
            path.Add(pathNode);
            // Short nodes get no candidate of their own and end up among the leftover segments
            // unless a longer combination covers them.
            if (nodeNumbers[node].Item2 < sufficientPathLength) continue;
            var comb = new Combination();
            comb.Add(nodeNumbers[node].Item1);
            combinationToPaths.Add(comb, (path, false));
        }

        return combinationToPaths;
    }

    /// <summary>
    /// Takes the parts of each existing combination from GetCorrectParts and keeps those whose
    /// summed PathLength reaches sufficientPathLength and that are not yet a key in either
    /// dictionary. Each kept part maps to its parent's full path with flag true, so GetBestPaths
    /// trims it later, and the first parent seen wins for a repeated part. Unlike the whole-path
    /// overload, this length adds no lineSpacing. Example: part [2,3] with lengths 40 and 25 and
    /// threshold 60 totals 65 and is kept.
    /// </summary>
    public Dictionary<Combination, (List<PathNode>, bool)> CreateDictAdditionCombinationToPath(List<InfillNode> nodes,
        int sufficientPathLength, Dictionary<Combination, (List<PathNode>, bool)> combinationToPaths)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var newCombinationToPaths = new Dictionary<Combination, (List<PathNode>, bool)>();
        foreach (var pair in combinationToPaths)
        {
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var combination in GetCorrectParts(pair.Key))
            {
                var combinationLen = 0;
                cancellationToken.ThrowIfCancellationRequested();
                foreach (var num in combination) combinationLen += nodes[num].PathLength;
                if (combinationLen < sufficientPathLength) continue;
                if (combinationToPaths.ContainsKey(combination) || newCombinationToPaths.ContainsKey(combination))
                    continue;
                newCombinationToPaths.Add(combination, (pair.Value.Item1, true));
            }
        }

        return newCombinationToPaths;
    }

    /// <summary>
    /// Turns each path into the ordered indices of its nodes. Its length is the sum of the node
    /// lengths plus lineSpacing for each gap between a node's segments. Example: a node with three
    /// segments of 10 and lineSpacing 2 adds 30 + 2*2 = 34. Paths under sufficientPathLength are
    /// dropped, and when two paths give an equal combination the first is kept.
    /// </summary>
    public Dictionary<Combination, (List<PathNode>, bool)> CreateDictCombinationToPath(int sufficientPathLength,
        int lineSpacing, List<List<PathNode>> allPaths, Dictionary<InfillNode, (int, int)> nodeNumbers)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var combinationToPaths = new Dictionary<Combination, (List<PathNode>, bool)>();
        foreach (var pathList in allPaths)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var combination = new Combination();
            var len = 0;
            foreach (var node in pathList)
            {
                cancellationToken.ThrowIfCancellationRequested();
                combination.Add(nodeNumbers[node.LastNode()].Item1);
                len += nodeNumbers[node.LastNode()].Item2;
                len += (node.LastNode().Segments.Count - 1) * lineSpacing;
            }

            if (len < sufficientPathLength) continue;
            if (combinationToPaths.ContainsKey(combination)) continue;
            combinationToPaths.Add(combination, (pathList, false));
        }

        return combinationToPaths;
    }

    /// <summary>
    /// Tails are nodes with a LeftRight link and no UpDown link; path search starts only from
    /// these.
    /// </summary>
    public List<InfillNode> FindTails(List<InfillNode> nodes)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return nodes.Where(x => x.LeftRight != null).ToList().Where(x => x.UpDown == null).ToList();
    }

    /// <summary>
    /// Returns, in node order, the segments of every node whose index appears in no combination of
    /// the chosen group. With an empty group, every node's segments are returned.
    /// </summary>
    public List<Segment> GetNotEnoughLengthLines(List<InfillNode> nodes,
        List<Combination> bestLongCombination)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var list = new List<int>();
        for (var i = 0; i < nodes.Count; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var isInCombination = false;
            foreach (var combinations in bestLongCombination)
            {
                cancellationToken.ThrowIfCancellationRequested();
                foreach (var number in combinations)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (i == number)
                    {
                        isInCombination = true;
                        // This break leaves only the innermost loop; the loop over combinations
                        // keeps running, but isInCombination stays true.
                        break;
                    }

                    if (isInCombination) break;
                }
            }

            if (isInCombination) continue;
            list.Add(i);
        }

        var result = new List<Segment>();
        foreach (var i in list)
        {
            cancellationToken.ThrowIfCancellationRequested();
            result.AddRange(nodes[i].Segments);
        }

        return result;
    }
}
