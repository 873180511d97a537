/*
 * Holds the outcome of a node-dropping operation and of a smoothing operation as result types
 * nested in SupportHelper. DropNodesResult stores a flat node list, a per-layer node dictionary,
 * counters and phase timings through public setters. Its computed properties derive rates, ratios
 * and averages from those stored values each time they are read. The two report methods format
 * these values as text, and ValidateResult checks that the list, the dictionary and TotalNodes
 * agree. SmoothNodesResult keeps its values in private fields exposed through get/set properties.
 */
using Aura2.Slicer;
using ClipperLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Result class for DropNodes operation
        /// </summary>
        public class DropNodesResult
        {
            public bool Success { get; set; }
            public string ErrorMessage { get; set; }
            public TimeSpan ProcessingTime { get; set; }
            /// <summary>
            /// The cast truncates, so 12.9 ms gives 12. The report therefore prints whole
            /// milliseconds for the total while the phase times keep two decimals.
            /// </summary>
            public long ProcessingTimeMs => (long)ProcessingTime.TotalMilliseconds;
            
            /// <summary>
            /// Tüm support node'ları (flat liste)
            /// </summary>
            public List<SupportNode> AllNodes { get; set; } = new List<SupportNode>();
            
            /// <summary>
            /// Layer bazlı node'lar (merge edilmiş)
            /// </summary>
            public Dictionary<int, List<SupportNode>> NodesByLayer { get; set; } = new Dictionary<int, List<SupportNode>>();
            
            // İstatistikler
            public int OriginalNodeCount { get; set; }
            public int FinalNodeCount { get; set; }
            public int TotalNodes { get; set; }
            public int PrunedBranches { get; set; }
            public int TotalLayers { get; set; }
            public float ReductionPercentage { get; set; }
            public int CacheHitCount { get; set; }
            public int CacheMissCount { get; set; }
            /// <summary>
            /// Gives a percentage from 0 to 100, so 30 hits and 10 misses give 30 / 40 * 100 = 75.
            /// It returns 0 instead of dividing by zero when no lookups were counted.
            /// </summary>
            public double CacheHitRate => (CacheHitCount + CacheMissCount) > 0 
                ? (double)CacheHitCount / (CacheHitCount + CacheMissCount) * 100 
                : 0;
            /// <summary>
            /// Scans AllNodes on every read, so the cost grows with the list. A null list yields 0,
            /// and the valid and invalid counts together equal AllNodes.Count.
            /// </summary>
            public int ValidNodeCount => AllNodes?.Count(n => n.IsValid) ?? 0;
            public int InvalidNodeCount => AllNodes?.Count(n => !n.IsValid) ?? 0;
            /// <summary>
            /// Counts dictionary keys, so a layer key with an empty list still counts.
            /// </summary>
            public int LayersWithNodes => NodesByLayer?.Count ?? 0;
            /// <summary>
            /// Divides the stored TotalNodes, not a recount of the lists, by the key count. For
            /// example, 120 nodes over 40 layers gives 3.0.
            /// </summary>
            public double AverageNodesPerLayer => LayersWithNodes > 0 ? (double)TotalNodes / LayersWithNodes : 0;
            
            /// <summary>
            /// Memory kullanımı (byte)
            /// </summary>
            public long MemoryUsageBytes { get; set; }
            /// <summary>
            /// Uses binary megabytes, so 3,145,728 bytes gives 3.0.
            /// </summary>
            public double MemoryUsageMB => MemoryUsageBytes / (1024.0 * 1024.0);
            
            /// <summary>
            /// İşleme süreleri
            /// </summary>
            public TimeSpan PreCalculationTime { get; set; }
            public TimeSpan MergePhaseTime { get; set; }
            public TimeSpan MovePhaseTime { get; set; }
            public TimeSpan PrunePhaseTime { get; set; }
            
            /// <summary>
            /// Compression ratio (original vs final)
            /// </summary>
            public double CompressionRatio => OriginalNodeCount > 0 
                ? (double)TotalNodes / OriginalNodeCount 
                : 0;
            
            /// <summary>
            /// Nodes per millisecond processing rate
            /// </summary>
            public double EfficiencyScore => ProcessingTime.TotalMilliseconds > 0 
                ? (TotalNodes / ProcessingTime.TotalMilliseconds) 
                : 0;

            /// <summary>
            /// Comprehensive statistics report with real data
            /// </summary>
            public string GetDetailedReport()
            {
                // Builds the report section by section from stored and derived properties. The
                // derived getters rescan AllNodes while the text is being built.
                var sb = new StringBuilder();
                sb.AppendLine("=== SUPPORT NODES DETAILED STATISTICS ===");
                sb.AppendLine($"Operation Status: {(Success ? "SUCCESS" : "FAILED")}");
                
                // The error line appears only when Success is false and the message is non-empty.
                // All statistics sections below are written whatever Success holds.
                if (!Success)
                {
                    if (!string.IsNullOrEmpty(ErrorMessage))
                        sb.AppendLine($"Error: {ErrorMessage}");
                }
                
                sb.AppendLine();
                
                // TEMEL İSTATİSTİKLER
                sb.AppendLine("=== BASIC STATISTICS ===");
                sb.AppendLine($"Original Node Count: {OriginalNodeCount}");
                sb.AppendLine($"Total Nodes: {TotalNodes}");
                sb.AppendLine($"Valid Nodes: {ValidNodeCount}");
                sb.AppendLine($"Invalid Nodes: {InvalidNodeCount}");
                sb.AppendLine($"Node Reduction: {ReductionPercentage:F1}%");
                // CompressionRatio divides TotalNodes, not FinalNodeCount, by OriginalNodeCount.
                // For example, 200 original and 150 total nodes print 0.750, and it prints 0 when
                // the original count is 0.
                sb.AppendLine($"Compression Ratio: {CompressionRatio:F3}");
                sb.AppendLine();
                
                // LAYER İSTATİKLERİ
                sb.AppendLine("=== LAYER STATISTICS ===");
                sb.AppendLine($"Total Layers: {TotalLayers}");
                sb.AppendLine($"Layers with Nodes: {LayersWithNodes}");
                sb.AppendLine($"Average Nodes per Layer: {AverageNodesPerLayer:F2}");
                sb.AppendLine();
                
                // SÜRE İSTATİSTİKLERİ
                sb.AppendLine("=== TIMING STATISTICS ===");
                // The total is printed in whole milliseconds from the truncated property, while
                // each phase below keeps fractional milliseconds.
                sb.AppendLine($"Processing Time: {ProcessingTimeMs}ms");
                sb.AppendLine($"Pre-Calculation Time: {PreCalculationTime.TotalMilliseconds:F2}ms");
                sb.AppendLine($"Merge Phase Time: {MergePhaseTime.TotalMilliseconds:F2}ms");
                sb.AppendLine($"Move Phase Time: {MovePhaseTime.TotalMilliseconds:F2}ms");
                sb.AppendLine($"Prune Phase Time: {PrunePhaseTime.TotalMilliseconds:F2}ms");
                sb.AppendLine($"Memory Usage: {MemoryUsageMB:F1} MB");
                sb.AppendLine();
                
                // CACHE İSTATİSTİKLERİ
                sb.AppendLine("=== CACHE PERFORMANCE ===");
                sb.AppendLine($"Cache Hits: {CacheHitCount}");
                sb.AppendLine($"Cache Misses: {CacheMissCount}");
                sb.AppendLine($"Cache Hit Rate: {CacheHitRate:F2}%");
                sb.AppendLine();
                
                // EFFICIENCY STATISTICS
                sb.AppendLine("=== EFFICIENCY STATISTICS ===");
                // EfficiencyScore is TotalNodes per millisecond of ProcessingTime. For example,
                // 500 nodes in 250 ms print 2.0, and it prints 0 when no time was recorded.
                sb.AppendLine($"Processing Efficiency: {EfficiencyScore:F1} nodes/ms");
                
                return sb.ToString();
            }

            /// <summary>
            /// Operation özetini döndürür
            /// </summary>
            public string GetSummary()
            {
                // Gives the one-line form of the main figures. Here the hit rate has one decimal,
                // while the detailed report uses two.
                return $"DropNodes: {OriginalNodeCount} -> {TotalNodes} nodes " +
                       $"({ReductionPercentage:F1}% reduction), " +
                       $"{ProcessingTimeMs}ms, " +
                       $"Cache Hit Rate: {CacheHitRate:F1}%";
            }
            
            /// <summary>
            /// Result integrity kontrolü
            /// </summary>
            public bool ValidateResult()
            {
                // Any exception raised by the checks becomes false instead of propagating. One
                // example is a NullReferenceException from a null list inside NodesByLayer during
                // the Sum.
                try
                {
                    // Null checks
                    if (AllNodes == null || NodesByLayer == null)
                        return false;
                    
                    // AllNodes ve NodesByLayer consistency
                    var nodesInDict = NodesByLayer.Values.Sum(list => list.Count);
                    // Compares totals only, not which nodes appear, so the dictionary must hold
                    // exactly as many entries as the flat list.
                    if (nodesInDict != AllNodes.Count)
                        return false;
                    
                    // TotalNodes doğruluğu
                    if (AllNodes.Count(n => n.IsValid) != TotalNodes)
                        return false;
                    
                    // Her node'un doğru layer'da olduğunu kontrol et
                    foreach (var layerPair in NodesByLayer)
                    {
                        // Every node must carry a LayerIndex equal to the key of the list holding
                        // it. The first mismatch ends the check with false.
                        var expectedLayer = layerPair.Key;
                        foreach (var node in layerPair.Value)
                        {
                            if (node.LayerIndex != expectedLayer)
                                return false;
                        }
                    }
                    
                    // Reaching here means the null, count, TotalNodes and layer-placement checks
                    // all passed.
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public partial class SmoothNodesResult
        {
            /// <summary>
            /// Private backing fields for the properties below. They carry no initializers, so the
            /// dictionary starts as null, unlike the empty collections in DropNodesResult.
            /// </summary>
            private bool isSuccess;
            private string errorMessage;
            private Dictionary<int, List<SupportNode>> smoothedNodesByLayer;
            private int originalNodeCount;
            private int smoothedNodeCount;
            private int nodesWithExtraWall;
            private int totalBranchesProcessed;
            private double averageMovementDistanceUM;
            private TimeSpan processingTime;

            /// <summary>
            /// Plain pass-through property with no validation. The setter and the getter touch only
            /// the backing field.
            /// </summary>
            public bool Success
            {
                get { return isSuccess; }
                set { isSuccess = value; }
            }

            public string ErrorMessage
            {
                get { return errorMessage; }
                set { errorMessage = value; }
            }

            /// <summary>
            /// Returns the stored dictionary reference itself. Callers that modify it change this
            /// result's contents, and it stays null until assigned.
            /// </summary>
            public Dictionary<int, List<SupportNode>> SmoothedNodesByLayer
            {
                get { return smoothedNodesByLayer; }
                set { smoothedNodesByLayer = value; }
            }

            /// <summary>
            /// Holds the count before smoothing, to be compared with SmoothedNodeCount. Nothing in
            /// this class checks the two values against each other or against the dictionary.
            /// </summary>
            public int OriginalNodeCount
            {
                get { return originalNodeCount; }
                set { originalNodeCount = value; }
            }

            public int SmoothedNodeCount
            {
                get { return smoothedNodeCount; }
                set { smoothedNodeCount = value; }
            }

            /// <summary>
            /// Stores only a number assigned from outside. Nothing here counts nodes to produce it.
            /// </summary>
            public int NodesWithExtraWall
            {
                get { return nodesWithExtraWall; }
                set { nodesWithExtraWall = value; }
            }

            /// <summary>
            /// Another pass-through counter with no derived value or consistency check, unlike
            /// DropNodesResult.
            /// </summary>
            public int TotalBranchesProcessed
            {
                get { return totalBranchesProcessed; }
                set { totalBranchesProcessed = value; }
            }
        }
    }
}
