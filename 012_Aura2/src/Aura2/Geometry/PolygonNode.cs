using Clipper2ZLib;

namespace Aura2.Geometry
{
    /// <summary>
    /// Read-only polygon tree
    /// </summary>
    public class PolygonNode
    {
        private readonly List<ScaledPoint> contour = new();
        private readonly List<PolygonNode> childs = new();

        /// <summary>
        /// Contour itself
        /// </summary>
        public List<ScaledPoint> Contour { get { return contour; } }

        /// <summary>
        /// All the child polygons
        /// </summary>
        public List<PolygonNode> Childs { get { return childs; } }

        /// <summary>
        /// Parent node of this polygon
        /// </summary>
        public PolygonNode? Parent { get; private set; }

        /// <summary>
        /// Determines whether this polygon is a hole (counter clockwise contour) or not
        /// </summary>
        public bool IsHole { get; private set; }

        /// <summary>
        /// Determines whether the polygon is an open path
        /// </summary>
        public bool IsOpen { get; internal set; }

        /// <summary>
        /// Number of child polygons
        /// </summary>
        public int ChildCount
        {
            get { return childs.Count; }
        }

        public PolygonNode() { }

        internal void AddChild(PolygonNode child)
        {
            child.Parent = this;
            childs.Add(child);
        }

        internal static void BuildChildren(PolyPathD parent, PolygonNode current)
        {
            for (var i = 0; i < parent.Count; ++i)
            {
                var child = parent[i];
                var newChild = new PolygonNode()
                {
                    IsHole = child.IsHole,
                };
                // The points are copied out of the Clipper node, so the tree stays valid after the
                // PolyTreeD is dropped.
                newChild.Contour.AddRange((child.Polygon ?? new PathD()).Select(x => new ScaledPoint(x)));
                // Descendants are built before the node is attached, so each subtree is complete
                // by the time it joins its parent.
                BuildChildren(child, newChild);
                current.AddChild(newChild);
            }
        }

        /// <summary>
        /// Returns a next tree for enumeration
        /// </summary>
        /// <returns>Next tree</returns>
        public PolygonNode? GetNext()
        {
            // This is a depth-first pre-order walk: first child, then next sibling, then the
            // sibling of the nearest ancestor that has one.
            if (ChildCount != 0)
            {
                return childs[0];
            }
            var current = this;
            // The walk stops at the node with no parent, so the root itself is never returned and
            // enumeration ends after the last descendant.
            while (current.Parent is not null)
            {
                // IndexOf is a linear search, so a full walk costs time proportional to the
                // sibling counts at every level.
                var index = current.Parent.childs.IndexOf(current);
                if (index + 1 < current.Parent.ChildCount)
                {
                    return current.Parent.childs[index + 1];
                }
                current = current.Parent;
            }

            return null;
        }
    }

    /// <summary>
    /// Polygon tree
    /// </summary>
    public sealed class PolygonTree : PolygonNode
    {
        /// <summary>
        /// Clears the entire tree
        /// </summary>
        public void Clear()
        {
            // Clearing the list leaves the Parent links of old children in place, but nothing
            // reachable from the tree points to them any more.
            Childs.Clear();
            Contour.Clear();
        }

        /// <summary>
        /// Gets the first child
        /// </summary>
        /// <returns>First child of this tree, or null if none</returns>
        public PolygonNode? GetFirst()
        {
            if (Childs.Count > 0)
            {
                return Childs[0];
            }
            return null;
        }

        /// <summary>
        /// Total polygons in this tree
        /// </summary>
        public int Total
        {
            get
            {
                var total = 0;
                var current = GetFirst();
                while (current is not null)
                {
                    ++total;
                    current = current.GetNext();
                }
                return total;
            }
        }

        internal void BuildTree(PolyTreeD polyTree, PathsD extraCutPaths)
        {
            Clear();
            PolygonNode.BuildChildren(polyTree, this);

            // Extra cut paths become open children of the root, after all the closed contours and
            // without any nesting.
            foreach (var path in extraCutPaths)
            {
                var newChild = new PolygonNode()
                {
                    IsOpen = true,
                };
                newChild.Contour.AddRange(path.Select(x => new ScaledPoint(x)));
                AddChild(newChild);
            }
        }
    }
}
