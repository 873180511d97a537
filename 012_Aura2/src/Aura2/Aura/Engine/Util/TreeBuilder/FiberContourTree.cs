using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

/// <summary>
/// Tree of nested inset contours keyed by depth; depth 1 holds only the root, deeper insets are
/// added through AddNodeToDepth.
/// </summary>
public class FiberContourTree
{
    public FiberContourTree(InsetFArea rootData)
    {
        var root = new TreeNode(rootData);
        root.Depth = 1;
        DepthNodes = new Dictionary<int, List<ITreeNode>> { { 1, new List<ITreeNode>() { root } } };
    }

    public Dictionary<int, List<ITreeNode>> DepthNodes { get; }

    public void AddNodeToDepth(TreeNode node, int depth)
    {
        if (!DepthNodes.ContainsKey(depth))
        {
            DepthNodes.Add(depth, new List<ITreeNode>());
        }

        DepthNodes[depth].Add(node);
    }

    /// <summary>
    /// The nodes level by level, the root's level first (index 0 holds depth 1).
    /// </summary>
    public List<List<ITreeNode>> Nodes => DepthNodes.OrderBy(e => e.Key).Select(e => e.Value).ToList();

    /// <summary>
    /// Adds the node on the level counted from the root at 0, that is at depth level + 1.
    /// </summary>
    public void AddNodeOnLevel(TreeNode node, int level)
    {
        AddNodeToDepth(node, level + 1);
    }

    /// <summary>
    /// The joined paths and the leaves too short to get one, with the minimum perimeter length as
    /// the cut-off.
    /// </summary>
    public (List<PolygonPath> Paths, List<ITreeNode> Leaves) FixAllPath(int ewum, int lengthOfCutExtended, int minPerimeterLength)
    {
        return GetBestPaths(minPerimeterLength, lengthOfCutExtended);
    }

    public (List<PolygonPath> Paths, List<ITreeNode> Leaves) GetBestPaths(int lengthOfCut, int lengthOfCutExtended)
    {
        return GetBestPaths(lengthOfCut, lengthOfCutExtended, true);
    }
    public (List<PolygonPath> Paths, List<ITreeNode> Leaves) GetBestPaths(int lengthOfCut, int lengthOfCutExtended, bool evaluateMinimumOnJoinedPath)
    {
        if (!evaluateMinimumOnJoinedPath)
            return GetBestPathsV1(lengthOfCut, lengthOfCutExtended);

        List<PolygonPath> prunedPaths = new List<PolygonPath>();
        var leaves = new List<ITreeNode>();
        // Assumes depths run 1..Count with no gaps, so the deepest key is Count; indexing throws
        // if a depth is missing.
        var maxDepth = DepthNodes.Count;
        // Walks deepest first so every child already carries its path in TextData before its
        // parent tries to join onto it.
        for (var i = maxDepth; i >= 1; i--)
        {
            foreach (var node in DepthNodes[i])
            {
                var area = node.Data;

                // Contours whose area is at most lengthOfCut get no path and are returned as
                // leaves; their parents then see no TextData on them.
                if (area.Area <= lengthOfCut)
                {
                    //node is the leave, take full path
                    leaves.Add(node);
                    continue;
                }

                // No child holds a path, so this contour starts a new path that its own parent can
                // later extend.
                if (node.Children.Count == 0 || node.Children.Count(a => a.TextData != null) == 0)
                {
                    //node is an path end and becomes a leave... no connection to a children
                    var path = new PolygonPath();
                    PathTool.PolygonPathExtension.JoinPaths(path, node);
                    node.AddConnectedNode(path);
                    prunedPaths.Add(path);
                    continue;
                }
                //there is an connection possible on any child
                var maxObsPathChild = node.Children
                    .Where(a => a.Data.Area > 0 && a.TextData != null).OrderByDescending(a => a.TextData!.Weight).FirstOrDefault();

                if (maxObsPathChild == null)
                {
                    // Fallback when every child has zero or negative area: take the heaviest child
                    // that has a path, which the check above guarantees exists.
                    maxObsPathChild = node.Children
                        .Where(a => a.TextData != null).OrderByDescending(a => a.TextData!.Weight).First();
                }

                var maxObsPath = maxObsPathChild;

                // Extends the child's path in place rather than starting a new one, so the
                // returned list holds only path starts.
                PathTool.PolygonPathExtension.JoinPaths(maxObsPath.TextData!, node);
                node.AddConnectedNode(maxObsPath.TextData!);
            }
        }

        return (prunedPaths, leaves);
    }

    private (List<PolygonPath>, List<ITreeNode>) GetBestPathsV1(int lengthOfCut, int lengthOfCutExtended)
    {
        List<PolygonPath> prunedPaths = new List<PolygonPath>();
        var maxDepth = DepthNodes.Count;
        for (var i = maxDepth; i >= 1; i--)
        {
            foreach (var node in DepthNodes[i])
            {
                if (node.Children.Count == 0 || node.Children.All(a => a.TextData == null))
                {
                    //node is an path end and becomes a leave... no connection to a children
                    var path = new PolygonPath();
                    PathTool.PolygonPathExtension.JoinPaths(path, node);
                    node.AddConnectedNode(path);
                    prunedPaths.Add(path);
                    continue;
                }

                //there is an connection possible on any child
                var maxObsPathChild = node.Children
                    .Where(a => a.Data.Area > 0).OrderByDescending(a => a.TextData!.Weight).FirstOrDefault();

                if (maxObsPathChild == null)
                {
                    maxObsPathChild = node.Children
                        .Where(a => a.TextData != null).OrderByDescending(a => a.TextData!.Weight).First();
                }

                var maxObsPath = maxObsPathChild;

                PathTool.PolygonPathExtension.JoinPaths(maxObsPath.TextData!, node);
                node.AddConnectedNode(maxObsPath.TextData!);
            }
        }

        // Only path starts flagged as obs or transition paths are kept; nodes in any other path
        // count as leaves below.
        var filteredPolygons = prunedPaths.Where(a => a.IsObsPathOrTransitionPath).ToList();

        var leavesConnectedToInfill = new HashSet<ITreeNode>(filteredPolygons.SelectMany(a => a));

        var leaves = DepthNodes.Values.SelectMany(a => a).Where(a => !leavesConnectedToInfill.Contains(a)).ToList();
        return (filteredPolygons, leaves);
    }


}
