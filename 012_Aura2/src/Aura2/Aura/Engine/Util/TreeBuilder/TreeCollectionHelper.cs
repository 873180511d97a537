/*
 * Places an inset into a forest of fiber contour trees by finding, in each tree, the first node on
 * level depth - 1 whose polygon contains the inset. With no match the inset starts a new tree,
 * with one match it becomes that node's child, and with several it joins the innermost match.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.TreeBuilder
{
    public static class TreeCollectionHelper
    {
        /// <summary>
        /// Adds the figure to the tree node of the given depth that contains it best
        /// </summary>
        /// <param name="inset">external figure</param>
        /// <param name="depth">search depth</param>
        /// <param name="trees">trees the figure is added to</param>
        public static void AddToBestNode(InsetFArea inset, int depth, ref List<FiberContourTree> trees)
        {
            // Keyed by tree, so each tree contributes at most its first containing node; a tree
            // listed twice in trees would make Add throw.
            var candidates = new Dictionary<FiberContourTree, ITreeNode>();
            foreach (var fiberContourTree in trees)
            {
                // depth must be at least 1, since level depth - 1 is indexed.
                if (fiberContourTree.Nodes.Count >= depth)
                {
                    foreach (var node in fiberContourTree.Nodes[depth - 1])
                    {
                        if (PolygonTreesHelper.IsPolygonInArea(inset.Polygon, node.InnerArea.Polygon))
                        {
                            candidates.Add(fiberContourTree,node);
                            break;
                        }
                    }
                }
            }

            switch (candidates.Count)
            {
                case 0:
                {
                    // No containing node: the inset becomes the root of a new tree.
                    var tree = new FiberContourTree(inset);
                    trees.Add(tree);

                    return;
                }

                case 1:
                {
                    var node = new TreeNode(inset);
                    var candidate = candidates.First();
                    node.Parent = candidate.Value;
                    node.Level = depth;
                    // The new node is registered on the tree's level and in its parent's
                    // InternalNodes, so both views stay in step.
                    candidate.Key.AddNodeOnLevel(node, depth);
                    candidate.Value.InternalNodes.Add(node);

                    return;
                }
            }

            KeyValuePair<FiberContourTree, ITreeNode> bestCandidate = candidates.First();
            // Each candidate is compared only with the current best and wins when its polygon lies
            // inside the best one's, so the tightest containing node is kept.
            foreach (var candidate in candidates.Skip(1))
            {
                if (PolygonTreesHelper.IsPolygonInArea(candidate.Value.InnerArea.Polygon,
                        bestCandidate.Value.InnerArea.Polygon))
                {
                    bestCandidate = candidate;
                }
            }

            var newNode = new TreeNode(inset);
            newNode.Parent = bestCandidate.Value;
            newNode.Level = depth;
            bestCandidate.Key.AddNodeOnLevel(newNode, depth);
            bestCandidate.Value.InternalNodes.Add(newNode);
        }
    }
}
