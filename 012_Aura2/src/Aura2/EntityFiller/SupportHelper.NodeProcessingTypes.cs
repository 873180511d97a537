/*
 * Holds nested parts of SupportHelper. AvoidanceCache gets two diagnostic passes over its
 * pathCache keys and a layer-index clamp. A set of mutable data holders carries bounds, contour
 * nodes, node chains, collision paths and path state. CacheScope2 swaps the shared
 * IntBoolPathsCacheAsync slot for an empty dictionary and puts the old one back on Dispose.
 * LayerData2 maps named properties onto its list fields and adds aggregate accessors that read
 * four of those lists through InstanceHolder helpers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.Geometry;
using Unity;
using Unity.Lifetime;
using ScaledPoint = Aura2.Geometry.ScaledPoint;
using Polygons = Aura2.Aura.Engine.Util.GeometryBasics.Polygons;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public partial class AvoidanceCache
        {
            /// <summary>
            /// Groups the cache keys by their int second component and collects the distinct double
            /// first components of each group. It then walks up to five groups from each end of the
            /// level-sorted list. With 12 levels it visits levels 0–4 and 7–11; with 8 levels only
            /// the lowest five.
            /// </summary>
            public void PrintCacheDistribution()
            {
                // A HashSet per level means a value that appears under several keys at the same
                // level is kept once.
                var levelStats = new Dictionary<int, HashSet<double>>();
                
                foreach (var key in pathCache.Keys)
                {
                    int level = key.Item2;
                    if (!levelStats.ContainsKey(level))
                        levelStats[level] = new HashSet<double>();
                    levelStats[level].Add(key.Item1);
                }
                
                var sorted = levelStats.OrderBy(kvp => kvp.Key).ToList();
                // On an empty cache toShow is 0, so both loops and the upper-range check do
                // nothing.
                int toShow = Math.Min(5, sorted.Count);
                
                // Lowest layers
                for (int i = 0; i < toShow; i++)
                {
                    var level = sorted[i];
                    // Values are sorted ascending and then formatted with two decimals, so 0.125
                    // shows as "0.13" and 1 as "1.00".
                    var radii = level.Value.OrderBy(r => r).Select(r => $"{r:F2}").ToList();
                }
                
                // Highest layers if there are enough
                if (sorted.Count > toShow * 2)
                {
                    for (int i = sorted.Count - toShow; i < sorted.Count; i++)
                    {
                        var level = sorted[i];
                        var radii = level.Value.OrderBy(r => r).Select(r => $"{r:F2}").ToList();
                    }
                }
                
                // Summary
                var allRadii = new HashSet<double>();
                // Collects the distinct first components across every level, independent of the
                // per-level grouping above.
                foreach (var key in pathCache.Keys)
                    allRadii.Add(key.Item1);
            }
            
            /// <summary>
            /// Runs each supplied radius through InstanceHolder3432.czcy with this cache and
            /// gathers the distinct results. It then takes the ten smallest input radii and counts
            /// those whose adjusted value moves by more than ConstantProvider.NumericConstants(48).
            /// With fewer than ten radii, Take yields all of them; with an empty set both counts
            /// stay zero.
            /// </summary>
            public void AnalyzeRadiusCeiling(HashSet<double> originalRadii)
            {
                // Two inputs that adjust to the same value collapse into one entry here.
                var adjustedRadii = new HashSet<double>();
                foreach (var radius in originalRadii)
                    adjustedRadii.Add(InstanceHolder3432.czcy(this, radius));

                int originalCount = originalRadii.Count;
                int changedCount = 0;

                // Count how many of the smallest radii are changed by the adjustment
                var smallest = originalRadii.OrderBy(r => r).Take(10);
                foreach (var radius in smallest)
                {
                    double adjusted = InstanceHolder3432.czcy(this, radius);
                    // Compares with a tolerance rather than exact equality, because both sides are
                    // doubles produced by arithmetic.
                    if (Math.Abs(radius - adjusted) > ConstantProvider.NumericConstants(48))
                        changedCount++;
                }
            }

            /// <summary>
            /// Forces the index from LayerDataReader.cuns into 0..layerGroups.Count-1, so -2
            /// becomes 0 and 15 becomes 9 with ten groups. With no groups the upper bound is -1,
            /// below the lower bound, and Math.Clamp throws ArgumentException.
            /// </summary>
            private int ClampLayerIndex(SupportLayerData layer)
            {
                return Math.Clamp(LayerDataReader.cuns(layer), 0, layerGroups.Count - 1);
            }
        }

        /// <summary>
        /// Immutable pair of ints; the constructor's xcoord feeds First and ycoord feeds Second.
        /// </summary>
        internal readonly struct IndexPair
        {
            private readonly int first;
            private readonly int second;
            public IndexPair(int xcoord, int ycoord)
            {
                first = xcoord;
                second = ycoord;
            }
            public int First => first; 
            public int Second => second;  
        }

        /// <summary>
        /// Plain mutable field bag with no behaviour; values are stored exactly as assigned.
        /// </summary>
        internal sealed class NodeParameters
        {
            public double left;
            public double top;
            public double right;
            public double bottom;
            public double offsetX;
            public double offsetY;
            public double scaleX;
            public double scaleY;
            public long timestamp;
            public double tolerance;
            public double clearance;
        }

        /// <summary>
        /// Per-node record whose flags start false and whose numeric fields start at zero until
        /// set.
        /// </summary>
        internal sealed class ContourNode
        {
            public Point2D Position;
            public double Radius;
            public double Angle;
            public int Index;
            public bool IsLeaf2;
            public bool IsVisited;
            public bool IsPinned;
        }

        /// <summary>
        /// Pass-through properties with no validation, so zero or negative counts and spacing are
        /// stored as given.
        /// </summary>
        internal class BoundsInfo
        {
            private int columns;
            private int rows;
            private double spacing;

            public int Columns
            {
                get => columns;
                set => columns = value;
            }

            public int Rows
            {
                get => rows;
                set => rows = value;
            }

            public double Spacing
            {
                get => spacing;
                set => spacing = value;
            }
        }

        /// <summary>
        /// Same pass-through pattern; Flags is an int with no meaning defined here.
        /// </summary>
        internal class LayerCollection
        {
            private float x;
            private float y;
            private float z;
            private int flags;

            public float X3
            {
                get => x;
                set => x = value;
            }

            public float Y3
            {
                get => y;
                set => y = value;
            }

            public float Z
            {
                get => z;
                set => z = value;
            }

            public int Flags
            {
                get => flags;
                set => flags = value;
            }
        }

        /// <summary>
        /// Each instance starts with its own empty path from PathFactory6.cwyo and empty lists, so
        /// callers can append without creating them first. The setters can replace these, including
        /// with null.
        /// </summary>
        internal class NodeChain
        {
            private TreeGeometry.PathD path = PathFactory6.cwyo(default(TreeGeometry.PathKind), 0);
            private List<double> distances = new List<double>();
            private List<SupportNode> nodes = new List<SupportNode>();
            private float thickness;

            public TreeGeometry.PathD Path
            {
                get => path;
                set => path = value;
            }

            public List<double> Distances
            {
                get => distances;
                set => distances = value;
            }

            public List<SupportNode> Nodes
            {
                get => nodes;
                set => nodes = value;
            }

            public float Thickness
            {
                get => thickness;
                set => thickness = value;
            }
        }

        internal class CollisionInfo
        {
            /// <summary>
            /// Both paths and the offsets list are created per instance, so two CollisionInfo
            /// objects never share storage unless a setter assigns the same object to both.
            /// </summary>
            private TreeGeometry.PathD outerPath = PathFactory6.cwyo(default(TreeGeometry.PathKind), 0);
            private List<double> offsets = new List<double>();
            private TreeGeometry.PathD innerPath = PathFactory6.cwyo(default(TreeGeometry.PathKind), 0);

            public TreeGeometry.PathD OuterPath
            {
                get => outerPath;
                set => outerPath = value;
            }

            public List<double> Offsets
            {
                get => offsets;
                set => offsets = value;
            }

            public TreeGeometry.PathD InnerPath
            {
                get => innerPath;
                set => innerPath = value;
            }
        }

        /// <summary>
        /// Captures the current IntBoolPathsCacheAsync.Value on construction and installs a fresh
        /// dictionary; Dispose clears that dictionary and restores the captured one. Each scope
        /// restores exactly the value it saw when it was built. Nested scopes should therefore be
        /// disposed in reverse order of creation, as nested using blocks do.
        /// </summary>
        internal sealed class CacheScope2 : IDisposable
        {
            private readonly ConcurrentDictionary<(int, bool), List<TreeGeometry.PathsD>> previousCache;
            private bool disposed;

            public CacheScope2()
            {
                previousCache = IntBoolPathsCacheAsync.Value;
                IntBoolPathsCacheAsync.Value = new ConcurrentDictionary<(int, bool), List<TreeGeometry.PathsD>>();
            }

            public void Dispose()
            {
                // A second Dispose returns here, so the captured value is not written back again
                // over a scope opened later.
                if (disposed)
                    return;

                var current = IntBoolPathsCacheAsync.Value;
                // Clearing empties the dictionary for anyone still holding a reference to it. The
                // null-conditional covers the slot having been set to null while the scope was
                // open.
                current?.Clear();
                IntBoolPathsCacheAsync.Value = previousCache;
                disposed = true;
            }
        }

        /// <summary>
        /// Points starts as an empty list per instance; the other fields default to zero or false.
        /// </summary>
        internal class PathState
        {
            private double scale;
            private long seed;
            private bool isClosed;
            private int priority;
            private List<Point2D> points = new List<Point2D>();

            public double Scale4
            {
                get => scale;
                set => scale = value;
            }

            public long Seed
            {
                get => seed;
                set => seed = value;
            }

            public bool IsClosed
            {
                get => isClosed;
                set => isClosed = value;
            }

            public int Priority2
            {
                get => priority;
                set => priority = value;
            }

            public List<Point2D> Points
            {
                get => points;
                set => points = value;
            }
        }

        internal partial class LayerData2
        {
            /// <summary>
            /// The property names below do not match their backing fields: Perimeters2 reads
            /// contours, Infill reads contourSets and Supports reads infillSets. Skirts reads
            /// infillAreaSets and Walls reads pathSets. Trace storage by field name, not by
            /// property name.
            /// </summary>
            private int layerNumber;
            private double zPosition;
            private double layerHeightMM;
            private bool isSolid;

            public List<List<ScaledPoint>> Perimeters2
            {
                get => contours;
                set => contours = value;
            }

            public List<List<List<ScaledPoint>>> Infill
            {
                get => contourSets;
                set => contourSets = value;
            }

            public List<List<List<ScaledPoint>>> Supports
            {
                get => infillSets;
                set => infillSets = value;
            }

            public List<List<List<ScaledPoint>>> Skirts
            {
                get => infillAreaSets;
                set => infillAreaSets = value;
            }

            public List<List<ScaledPoint>> Bridges
            {
                get => bridges;
                set => bridges = value;
            }

            public List<List<List<ScaledPoint>>> Walls
            {
                get => pathSets;
                set => pathSets = value;
            }

            public List<List<ScaledPoint>> Ceilings
            {
                get => ceilings;
                set => ceilings = value;
            }

            public List<List<List<ScaledPoint>>> Floors
            {
                get => floors;
                set => floors = value;
            }

            public List<List<List<ScaledPoint>>> Fills
            {
                get => fills;
                set => fills = value;
            }

            public List<List<ScaledPoint>> Gaps
            {
                get => gaps;
                set => gaps = value;
            }

            public List<List<List<ScaledPoint>>> Overhangs
            {
                get => overhangs;
                set => overhangs = value;
            }

            public List<List<List<ScaledPoint>>> Ribs
            {
                get => ribs;
                set => ribs = value;
            }

            public int LayerNumber
            {
                get => layerNumber;
                set => layerNumber = value;
            }

            public double ZPosition
            {
                get => zPosition;
                set => zPosition = value;
            }

            public double LayerHeightMM
            {
                get => layerHeightMM;
                set => layerHeightMM = value;
            }

            public bool IsSolid
            {
                get => isSolid;
                set => isSolid = value;
            }

            /// <summary>
            /// Each read builds a new collection from Holder0542.bzrg and appends the contents of
            /// four lists read through the InstanceHolder accessors, skipping any that are null.
            /// Each accessor is called twice, once for the check and once for the copy.
            /// </summary>
            public Polygons AllPolygons
            {
                get
                {
                    Polygons all = Holder0542.bzrg();
                    if (InstanceHolder3492.czdk(this) != null)
                        all.AddRange(InstanceHolder3492.czdk(this));
                    if (InstanceHolder3502.czdm(this) != null)
                        all.AddRange(InstanceHolder3502.czdm(this));
                    if (InstanceHolder3512.czdo(this) != null)
                        all.AddRange(InstanceHolder3512.czdo(this));
                    if (InstanceHolder3522.czdq(this) != null)
                        all.AddRange(InstanceHolder3522.czdq(this));
                    return all;
                }
                set
                {
                    // A null assignment is turned into an empty list, so czds always receives a
                    // non-null list, and the incoming sequence is copied first.
                    List<List<ScaledPoint>> polygons = value?.ToList() ?? new List<List<ScaledPoint>>();
                    InstanceHolder3532.czds(this, polygons);
                }
            }

            /// <summary>
            /// Adds ConstantProvider.NumericConstants(7) to czdu of three of the four lists used by
            /// AllPolygons, leaving out the czdo list, and passes the sum to AreaCalculator3.cxoe.
            /// Unlike the other accessors, the lists are passed on without a null check.
            /// </summary>
            public double TotalLength =>
                AreaCalculator3.cxoe(ConstantProvider.NumericConstants(7)
                    + InstanceHolder3542.czdu(InstanceHolder3492.czdk(this))
                    + InstanceHolder3542.czdu(InstanceHolder3502.czdm(this))
                    + InstanceHolder3542.czdu(InstanceHolder3522.czdq(this)));

            /// <summary>
            /// Sums the top-level Count of the same four lists used by AllPolygons; a null list
            /// adds nothing and nested entries are not counted.
            /// </summary>
            public int PointCount
            {
                get
                {
                    int count = 0;
                    if (InstanceHolder3492.czdk(this) != null)
                        count += InstanceHolder3492.czdk(this).Count;
                    if (InstanceHolder3502.czdm(this) != null)
                        count += InstanceHolder3502.czdm(this).Count;
                    if (InstanceHolder3512.czdo(this) != null)
                        count += InstanceHolder3512.czdo(this).Count;
                    if (InstanceHolder3522.czdq(this) != null)
                        count += InstanceHolder3522.czdq(this).Count;
                    return count;
                }
            }
        }
    }
}
