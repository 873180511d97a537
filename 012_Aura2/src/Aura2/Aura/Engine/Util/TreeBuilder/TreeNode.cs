/*
 * Mutable tree node that pairs an inset area with its child nodes and a depth, and offers lookups
 * that walk the subtree. Several properties are aliases over the same fields: InnerArea is Data,
 * InternalNodes is the Children list itself, and Level is Depth shifted by one. Depth is stored
 * rather than computed, so whoever builds the tree must set it for the deepest-node search to mean
 * anything.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.TreeBuilder
{
    public sealed class TreeNode : ITreeNode
    {
        private ITreeNode parent;
        private List<ITreeNode> children;
        private InsetFArea data;
        private PolygonPath path;
        private int depth;

        public ITreeNode Parent
        {
            get => parent;
            set => parent = value;
        }

        public List<ITreeNode> Children
        {
            get => children;
            set => children = value;
        }

        public InsetFArea Data
        {
            get => data;
            set => data = value;
        }

        public PolygonPath Path
        {
            get => path;
            set => path = value;
        }

        public int Depth
        {
            get => depth;
            set => depth = value;
        }

        public InsetFArea InnerArea
        {
            get => data;
            set => data = value;
        }

        public List<ITreeNode> InternalNodes => children;

        /// <summary>
        /// The level counted from the root at 0 (Depth counts it from 1).
        /// </summary>
        public int Level
        {
            get => depth - 1;
            set => depth = value + 1;
        }

        public PolygonPath? TextData { get; set; }

        /// <summary>
        /// Overwrites TextData, so only the last path passed in is kept.
        /// </summary>
        public void AddConnectedNode(PolygonPath path)
        {
            TextData = path;
        }

        /// <summary>
        /// Depth-first walk using an explicit stack. A node replaces the current pick only when its
        /// Depth is strictly greater, so on a tie the first node popped wins. When no descendant is
        /// deeper, the node's own Data is returned.
        /// </summary>
        public InsetFArea GetMaxHeightNodeArea()
        {
            ITreeNode deepest = this;
            var pending = new Stack<ITreeNode>(this.Children);
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                if (node.Depth > deepest.Depth)
                {
                    deepest = node;
                }
                foreach (var child in node.Children)
                {
                    pending.Push(child);
                }
            }
            return deepest.Data;
        }

        /// <summary>
        /// Starts with an empty child list, no parent and Depth 0 (Level -1) until these are set.
        /// </summary>
        public TreeNode(InsetFArea data)
        {
            this.Data = data;
            this.Children = new List<ITreeNode>();
        }

        /// <summary>
        /// Pre-order search for the node whose segment list is the same instance as data, or equal
        /// to it item by item through SequenceEqual. Returns the first match, or null when nothing
        /// in the subtree matches.
        /// </summary>
        public ITreeNode? GetTreeNodeByData(List<Segment> data)
        {
            ITreeNode res = null;
            if (this.Data.Segments == data || this.Data.Segments.SequenceEqual(data))
            {
                return this;
            }
            foreach (ITreeNode child in this.Children)
            {
                if (child.Data.Segments == data || child.Data.Segments.SequenceEqual(data))
                {
                    res = child;
                    break;
                }
                else
                {
                    ITreeNode? newNode = child.GetTreeNodeByData(data);
                    if (newNode != null)
                    {
                        res = newNode;
                        break;
                    }
                }
            }
            return res;
        }
    }
}
