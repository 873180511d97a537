namespace Aura2.Aura.Engine.Util.TreeBuilder.PathTool;

public static class PolygonPathExtension
{
    /// <summary>
    /// Joins the node's loop onto the path (nothing happens for a null node).
    /// </summary>
    public static void JoinPaths(PolygonPath path, ITreeNode node)
    {
        path.AddNode(node);
    }
}
