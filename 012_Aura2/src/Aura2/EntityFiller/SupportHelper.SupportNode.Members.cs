using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The members of SupportNode that its pieces (Clone, CopyStateFrom, the tree operations) and
    /// the support pieces use but that no piece declared. Where the pieces already hold the value
    /// under another name (PositionUM, RadiusMM, Child, Valid ...), the other name forwards to it.
    /// </summary>
    public partial class SupportNode
    {
        public Point2D Position { get => PositionUM; set => PositionUM = value; }
        public Point2D ModelContactLocation { get => PositionUM; set => PositionUM = value; }
        public Point2D MoveOffset { get => MovementUM; set => MovementUM = value; }
        public Point2D Movement { get => MovementUM; set => MovementUM = value; }
        public double Radius { get => RadiusMM; set => RadiusMM = value; }
        public double PrintZ { get => PrintZMM; set => PrintZMM = value; }
        public double DistanceToTopMm { get => DistanceToTopMM; set => DistanceToTopMM = value; }
        public int DistanceToTopTreeNode { get => DistanceToTopLayerCount; set => DistanceToTopLayerCount = value; }
        public int DistanceToTop { get => DistanceToTopLayerCount; set => DistanceToTopLayerCount = value; }
        public int RoofLayersBelow { get => SupportRoofLayerCountBelow; set => SupportRoofLayerCountBelow = value; }
        public bool ToBuildPlate { get => ToBuildplate; set => ToBuildplate = value; }
        public TreeNodeType NodeType { get => Type; set => Type = value; }
        public bool IsValid { get => Valid; set => Valid = value; }
        public SupportNode ChildNodeToolZ { get => Child; set => Child = value; }
        public List<SupportNode> Neighbors { get => MergedNeighbors; set => MergedNeighbors = value; }
        public List<SupportNode> MergedNodes { get => MergedNeighbors; set => MergedNeighbors = value; }
        public List<SupportNode> MergePartners { get => MergedNeighbors; set => MergedNeighbors = value; }

        /// <summary>Radius factor of the nodes Split makes; its value is not in this repository.</summary>
        private static double SplitRadiusFactor => throw HiddenMember.Of("SupportNode.SplitRadiusFactor");
        public Dictionary<string, object> Properties { get => CustomData; set => CustomData = value; }

        /// <summary>The nodes that list this node as their parent.</summary>
        public List<SupportNode> Children { get; set; } = new List<SupportNode>();
        public List<SupportNode> Childs { get => Children; set => Children = value; }

        private static double azke;

        public int TreeId { get; set; }
        public int Depth { get; set; }
        public int SubTreeCount { get; set; }
        public int VirtualLeafCount { get; set; }
        public int SubTreeHeight { get; set; }
        public int MergeLevel { get; set; }
        public int MergeCount { get; set; }
        public int StemLength { get; set; }
        public int OverhangLayerCount { get; set; }
        public int AssociatedAgent_ID { get; set; }
        public string NeighborID { get; set; }
        public double SupportRadius { get; set; }
        public double HeuristicValue { get; set; }
        public double ZHeight { get; set; }
        public double Height { get; set; }
        public double Area { get; set; }
        public double TotalArea { get; set; }
        public double WallDistance { get; set; }
        public double BaseAngle { get; set; }
        public double SideNormalAngle { get; set; }
        public double OptimalAngle { get; set; }
        public double ScaleValue { get; set; }
        public double DistanceFromTip { get; set; }
        public double DistanceToBottom { get; set; }
        public double POIToolZ { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsBaseConnection { get; set; }
        public bool ConnectsToBase { get; set; }
        public bool SkipOptimalAngle { get; set; }
        public bool ToModelGracious { get; set; }
        public bool IsReached { get; set; }
        public bool IsPlaced { get; set; }
        public bool IsFixed { get; set; }
        public bool? NonContactArea { get; set; }
        public bool mirrored;
        public SupportLayerData LayerData { get; set; }
        public object AssociatedObject { get; set; }
        public List<List<ScaledPoint>> Polygons { get; set; }
        public List<List<ScaledPoint>> JudgementPoints { get; set; }
        public List<List<ScaledPoint>> LeafPaths { get; set; }
        public List<ScaledPoint> Contour { get; set; }
        public ExPolygons OutsideAreaCache { get; set; }
        public NodeOutline Outline { get; set; }

        /// <summary>The form the constructors call SetParent in.</summary>
        private void AddParent(SupportNode parent, double? diameterAngleScaleCoefficient) => SetParent(parent, diameterAngleScaleCoefficient);

        /// <summary>The form the copy constructor calls CopyStateFrom in.</summary>
        private void CopyFrom(SupportNode source) => CopyStateFrom(source);

        /// <summary>Drops the node's parent, child and merge links.</summary>
        public void ResetLinks() => ClearAllRelationships();

        /// <summary>
        /// The state of a descendant walk: the root the walk starts under, the nodes seen and
        /// still to visit, and the node last yielded.
        /// </summary>
        internal sealed partial class DescendantIterator
        {
            private int state;
            private SupportNode current;
            private readonly int initialThreadId;
            private HashSet<SupportNode> visited;
            private Stack<SupportNode> pending;
            private SupportNode currentNode;

            internal SupportNode Root2;

            public DescendantIterator(int state)
            {
                this.state = state;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            void IDisposable.Dispose()
            {
            }
        }
    }

    /// <summary>
    /// Outline of a support node: its points, empty when it has none.
    /// </summary>
    public sealed class NodeOutline
    {
        public List<ScaledPoint> Points { get; set; } = new List<ScaledPoint>();

        public bool IsEmpty => Points.Count == 0;

        public NodeOutline Clone() => new NodeOutline { Points = new List<ScaledPoint>(Points) };
    }
}
