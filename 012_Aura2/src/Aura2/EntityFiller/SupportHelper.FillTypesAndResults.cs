/*
 * Holds the data types that the support fill and overhang steps pass between them: a bounds
 * snapshot per area layer, fill candidates indexed per layer by cell, per-island perimeter and
 * path content, and result objects for overhang detection and contact points. The result types
 * start with empty collections and Success set to false, so the producer must set Success and fill
 * the lists. Their computed properties then summarise those lists again on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {                                
        internal sealed partial class AreaLayerSnapshot
        {
            /// <summary>
            /// Each bound is init-only and writes straight into a backing field, so a snapshot's
            /// values are fixed once its object initializer finishes. MinX is stored in firstValue
            /// and MaxY in fourthValue.
            /// </summary>
            public bool IsEnabled { get => isEnabled; init => isEnabled = value; }
            public long MinX { get => firstValue; init => firstValue = value; }
            public long MinY { get => minY; init => minY = value; }
            public long MaxX { get => maxX; init => maxX = value; }
            public long MaxY { get => fourthValue; init => fourthValue = value; }
            /// <summary>
            /// True whenever Modifier was given any non-null object at construction.
            /// </summary>
            public bool IsAttached => Modifier is not null;

            /// <summary>The modifier the snapshot is attached to, if any.</summary>
            public object Modifier { get; init; }
        }

        internal readonly record struct Anchor(int Layer, Cell2 Shape);
        internal readonly record struct CostPair(int Row, int Column);
        /// <summary>
        /// Immutable once built. Key3 is nullable, so a candidate may carry no Anchor at all.
        /// </summary>
        internal sealed class Candidate
        {
            public FillNode Source { get; init; }
            public FillNode Target { get; init; }
            public CostPair Position { get; init; }
            public Anchor? Key3 { get; init; }
            public int Depth { get; init; }
            public bool IsFinal { get; init; }
        }

        // Structure to track island content for each group in a layer
        internal sealed class FillIndex
        {
            /// <summary>
            /// One dictionary per layer, found by list position, maps a cell to the candidate
            /// chosen there. Mappings likewise pairs a cell with another cell for each layer.
            /// </summary>
            public List<Dictionary<Cell2, Candidate>> Layers { get; init; } = new();
            public List<Dictionary<Cell2, Cell2>> Mappings { get; init; } = new();
        }

        // Data structures to store perimeter information for tree support
        public partial class SupportIslandContent
        {
            // Perimeter segments for each layer
            public List<List<Segment>> Perimeters { get; set; }

            // Infill segments for each layer (if any)
            public List<List<Segment>> Infills { get; set; }

            // Raw contour points
            public List<List<ScaledPoint>> Contour { get; set; }

            // Ordered tree support path groups - contains connected paths suitable for tree support generation
            public List<OrderedTreeSupportPathGroup> OrderedTreePathGroups { get; set; }

            // Whether path order and direction should be preserved during processing (for analytical shapes)
            public bool PreservePathOrderAndDirection { get; set; }

            /// <summary>
            /// Starts every list empty rather than null, so callers can add layers at once. The
            /// public setters still allow a list to be replaced by null.
            /// </summary>
            public SupportIslandContent()
            {
                Perimeters = new List<List<Segment>>();
                Infills = new List<List<Segment>>();
                Contour = new List<List<ScaledPoint>>();
                OrderedTreePathGroups = new List<OrderedTreeSupportPathGroup>();
            }
        }

        public class OverhangDetectionResult
        {
            public bool Success { get; set; } = false;
            public string ErrorMessage { get; set; }
            public TimeSpan ProcessingTime { get; set; } = TimeSpan.Zero;
            public List<OverhangRegion> OverhangRegions { get; set; } = new();
            public List<OverhangRegion> NormalRegions { get; set; } = new();
            public List<OverhangRegion> SharpTailsRegions { get; set; } = new();
            public List<OverhangRegion> CantileverRegions { get; set; } = new();
            public Dictionary<string, object> Properties { get; set; } = new();
            /// <summary>
            /// These three values are recomputed from OverhangRegions on every read and ignore the
            /// Normal, SharpTails and Cantilever lists. With no regions they give false, false and
            /// 0.
            /// </summary>
            public bool RequiresSupport => OverhangRegions.Any(r => r.RequiresSupport);
            public bool CriticalOverhangsFound => OverhangRegions.Any(r => r.IsCritical);
            public double TotalOverhangAreaMM2 => OverhangRegions.Sum(r => r.AreaMM2);

            /// <summary>
            /// Returns a new list of the matching regions, or an empty one when the layer has none,
            /// so changing it does not alter OverhangRegions.
            /// </summary>
            public List<OverhangRegion> GetOverhangsForLayer(int layerIndex)
            {
                return OverhangRegions.Where(region => region.LayerIndex == layerIndex).ToList();
            }

            public List<OverhangRegion> GetSupportRequiredOverhangs()
            {
                return OverhangRegions.Where(r => r.RequiresSupport).ToList();
            }

            /// <summary>
            /// Builds five lines joined by newline characters, with two decimals for time and three
            /// for area. For example, 12.5 ms prints as 12.50ms.
            /// </summary>
            public override string ToString()
            {
                return $"Overhang Detection: {OverhangRegions.Count} regions detected\n" +
                       $"Processing time: {ProcessingTime.TotalMilliseconds:F2}ms\n" +
                       $"Total area: {TotalOverhangAreaMM2:F3}mm²\n" +
                       $"Critical overhangs: {CriticalOverhangsFound}\n" +
                       $"Requires support: {RequiresSupport}";
            }
        }

        public partial class ContactPointsResult
        {
            // Main data structure
            public Dictionary<int, List<SupportNode>> NodesByLayer { get; set; }

            // Statistics and metadata
            public int TotalNodes { get; set; } = 0;
            /// <summary>
            /// Nothing here derives TotalNodes or this average from NodesByLayer, so whoever fills
            /// the dictionary must set them.
            /// </summary>
            public double AverageNodesPerLayer { get; set; } = 0;

            // Configuration
            public double NodesAngle { get; set; }

            // Processing status
            public bool Success { get; set; } = false;
            public string ErrorMessage { get; set; }
            
            // Across all layers.
            public List<SupportNode> AllNodes => NodesByLayer.Values.SelectMany(nodes => nodes).ToList();

            public ContactPointsResult()
            {
                // Because NodesByLayer starts empty, AllNodes first yields an empty list. Each
                // read of AllNodes copies into a new list in the dictionary's enumeration order,
                // which is not guaranteed to follow the layer keys.
                this.NodesByLayer = new Dictionary<int, List<SupportNode>>();
            }
        }
    }
}
