/*
 * Holds per-layer support geometry as lists of polygon groups and counts how many groups qualify,
 * and packages a tree-support path group for consumers. PendingCount reads the polygon-group
 * fields declared below; it does not read contours, bridges, ceilings or gaps.
 * OrderedTreeSupportPathGroup is built internally from a contour, its segment paths and infill
 * areas, and exposes them read-only by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        internal partial class LayerData2
        {
            public int PendingCount
            {
                get
                {
                    // The count starts from a fixed base of 3, so a layer with no qualifying
                    // groups still reports 3. For example, two contour sets of exactly three
                    // polygons plus one non-empty fill give 3 + 2 + 1 = 6.
                    int pending = 3;
                    // Each null check lets a set that is null count as zero instead of throwing.
                    if (this.contourSets != null)
                        pending += this.contourSets.Count<List<List<ScaledPoint>>>(c => c != null && c.Count == 3);
                    if (this.infillSets != null)
                        pending += this.infillSets.Count<List<List<ScaledPoint>>>(a => a != null && a.Count == 3);
                    if (this.infillAreaSets != null)
                        pending += this.infillAreaSets.Count<List<List<ScaledPoint>>>(a => a != null && a.Count == 3);
                    if (this.floors != null)
                        pending += this.floors.Count<List<List<ScaledPoint>>>(a => a != null && a.Count == 3);
                    // For fills, overhangs, ribs and path sets, any non-null entry with at least
                    // one polygon counts, whatever its size.
                    if (this.fills != null)
                        pending += this.fills.Count<List<List<ScaledPoint>>>(a => a != null && a.Any<List<ScaledPoint>>());
                    if (this.overhangs != null)
                        pending += this.overhangs.Count<List<List<ScaledPoint>>>(a => a != null && a.Any<List<ScaledPoint>>());
                    if (this.ribs != null)
                        pending += this.ribs.Count<List<List<ScaledPoint>>>(a => a != null && a.Any<List<ScaledPoint>>());
                    if (this.pathSets != null)
                        pending += this.pathSets.Count<List<List<ScaledPoint>>>(a => a != null && a.Any<List<ScaledPoint>>());
                    return pending;
                }
            }

            /// <summary>
            /// Every field starts as an empty list, so a new instance reports PendingCount 3.
            /// </summary>
            private List<List<ScaledPoint>> contours = new List<List<ScaledPoint>>();
            private List<List<List<ScaledPoint>>> contourSets = new List<List<List<ScaledPoint>>>();
            private List<List<List<ScaledPoint>>> infillSets = new List<List<List<ScaledPoint>>>();
            private List<List<List<ScaledPoint>>> infillAreaSets = new List<List<List<ScaledPoint>>>();
            private List<List<ScaledPoint>> bridges = new List<List<ScaledPoint>>();
            private List<List<List<ScaledPoint>>> pathSets = new List<List<List<ScaledPoint>>>();
            private List<List<ScaledPoint>> ceilings = new List<List<ScaledPoint>>();
            private List<List<List<ScaledPoint>>> floors = new List<List<List<ScaledPoint>>>();
            private List<List<List<ScaledPoint>>> fills = new List<List<List<ScaledPoint>>>();
            private List<List<ScaledPoint>> gaps = new List<List<ScaledPoint>>();
            private List<List<List<ScaledPoint>>> overhangs = new List<List<List<ScaledPoint>>>();
            private List<List<List<ScaledPoint>>> ribs = new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Immutable holder whose properties hand back the stored lists themselves, so callers can
        /// change their contents.
        /// </summary>
        public sealed class OrderedTreeSupportPathGroup
        {
            private readonly List<List<ScaledPoint>> contour;
            private readonly List<List<Segment>> paths;
            private readonly List<List<List<ScaledPoint>>> infillAreas;
            private readonly List<List<Segment>> infillPaths;

            public List<List<ScaledPoint>> Contour => contour;

            public List<List<Segment>> Paths => paths;

            public List<List<List<ScaledPoint>>> InfillAreas => infillAreas;

            public List<List<Segment>> InfillPaths => infillPaths;

            internal OrderedTreeSupportPathGroup(
                List<List<ScaledPoint>> contour,
                List<List<Segment>> paths,
                List<List<List<ScaledPoint>>> infillAreas)
            {
                // The passed lists are stored by reference, so later edits by the caller show
                // through the properties.
                this.contour = contour;
                this.paths = paths;
                this.infillAreas = infillAreas;
                // Infill paths always start empty; no constructor argument fills them.
                this.infillPaths = new List<List<Segment>>();
            }
        }
    }
}
