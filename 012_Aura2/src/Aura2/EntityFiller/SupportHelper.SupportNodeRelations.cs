using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Aura2.Geometry;
using Aura2.SettingsDB;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Helper classes for tree support generation
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// Support node for tree structure
        /// </summary>
        public partial class SupportNode : ICloneable, IEquatable<SupportNode>
        {
            /// <summary>
            /// Update all calculated properties based on current settings
            /// </summary>
            /// <param name="tipRadiusMM">Tip radius in mm</param>
            /// <param name="baseRadiusMM">Base radius in mm</param>
            /// <param name="branchAngleDegree">Branch angle in degrees</param>
            /// <param name="layerHeightMM">Layer height in mm</param>
            /// <param name="supportWidthMM">Support width in mm</param>
            public void UpdateCalculatedProperties(double tipRadiusMM, double baseRadiusMM,
                                                 double branchAngleDegree, double layerHeightMM, double supportWidthMM)
            {
                // Radius and move limit are recalculated on every call, unlike DistanceToTopMM
                // below, which is filled in only once.
                Radius = CalculateRadius(tipRadiusMM, baseRadiusMM, branchAngleDegree);
                MaxMoveDistanceMM = CalculateMaxMoveDistance(layerHeightMM, branchAngleDegree, supportWidthMM);

                // Update height-based properties
                if (HeightMM > ConstantsNumeric.DOUBLE_NEAR_ZERO && DistanceToTopMM == ConstantsNumeric.DOUBLE_NEAR_ZERO)
                {
                    // DistanceToTop counts layers and HeightMM is the per-layer height, so 5
                    // layers at 0.2 mm gives 1.0 mm. This runs only when the millimetre value
                    // still holds its near-zero default, so a value already set is kept.
                    DistanceToTopMM = DistanceToTop * HeightMM;
                }
            }

            public double GetMaxMoveDistance(TreeSupportConfig config, double layerHeightMM, int power = 1)
            {
                // Tangent of the branch angle gives the horizontal drift allowed per unit of
                // height; for example, 45 degrees gives 1.0, so a 0.2 mm layer allows 0.2 mm of
                // movement.
                var dist = Math.Tan(config.branchAngle * Math.PI / 180.0);
                // A node with no height of its own falls back to one layer height, so the limit is
                // never zero just because HeightMM is unset.
                var curHeightMM = HeightMM > ConstantsNumeric.DOUBLE_NEAR_ZERO ? HeightMM : layerHeightMM;
                // The angle-derived distance is capped by the configured maximum, so steep angles
                // cannot produce unbounded moves.
                var distMM = Math.Min(dist * curHeightMM, config.MaxMoveDistMM);
                // With power 2 the squared distance is returned, so callers can compare it with
                // squared distances and skip a square root; any other power returns the plain
                // distance.
                if (power == 2)
                {
                    return distMM * distMM;
                }
                else
                {
                    return distMM;
                }
            }

            /// <summary>
            /// Set parent relationship and update related properties
            /// </summary>
            /// <param name="parent">Parent node</param>
            /// <param name="diameterAngleScaleCoefficient">Diameter scale coefficient (if null, use the default coefficient)</param>
            public void SetParent(SupportNode? parent, double? diameterAngleScaleCoefficient = null)
            {
                // A null parent leaves every link and inherited value unchanged.
                if (parent == null)
                    return;

                Parent = parent;

                // Inherit parent properties
                POIToolZ = parent.POIToolZ;
                Status = parent.Status;
                Children.Add(parent);
                MoveOffset = new Point2D(
                    ModelContactLocation.X - parent.ModelContactLocation.X,
                    ModelContactLocation.Y - parent.ModelContactLocation.Y);

                // Each inner point list is copied, so later edits to this node's judgement points
                // do not change the parent's lists.
                JudgementPoints = parent.JudgementPoints?.Select(l => new List<ScaledPoint>(l)).ToList();

                // The top distance is taken from the parent only while still at its near-zero
                // default: the parent's distance plus the parent's own height.
                if (DistanceToTopMM == ConstantsNumeric.DOUBLE_NEAR_ZERO)
                {
                    DistanceToTopMM = parent.DistanceToTopMM + parent.HeightMM;
                }
                // The radius grows from the parent's radius by the extra distance from the top
                // times the scale coefficient. For example, a parent radius of 1.0, 0.2 mm more
                // distance and a coefficient of 0.5 give 1.1. An explicit coefficient overrides
                // the node's default.
                if (Radius == ConstantsNumeric.DOUBLE_NEAR_ZERO && parent.Radius > ConstantsNumeric.DOUBLE_NEAR_ZERO)
                {
                    var coefficient = DistanceToTopMM - parent.DistanceToTopMM;
                    this.Radius = parent.Radius + coefficient * (diameterAngleScaleCoefficient ?? DiameterAngleScaleCoefficient);
                }

                // From here on, the parent points down to this node through ChildNodeToolZ; the
                // nodes in the parent's Children list keep pointing down to the parent.
                parent.ChildNodeToolZ = this;

                // Bottom and tip distances are copied as they are, not offset by height like
                // DistanceToTopMM.
                DistanceToBottom = parent.DistanceToBottom;
                DistanceFromTip = parent.DistanceFromTip;
            }

            /// <summary>
            /// Add child node relationship
            /// </summary>
            /// <param name="child">Child node</param>
            public void AddChild(SupportNode child)
            {
                // Self-links are refused so a node never becomes its own parent or child.
                if (child == null || child == this)
                    return;

                // Each node keeps a single ChildNodeToolZ, so adding a child replaces any earlier
                // one.
                ChildNodeToolZ = child;

                child.Children.Add(this);

                // Set parent relationship
                child.Parent = this;
            }

            /// <summary>
            /// Remove child node relationship
            /// </summary>
            /// <param name="child">Child node to remove</param>
            public void RemoveChild(SupportNode child)
            {
                if (child == null)
                    return;

                // Remove relationship from both sides
                if (ChildNodeToolZ == child)
                {
                    ChildNodeToolZ = null;
                }

                if (child.Parent == this)
                {
                    child.Parent = null;
                }

                // Every occurrence of this node is removed from the child's list, so duplicates
                // entered by repeated links are cleared too.
                child.Children.RemoveAll(c => c == this);
            }

            /// <summary>
            /// Add merge partner
            /// </summary>
            /// <param name="neighbor">Merge partner</param>
            public void AddMergedNeighbor(SupportNode neighbor)
            {
                if (neighbor == null || neighbor == this)
                    return;

                // The direct partner goes to the front of the list; the partner's own children
                // follow at the end.
                MergePartners.Insert(0, neighbor);

                // The partner is marked Merged and its mirrored flag is cleared, so its state
                // changes even though it keeps its own links.
                neighbor.Status = NodeStatus.Merged;
                neighbor.mirrored = false;

                // Add all children of the merge partner
                MergePartners.AddRange(neighbor.Children);
            }

            /// <summary>
            /// Clear all relationships
            /// </summary>
            public void ClearAllRelationships()
            {
                // Only this node's fields are cleared; other nodes that still reference this one
                // keep those references.
                Children.Clear();
                Parent = null;
                ChildNodeToolZ = null;
                MergePartners.Clear();
            }

            /// <summary>
            /// Check if leaf node
            /// </summary>
            /// <returns>True if leaf node</returns>
            public bool IsLeaf => ChildNodeToolZ == null;

            /// <summary>
            /// Check if root node
            /// </summary>
            /// <returns>True if root node</returns>
            public bool IsRoot => Parent == null;

            /// <summary>
            /// Calculate distance to other node
            /// </summary>
            /// <param name="other">Other node</param>
            /// <returns>Distance</returns>
            public double DistanceTo(SupportNode other)
            {
                if (other == null)
                    return double.MaxValue;

                return ModelContactLocation.Distance(other.ModelContactLocation);
            }

            /// <summary>
            /// Calculate distance to point
            /// </summary>
            /// <param name="point">Other point</param>
            /// <returns>Distance</returns>
            public double DistanceTo(Point2D point)
            {
                return ModelContactLocation.Distance(point);
            }

            /// <summary>
            /// Get all descendant nodes
            /// </summary>
            /// <returns>Descendant node collection</returns>
            public IEnumerable<SupportNode> GetAllDescendants()
            {
                // Depth-first and lazy; it relies on the Children graph having no cycles, or it
                // never ends.
                foreach (var child in Children)
                {
                    yield return child;
                    foreach (var descendant in child.GetAllDescendants())
                    {
                        yield return descendant;
                    }
                }
            }

            /// <summary>
            /// Get all ancestor nodes
            /// </summary>
            /// <returns>Ancestor node collection</returns>
            public IEnumerable<SupportNode> GetAllAncestors()
            {
                var current = Parent;
                while (current != null)
                {
                    yield return current;
                    current = current.Parent;
                }
            }

            /// <summary>
            /// Get node depth in tree
            /// </summary>
            /// <returns>Depth value</returns>
            public int GetTreeDepth()
            {
                int depth = 0;
                // The visited set compares by reference, so a cycle in the ChildNodeToolZ chain
                // ends the walk instead of looping, whatever Equals does.
                var visited = new HashSet<SupportNode>(ReferenceEqualityComparer.Instance);
                var current = ChildNodeToolZ;
                while (current != null && visited.Add(current))
                {
                    // The count is the number of links followed downward from this node; a node
                    // with no ChildNodeToolZ returns 0.
                    depth++;
                    current = current.ChildNodeToolZ;
                }
                return depth;
            }

            /// <summary>
            /// Get subtree node count
            /// </summary>
            /// <returns>Node count</returns>
            public int GetDescendantCount()
            {
                // Each distinct node reached through Children counts once, also when it is
                // reached by more than one path; like GetAllDescendants, it needs an acyclic graph.
                return this.GetAllDescendants().Distinct(ReferenceEqualityComparer.Instance).Count();
            }

            /// <summary>
            /// Get path from current node to root
            /// </summary>
            /// <returns>Path list</returns>
            public List<SupportNode> GetPathToRoot()
            {
                var path = new List<SupportNode> { this };
                var current = Parent;
                while (current != null)
                {
                    // Inserting at the front yields root first and this node last; a root alone
                    // gives a one-item list.
                    path.Insert(0, current);
                    current = current.Parent;
                }
                return path;
            }

            /// <summary>
            /// Reset visited state
            /// </summary>
            public void ResetVisited()
            {
                // The reference-based visited set stops the walk if the ChildNodeToolZ chain loops
                // back.
                var visited = new HashSet<SupportNode>(ReferenceEqualityComparer.Instance);
                var current = this;
                while (current != null && visited.Add(current))
                {
                    current.visited = false;
                    current = current.ChildNodeToolZ;
                }
            }

            /// <summary>
            /// Validate merge feasibility with other node
            /// </summary>
            /// <param name="other">Other node</param>
            /// <param name="maxDistanceMM">Maximum allowed distance</param>
            /// <returns>True if can merge</returns>
            public bool CanMergeWith(SupportNode other, double maxDistanceMM)
            {
                if (other == null || !other.Valid || !Valid)
                {
                    return false;
                }

                // Only nodes on the same layer index may merge.
                if (Height != other.Height)
                {
                    return false;
                }

                var distance = this.DistanceTo(other);
                // The comparison is strict, so nodes exactly at the maximum distance do not merge.
                return distance < maxDistanceMM;
            }

            /// <summary>
            /// Check if node is in specified area
            /// </summary>
            /// <param name="areaUM2">Area to check</param>
            /// <returns>True if inside area</returns>
            public bool IsInArea(ExPolygon areaUM2)
            {
                // A null or empty area means no node is inside.
                if (areaUM2 == null || areaUM2.IsEmpty())
                {
                    return false;
                }

                return ClipperUtils.PointInExPolygon(ModelContactLocation, areaUM2);
            }

            /// <summary>
            /// Check if node is within island
            /// </summary>
            /// <param name="island">Island polygon</param>
            /// <returns>True if within island</returns>
            public bool IsInIsland(List<List<ScaledPoint>> island)
            {
                // A null or empty island means no node is inside.
                if (island == null || island.Count == 0)
                {
                    return false;
                }

                return ClipperUtils.PointIsInPolygon(ModelContactLocation, island);
            }

            /// <summary>
            /// Validate node integrity
            /// </summary>
            /// <returns>True if node is valid</returns>
            public bool ValidateIntegrity()
            {
                // Any exception raised while checking relations counts as a failed check, not an
                // error for the caller.
                try
                {
                    // Check basic property validity
                    if (Height < 0)
                        return false;

                    if (DistanceToTop < 0)
                        return false;

                    // Check height and radius
                    if (Radius < ConstantsNumeric.DOUBLE_NEAR_ZERO || HeightMM < ConstantsNumeric.DOUBLE_NEAR_ZERO)
                        return false;

                    // Check parent-child relationship consistency
                    if (Parent != null && Parent.ChildNodeToolZ != this)
                        return false;

                    // Check children node relationships
                    foreach (var child in Children)
                    {
                        if (child.ChildNodeToolZ != this)
                            return false;
                    }

                    if (ChildNodeToolZ != null)
                    {
                        if (!ChildNodeToolZ.Children.Any(c => ReferenceEquals(c, this)))
                        {
                            return false;
                        }
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }
             /// <summary>
            /// Move node to specified position
            /// </summary>
            public void MoveTo(Point2D newPosition)
            {
                // MoveOffset is replaced by this single move, not added to the earlier offset as
                // MoveBy does.
                MoveOffset = new Point2D(
                    newPosition.X - ModelContactLocation.X,
                    newPosition.Y - ModelContactLocation.Y);

                ModelContactLocation = newPosition;
            }
            
            /// <summary>
            /// Move node by offset
            /// </summary>
            public void MoveBy(Point2D offset)
            {
                // Position and offset both shift by the same amount, so MoveOffset keeps the total
                // movement.
                ModelContactLocation = new Point2D(
                    ModelContactLocation.X + offset.X,
                    ModelContactLocation.Y + offset.Y);

                MoveOffset = new Point2D(
                    MoveOffset.X + offset.X,
                    MoveOffset.Y + offset.Y);
            }
            
            /// <summary>
            /// Merge information from another node
            /// </summary>
            public void Merge(SupportNode other)
            {
                if (other == null || other == this)
                    return;

                // The partner is recorded and marked Merged before areas are combined, so the
                // judgement-point branch below sees its Merged status.
                AddMergedNeighbor(other);

                // Merge area information
                if (OutsideAreaCache != null && other.OutsideAreaCache != null)
                {
                    try
                    {
                        var outPolygons = new ExPolygons();
                        outPolygons.AddRange(OutsideAreaCache);
                        outPolygons.AddRange(other.OutsideAreaCache);
                        // Only the first polygon of the union is kept; a failed or empty union
                        // leaves the area unchanged.
                        var union = ClipperUtils.Union(outPolygons, GeometryFillRule.NonZero);
                        if (union != null && union.Count > 0)
                        {
                            SupportArea = union[0];
                        }
                    }
                    catch
                    {
                        // Ignore union calculation errors
                    }
                }
                else if (OutsideAreaCache == null && other.OutsideAreaCache != null)
                {
                    SupportArea = other.OutsideAreaCache.toExPolygon();
                }

                // Judgement points are combined only when both nodes are already Merged.
                if (Status == NodeStatus.Merged && other.Status == NodeStatus.Merged)
                {
                    if (JudgementPoints != null && other.JudgementPoints != null)
                    {
                        try { JudgementPoints = ClipperUtils.Clip(JudgementPoints, other.JudgementPoints); }
                        catch { }
                    }
                    else if (JudgementPoints == null && other.JudgementPoints != null)
                    {
                        // The other node's list is shared, not copied, so later edits affect both
                        // nodes.
                        JudgementPoints = other.JudgementPoints;
                    }
                }

                if (other.ChildNodeToolZ != null)
                {
                    // Taking over the other node's lower link replaces this node's own
                    // ChildNodeToolZ.
                    AddChild(other.ChildNodeToolZ);
                }

                // Take larger radius
                if (other.Radius > Radius)
                {
                    Radius = other.Radius;
                }
            }
            
            /// <summary>
            /// Split node by specified positions
            /// </summary>
            public List<SupportNode> Split(List<Point2D> positions)
            {
                var newNodes = new List<SupportNode>();
                // A null or empty list creates nothing and returns an empty list.
                if (positions == null || positions.Count == 0)
                    return newNodes;

                foreach (var pos in positions)
                {
                    // Each new node sits one layer further from the top and inherits status and
                    // move limit, with its radius scaled by SplitRadiusFactor.
                    var node = new SupportNode
                    {
                        ModelContactLocation = pos,
                        POIToolZ = this.POIToolZ,
                        Height = this.Height + 1,
                        DistanceToBottom = this.DistanceToBottom,
                        DistanceFromTip = this.DistanceFromTip + this.HeightMM,
                        HeightMM = this.HeightMM,
                        Radius = this.Radius * SplitRadiusFactor,
                        DistanceToTop = this.DistanceToTop + 1,
                        DistanceToTopMM = this.DistanceToTopMM + this.HeightMM,
                        Status = this.Status,
                        MaxMoveDistanceMM = this.MaxMoveDistanceMM,
                        mirrored = true,
                        Parent = this
                    };
                    // Because each AddChild replaces ChildNodeToolZ, after the loop it points to
                    // the last node created.
                    AddChild(node);
                    newNodes.Add(node);
                }
                return newNodes;
            }

            /// <summary>
            /// Mark node as invalid
            /// </summary>
            /// <param name="recursive">Whether to recursively mark child nodes</param>
            public void Invalidate(bool recursive = true)
            {
                // Both flags are set, so checks on either Valid or Status see the node as invalid.
                Valid = false;
                Status = NodeStatus.Invalid;

                if (!recursive)
                    return;

                // Recursively mark child nodes
                var child = ChildNodeToolZ;
                if (child == null)
                    return;

                // The recursion follows ChildNodeToolZ down one chain only; a chain that loops
                // back never ends.
                child.Invalidate(true);
            }
            
            /// <summary>
            /// Optimize node structure (remove redundant nodes, etc.)
            /// </summary>
            public void Prune()
            {
                // Recursively optimize child nodes first
                var child = ChildNodeToolZ;
                if (child != null)
                {
                    // Nodes below are pruned first, so each is cut loose before its upper node
                    // removes its own links.
                    child.Prune();
                }

                if (Parent != null)
                {
                    Parent.RemoveChild(this);
                }

                // After pruning the node has no links and is both Pruned and not Valid, so it
                // fails CanMergeWith.
                ClearAllRelationships();
                Status = NodeStatus.Pruned;
                Valid = false;
            }
        }
    }
}
