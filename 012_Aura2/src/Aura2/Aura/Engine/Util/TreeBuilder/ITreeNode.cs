using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

/// <summary>
/// Node of a containment tree of inset areas; Depth and Parent must agree with the node's place in
/// the tree.
/// </summary>
public interface ITreeNode
{
    ITreeNode? Parent { get; set; }
    List<ITreeNode> Children { get; set; }
    InsetFArea Data { get; set; }
    PolygonPath Path { get; set; }
    int Depth { get; set; }
    /// <summary>
    /// Returns null when no node in the tree holds the given segments.
    /// </summary>
    ITreeNode? GetTreeNodeByData(List<Segment> data);
}
