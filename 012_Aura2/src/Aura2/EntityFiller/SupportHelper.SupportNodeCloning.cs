/*
 * Copies, compares and prints SupportNode tree nodes. Clone builds a new node and CopyStateFrom
 * overwrites an existing one. Both copy the same scalar and reference fields, and both give the
 * copy its own Outline, polygon lists and property dictionary. Neither links the copy into the
 * tree. Equality and hashing use Position alone, so two separate nodes at the same position count
 * as equal and share a hash bucket. GetDetailedInfo and ToString turn node state into trace text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aura2.Geometry;

#nullable disable
namespace Aura2.EntityFiller
{
  public static partial class SupportHelper
  {
    public partial class SupportNode : ICloneable, IEquatable<SupportNode>
    {
      public object Clone()
      {
        // Children starts as a new empty list and Parent is not set, so the clone is detached from
        // the tree. LayerData, LeafPaths and AssociatedObject are assigned directly, so any object
        // they refer to is shared with the original rather than copied.
        var supportNode = new SupportNode()
        {
          Children = new List<SupportNode>(),
          Position = this.Position,
          Id = this.Id,
          Depth = this.Depth,
          SubTreeCount = this.SubTreeCount,
          VirtualLeafCount = this.VirtualLeafCount,
          Radius = this.Radius,
          HeuristicValue = this.HeuristicValue,
          LayerIndex = this.LayerIndex,
          LayerData = this.LayerData,
          AssociatedAgent_ID = this.AssociatedAgent_ID,
          SupportRadius = this.SupportRadius,
          ZHeight = this.ZHeight,
          Area = this.Area,
          MergeLevel = this.MergeLevel,
          SubTreeHeight = this.SubTreeHeight,
          IsProcessed = this.IsProcessed,
          NodeType = this.NodeType,
          WallDistance = this.WallDistance,
          IsActive = this.IsActive,
          IsBaseConnection = this.IsBaseConnection,
          ConnectsToBase = this.ConnectsToBase,
          BaseAngle = this.BaseAngle,
          LeafPaths = this.LeafPaths,
          MergeCount = this.MergeCount,
          Status = this.Status,
          AssociatedObject = this.AssociatedObject,
          SideNormalAngle = this.SideNormalAngle,
          Weight = this.Weight,
          NeighborID = this.NeighborID
        };
        // A null or empty Outline is not copied, so the clone keeps whatever Outline its
        // constructor gives it.
        if (this.Outline != null && !this.Outline.IsEmpty)
          supportNode.Outline = this.Outline.Clone();
        if (this.Polygons != null)
          supportNode.Polygons = this.Polygons.Select(polygon => polygon.Select(p => new ScaledPoint(p.X, p.Y, 0L)).ToList()).ToList();
        if (this.Properties != null && this.Properties.Count > 0)
          supportNode.Properties = new Dictionary<string, object>((IDictionary<string, object>) this.Properties);
        return (object) supportNode;
      }

      /// <summary>
      /// Does the same field copy as Clone but onto this instance, and leaves Children, Parent and
      /// Neighbors as they were. When the source Outline is null or empty, or its Properties is
      /// null or empty, this node keeps its own previous Outline or Properties rather than clearing
      /// them.
      /// </summary>
      private void CopyStateFrom(SupportNode source)
      {
        this.Position = source.Position;
        this.Id = source.Id;
        this.Depth = source.Depth;
        this.SubTreeCount = source.SubTreeCount;
        this.VirtualLeafCount = source.VirtualLeafCount;
        this.Radius = source.Radius;
        this.HeuristicValue = source.HeuristicValue;
        this.LayerIndex = source.LayerIndex;
        this.LayerData = source.LayerData;
        this.AssociatedAgent_ID = source.AssociatedAgent_ID;
        this.SupportRadius = source.SupportRadius;
        this.ZHeight = source.ZHeight;
        this.Area = source.Area;
        this.MergeLevel = source.MergeLevel;
        this.SubTreeHeight = source.SubTreeHeight;
        this.IsProcessed = source.IsProcessed;
        this.NodeType = source.NodeType;
        this.WallDistance = source.WallDistance;
        this.IsActive = source.IsActive;
        this.IsBaseConnection = source.IsBaseConnection;
        this.ConnectsToBase = source.ConnectsToBase;
        this.BaseAngle = source.BaseAngle;
        this.LeafPaths = source.LeafPaths;
        this.MergeCount = source.MergeCount;
        this.Status = source.Status;
        this.AssociatedObject = source.AssociatedObject;
        this.SideNormalAngle = source.SideNormalAngle;
        this.Weight = source.Weight;
        this.NeighborID = source.NeighborID;
        if (source.Outline != null && !source.Outline.IsEmpty)
          this.Outline = source.Outline.Clone();
        if (source.Polygons != null)
        {
          // Replaces this node's polygon list with fresh outer and inner lists, so later edits to
          // either node's polygons do not reach the other.
          this.Polygons = new List<List<ScaledPoint>>();
          foreach (List<ScaledPoint> polygon in source.Polygons)
          {
            List<ScaledPoint> copy = new List<ScaledPoint>();
            foreach (ScaledPoint point in polygon)
              copy.Add(new ScaledPoint(point.X, point.Y, 0L));
            this.Polygons.Add(copy);
          }
        }
        if (source.Properties != null && source.Properties.Count > 0)
          this.Properties = new Dictionary<string, object>((IDictionary<string, object>) source.Properties);
      }

      /// <summary>
      /// Equality checks reference identity first, then falls back to comparing Position; no other
      /// field takes part.
      /// </summary>
      public bool Equals(SupportNode other)
      {
        if (other == null)
          return false;
        if ((object) this == (object) other)
          return true;
        Point2D point2D = this.Position;
        return point2D.Equals(other.Position);
      }

      public override bool Equals(object obj) => this.Equals(obj as SupportNode);

      /// <summary>
      /// Hashes only Position, which keeps it consistent with Equals: equal nodes always give equal
      /// hashes.
      /// </summary>
      public override int GetHashCode() => this.Position.GetHashCode();

      /// <summary>
      /// Builds a multi-line trace. Children and Neighbors are read without null checks, so both
      /// must be non-null. The Outline, Polygons, NeighborID and Properties lines appear only when
      /// those values are present and non-empty.
      /// </summary>
      public string GetDetailedInfo()
      {
        StringBuilder stringBuilder1 = new StringBuilder();
        stringBuilder1.AppendLine("   Node Trace: ");
        stringBuilder1.AppendLine($"     Stem: {this.StemLength}");
        // The value is rounded to two places and then formatted with F2, so X = 3.456 prints as
        // "3.46".
        stringBuilder1.AppendLine($"     Position: X {Math.Round((double)this.Position.X, 2):F2} Y: {Math.Round((double)this.Position.Y, 2):F2} ");
        stringBuilder1.AppendLine($"     Layer: {this.LayerIndex} Zheight: {this.ZHeight:F2} ");
        stringBuilder1.AppendLine($"  Agent ID: {this.AssociatedAgent_ID}, SupportRadius: {this.SupportRadius:F2} ");
        stringBuilder1.AppendLine($"     Radius: {this.Radius:F2} ");
        stringBuilder1.AppendLine($"     HeurValue: {this.HeuristicValue:F2} ");
        stringBuilder1.AppendLine($"     NodeType: {this.NodeType} Status: {this.Status}");
        stringBuilder1.AppendLine($"     Active: {this.IsActive} BC: {this.IsBaseConnection} ToBase: {this.ConnectsToBase}");
        stringBuilder1.AppendLine($"     Children: {this.Children.Count} Parent: {(this.Parent != null ? 1 : 0)}");
        stringBuilder1.AppendLine($"     Neighbors: {this.Neighbors.Count}");
        stringBuilder1.AppendLine($"     Processed: {this.IsProcessed}");
        if (this.Outline != null && !this.Outline.IsEmpty)
          stringBuilder1.AppendLine($"     Outline: {this.Outline.Points.Count} scale: {this.ScaleValue:F2} ");
        if (this.Polygons != null)
          stringBuilder1.AppendLine($"     Polygons: {this.Polygons.Count} Wall: {this.WallDistance:F2}");
        if (!string.IsNullOrEmpty(this.NeighborID))
          stringBuilder1.AppendLine($"     {this.NeighborID}");
        if (this.Properties != null && this.Properties.Count > 0)
          stringBuilder1.AppendLine($"     Properties count: {this.Properties.Count} ");
        return stringBuilder1.ToString();
      }

      public override string ToString()
      {
        // The enum's default (zero) value is labelled "Root", LastBranch is labelled "Last", and
        // every other node type is labelled "Node".
        string str1 = this.NodeType == default (SupportHelper.TreeNodeType) ? "Root" : (this.NodeType == SupportHelper.TreeNodeType.LastBranch ? "Last" : "Node");
        // An active node reads " BC" if it is a base connection and " Act" otherwise; an inactive
        // node reads " InAct".
        string str2 = this.IsActive ? (this.IsBaseConnection ? " BC" : " Act") : " InAct";
        string str3;
        switch (this.Status)
        {
          case SupportHelper.NodeStatus.Active:
            str3 = " Active";
            break;
          case SupportHelper.NodeStatus.Inactive:
            str3 = " Inactive";
            break;
          case SupportHelper.NodeStatus.Merged:
            str3 = " Merged";
            break;
          case SupportHelper.NodeStatus.Pruned:
            str3 = " Pruned";
            break;
          case SupportHelper.NodeStatus.Invalid:
            str3 = " Invalid";
            break;
          case SupportHelper.NodeStatus.Pending:
            str3 = " Pending";
            break;
          // Completed prints " Act" rather than its own name, and any unlisted status falls
          // through to " Pending", the same as Pending.
          case SupportHelper.NodeStatus.Completed:
            str3 = " Act";
            break;
          default:
            str3 = " Pending";
            break;
        }
        string str4 = str3;
        // Produces, for example, "Node S3 L12 (1.50, 2.25) R: 0.40 TempID: 7 Act Active" for an
        // active, non-base node with Active status.
        return $"{str1} S{this.StemLength} L{this.LayerIndex} ({Math.Round((double)this.Position.X, 2):F2}, {Math.Round((double)this.Position.Y, 2):F2}) R: {this.Radius:F2} TempID: {this.AssociatedAgent_ID}{str2}{str4}";
      }

      /// <summary>
      /// Runs once, before the first use of the type, to set the shared static fields.
      /// </summary>
      static SupportNode()
      {
        azke = ConstantProvider.NumericConstants(2);
        InitialCount = 0;
        NoParent = null;
      }

      /// <summary>
      /// Compares references only, unlike Equals, which treats nodes at the same Position as equal.
      /// </summary>
      private bool IsSameAs(SupportNode other) => (object) other == (object) this;

      private bool IsSameReference(SupportNode other) => (object) other == (object) this;
    }
  }
}
