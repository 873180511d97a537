/*
 * Provides static helpers that sample contour points, test a probe point against hatch lists and
 * total path lengths, together with the data carriers a layer uses in the micro-layer fill.
 * LayerContext gathers a layer's inputs, set in an object initializer, plus settable group and
 * fiber lists that start empty. FiberResult keeps a layer's fiber polygons and outline groups in
 * init-only members, and FillResult wraps one FiberResult. The static helpers share no state and
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using g3;
using Aura2;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        /// <summary>
        /// Picks up to maxCount points spread across the non-empty lists. Each list gets a share of
        /// maxCount divided by the list count. Within a list, points are taken every Count / share
        /// indices starting at index 3, so the first three points of every list are skipped and
        /// lists of three or fewer points add nothing. Example: maxCount 12 and two non-empty lists
        /// give a share of 6, and a 30-point list then yields indices 3, 8, 13, 18, 23 and 28.
        /// </summary>
        private static List<ScaledPoint> SamplePoints(
            List<List<ScaledPoint>> allPositions, int maxCount )
        {
            var validPositions = allPositions.Where( p => p.Count > 0 ).ToList();
            // An input with no non-empty lists, or a maxCount of three or less, returns an empty
            // list without sampling.
            if( !validPositions.Any() || maxCount <= 3 ) 
                return new List<ScaledPoint>();
            
            var combinedPositions = new List<ScaledPoint>( maxCount );
            // Clamped to 1 so that more lists than maxCount cannot make the share zero and cause a
            // division by zero in the next step.
            int step = Math.Max( 1, maxCount / validPositions.Count );
            foreach( var posList in validPositions )
            {
                // Clamped to 1 so a list shorter than the share still advances one index at a time
                // instead of looping on the same index.
                var stepInner = Math.Max( 1, posList.Count / step );
                int index = 3;
                while( index < posList.Count && combinedPositions.Count < maxCount )
                {
                    combinedPositions.Add( posList[index] );
                    index += stepInner;
                }

                // Stops visiting later lists once the cap is hit, so earlier lists can use up the
                // budget when rounding gives them more than their share.
                if( combinedPositions.Count >= maxCount )
                    break;
            }
            return combinedPositions;
        }

        /// <summary>
        /// Returns 0 when at least one hatch reports index 0 for the probe and no hatch reports a
        /// non-zero index. Otherwise it returns -1, including when no hatch matches. Any non-zero
        /// match clears isZProbeAlone, so a stored index that reaches the return is always 0.
        /// </summary>
        private static int IsPointInside( ScaledPoint probePos, List<List<ScaledPoint>> defaultHatches )
        {
            int zLayerCountAbove = -1;
            bool isZProbeAlone = true;
            foreach( var hatch in defaultHatches )
            {
                var index = HatchLinq.GetIndexOfHatch( probePos, hatch );
                if( index != -1 )
                {
                    zLayerCountAbove = index;
                    if( index != 0 )
                        isZProbeAlone = false;
                }
            }
            return isZProbeAlone ? zLayerCountAbove : -1;
        }

        /// <summary>
        /// Math.Abs is applied to the summed length, not to each hatch, so opposite-signed lengths
        /// would cancel before the absolute value is taken. An empty list gives 0.
        /// </summary>
        private static double TotalAbsoluteSum( List<List<ScaledPoint>> anchorSizeHatches )
        {
            return Math.Abs( anchorSizeHatches.Sum( h=>h.GetPath2D_Length() ) );
        }

        /// <summary>
        /// The readonly fields fix which list objects the properties return, but callers can still
        /// change their contents.
        /// </summary>
        internal sealed class LayerBuckets
        {
            private readonly List<List<List<ScaledPoint>>> primaryBuckets = new List<List<List<ScaledPoint>>>();
            private readonly List<List<List<ScaledPoint>>> secondaryBuckets = new List<List<List<ScaledPoint>>>();

            internal List<List<List<ScaledPoint>>> PrimaryBuckets => primaryBuckets;
            internal List<List<List<ScaledPoint>>> SecondaryBuckets => secondaryBuckets;
        }

        /// <summary>
        /// Required members must be set in the object initializer. Surface, PerimeterGroups,
        /// FiberCount and FiberIndex keep setters and can be replaced afterwards, while the other
        /// required members are init-only. The optional group and fiber lists start empty rather
        /// than null, and PerimeterStatus starts as NotStarted.
        /// </summary>
        internal sealed class LayerContext
        {
            public required List<List<ScaledPoint>> BaseContours { get; init; }
            public required List<List<ScaledPoint>> InnerContours { get; init; }
            public required SurfaceGeometryD Surface { get; set; }
            public List<List<ScaledPoint>> ExtraContours { get; init; } = new List<List<ScaledPoint>>();
            public required SessionSet Session { get; init; }
            public required int LayerIndex { get; init; }
            public required List<List<List<ScaledPoint>>> PerimeterGroups { get; set; }
            public required int FiberCount { get; set; }
            public required int FiberIndex { get; set; }
            public required int FillWidth { get; init; }
            public required int FillHeight { get; init; }
            public required int OffsetX { get; init; }
            public required int OffsetY { get; init; }
            public required int Overlap { get; init; }
            public required List<MarkerPartData> MarkerParts { get; init; }
            public required long Seed { get; init; }
            public required int MaxDepth { get; init; }
            public required bool IsAligned { get; init; }
            public required CancellationToken CancelSignal { get; init; }
            public List<PolygonFiber> Fibers { get; set; } = new List<PolygonFiber>();
            public List<List<List<ScaledPoint>>> LayerGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> HatchGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> SupportGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<PolygonFiber> PendingFibers { get; set; } = new List<PolygonFiber>();
            public List<List<List<ScaledPoint>>> InfillGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> BorderGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> SkinGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> BridgeGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> GapGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> WipeGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> ScratchGroups { get; set; } = new List<List<List<ScaledPoint>>>();
            public bool HasPerimeters { get; set; }
            public bool HasInfill { get; set; }
            public FiberPerimeterGenerationStatus PerimeterStatus { get; set; } = FiberPerimeterGenerationStatus.NotStarted;
        }

        /// <summary>
        /// Members are init-only, so values are fixed once the object is created. List members
        /// default to empty lists, so an unset group reads as empty instead of null.
        /// </summary>
        internal sealed class FiberResult
        {
            public int LayerNumber { get; init; }
            public List<PolygonFiber> FiberPolygons { get; init; } = new List<PolygonFiber>();
            public List<List<List<ScaledPoint>>> Outlines { get; init; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> HoleGroups { get; init; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> SupportOutlines { get; init; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> InfillOutlines { get; init; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> SkinOutlines { get; init; } = new List<List<List<ScaledPoint>>>();
            public List<List<List<ScaledPoint>>> BridgeOutlines { get; init; } = new List<List<List<ScaledPoint>>>();
            public int Depth { get; init; }
            public double Ratio { get; init; }
        }

        internal sealed partial class FillResult
        {
            /// <summary>
            /// Being readonly, this reference can be assigned only in an initializer or constructor
            /// and not replaced later.
            /// </summary>
            private readonly FiberResult options;
        }
    }
}
