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
    /// <summary>
    /// The node's area (Data under the name the path code uses).
    /// </summary>
    InsetFArea InnerArea { get; set; }
    /// <summary>
    /// The children under the name the tree builders use.
    /// </summary>
    List<ITreeNode> InternalNodes { get; }
    /// <summary>
    /// The path this node has been joined into; null until it is.
    /// </summary>
    PolygonPath? TextData { get; set; }
    void AddConnectedNode(PolygonPath path);
    /// <summary>
    /// The area of the deepest node below this one (this node's own when it has no children).
    /// </summary>
    InsetFArea GetMaxHeightNodeArea();
}
