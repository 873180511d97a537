/*
 * Exposes a micro layer's skin, overhang and solid regions as nested point lists, and turns them
 * into surface geometry for later filling. ApplyGeometryInfill merges one region into either the
 * top or the lower set of surfaces, and ApplySkinInfillAreas rebuilds several surfaces straight
 * from the stored lists. The static helpers report counts, signed area and bounds of a nested area
 * for diagnostics. The Has* checks only ask whether an outer list has entries.
 */
#nullable enable
namespace Aura2.EntityFiller.MicroLayer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Aura2.Aura.Engine.Util;
    using Aura2.Aura.Engine.Util.GeometryBasics;
    using Aura2.Geometry;
    using Aura2.LayersStruct;

    using static Aura2.Aura.Engine.Util.SafeListExtension;


    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// The reserved-area flags can be read by anyone but set only by this class and its
        /// subclasses.
        /// </summary>
        public bool HasTopSolidSkinReservedArea { get => hasTopSolidSkinReservedArea; protected set => hasTopSolidSkinReservedArea = value; }
        public bool HasBridgeUnderTopIntermediateSkinReservedArea { get => hasBridgeUnderTopIntermediateSkinReservedArea; protected set => hasBridgeUnderTopIntermediateSkinReservedArea = value; }
        public bool HasSolidSkinReservedArea { get => hasSolidSkinReservedArea; protected set => hasSolidSkinReservedArea = value; }

        public bool IsTopMostMacroLayer { get => isTopLocked; protected set => isTopLocked = value; }
        public bool IsBottomMacroLayer { get => isBottomMacroLayer; protected set => isBottomMacroLayer = value; }
        public bool IsBottomMostMacroLayer { get => isBottomMostMacroLayer; protected set => isBottomMostMacroLayer = value; }

        /// <summary>
        /// Each area is a list of groups, each group a list of closed contours of scaled points;
        /// several properties store their data in fields under other names.
        /// </summary>
        public List<List<List<ScaledPoint>>> TopSkinInfillArea { get => fillPolygons; set => fillPolygons = value; }
        public List<List<List<ScaledPoint>>> TopMostSkinInfillArea { get => supportPolygons; set => supportPolygons = value; }
        public List<List<List<ScaledPoint>>> TopIntermediateSkinInfillArea { get => bridgePolygons; set => bridgePolygons = value; }
        public List<List<List<ScaledPoint>>> BridgeUnderTopIntermediateSkinInfillArea { get => bridgeUnderTopIntermediateSkinInfillArea; set => bridgeUnderTopIntermediateSkinInfillArea = value; }
        internal List<ScaledPathSet> ExtrusionSegments => extrusionSegments;
        public List<List<List<ScaledPoint>>> BottomSkinInfillArea { get => bottomSkinInfillArea; set => bottomSkinInfillArea = value; }
        public List<List<List<ScaledPoint>>> BottomMostSkinInfillArea { get => bottomMostSkinInfillArea; set => bottomMostSkinInfillArea = value; }
        public List<List<List<ScaledPoint>>> BottomIntermediateSkinInfillArea { get => bottomIntermediateSkinInfillArea; set => bottomIntermediateSkinInfillArea = value; }
        public List<List<List<ScaledPoint>>> OverhangInfillArea { get => innerPolygons; set => innerPolygons = value; }
        public List<List<List<ScaledPoint>>> SolidAboveOverhangInfillArea { get => outerPolygons; set => outerPolygons = value; }
        public List<List<List<ScaledPoint>>> SolidAreaOwnedByMicroMacro { get => perimeterPolygons; set => perimeterPolygons = value; }
        public List<List<List<ScaledPoint>>> FiberSolidAreaOwnedByMicroMacro { get => fiberSolidAreaOwnedByMicroMacro; set => fiberSolidAreaOwnedByMicroMacro = value; }
        public List<List<List<ScaledPoint>>> SolidAreaOwnedByMicroRegular { get => floorPolygons; set => floorPolygons = value; }
        public List<List<List<ScaledPoint>>> TotalSolidArea { get => totalSolidArea; set => totalSolidArea = value; }
        public List<List<List<ScaledPoint>>> BelowFiberSolidArea { get => belowFiberSolidArea; private set => belowFiberSolidArea = value; }

        /// <summary>
        /// The extrusion context and its ready flag have private setters, so only code inside this
        /// class can change them.
        /// </summary>
        internal RegionGroups ExtrusionContext { get => extrusionContext; private set => extrusionContext = value; }
        internal bool IsExtrusionReady { get => isExtrusionReady; private set => isExtrusionReady = value; }

        internal void ApplyGeometryInfill(SurfaceGeometryD area, SurfaceGeometryD clip, bool isTop, bool apply)
        {
            // Skips the merge entirely when the caller disables it or the area has no area, so the
            // existing surfaces stay as they were.
            if (!apply || !area.HasAreaD())
            {
                return;
            }

            // Only the part of the area that also lies inside the clip, with even-odd filling,
            // goes to the top-most or intermediate surfaces; the unclipped area feeds the
            // solid-skin or overhang surfaces.
            SurfaceGeometryD clipped = area.Intersect(clip, Clipper2Lib.FillRule.EvenOdd);

            if (isTop)
            {
                SolidSkinSurfaces = SurfaceConverter.Union(TopSkinInfillArea, area);
                TopMostSurfaces = SurfaceConverter.Union(TopMostSkinInfillArea, clipped);

                // Returning here keeps a top region out of the overhang and intermediate surfaces
                // below.
                return;
            }

            OverhangSurfaces = SurfaceConverter.Union(OverhangInfillArea, area);
            IntermediateSurfaces = SurfaceConverter.Union(BottomIntermediateSkinInfillArea, clipped);
        }

        internal void ApplySkinInfillAreas()
        {
            // Each surface is overwritten from its stored list rather than merged, so anything a
            // previous ApplyGeometryInfill call added to these surfaces is replaced.
            OverhangSurfaces = SurfaceConverter.ToSurface(BottomSkinInfillArea);
            BottomSurfaces = SurfaceConverter.ToSurface(BottomMostSkinInfillArea);
            SolidSkinSurfaces = SurfaceConverter.ToSurface(BottomMostSkinInfillArea);
            BottomMostSurfaces = SurfaceConverter.ToSurface(boundaryPaths);
        }

        private static string DescribeAreaCounts(List<List<List<ScaledPoint>>> a)
        {
            if (!TrueAny(a))
            {
                return "area empty";
            }

            // Null groups and empty contours are dropped, so the polygon and point counts cover
            // only contours that have points.
            List<List<ScaledPoint>> contours = a.Where(c => c != null).SelectMany(c => c)
                .Where(p => p is { Count: > 0 }).ToList();

            if (contours.Count == 0)
            {
                return $"Loops: {a.Count}, no polygons with points";
            }

            List<ScaledPoint> points = contours.SelectMany(p => p).ToList();
            // Sums signed contour areas, so contours of opposite winding cancel each other, for
            // example an outer ring and a hole.
            double area = a.Sum(c => c?.Sum(ContourArea) ?? 0D);

            // Area is divided by 1,000,000 and coordinates by 1,000, which keeps the area on the
            // square of the coordinate scale; the invariant culture fixes the decimal separator.
            return string.Format(CultureInfo.InvariantCulture,
                    "\n Loops: {0}, Polygons: {1}, Points: {2}, Area: {3}, minX: {4}, minY: {5}, maxX: {6}, maxY: {7}",
                    a.Count, contours.Count, points.Count, area / 1000000D,
                    points.Min(p => p.GetX()) / 1000D, points.Min(p => p.GetY()) / 1000D,
                    points.Max(p => p.GetX()) / 1000D, points.Max(p => p.GetY()) / 1000D);
        }

        private static double ContourArea(List<ScaledPoint> path)
        {
            // Fewer than three points cannot enclose area, so such contours count as zero.
            if (path is null || path.Count < 3)
            {
                return 0D;
            }

            double sum = 0D;

            // Shoelace sum over every edge from j to i, with j starting at the last point so the
            // closing edge is included; the double cast makes the whole product double arithmetic.
            // For the square (0,0),(10,0),(10,10),(0,10) only the edge (10,0)->(10,10) adds
            // anything, giving -200, so the result is -100. The sign depends on the winding
            // direction.
            for (int i = 0, j = path.Count - 1; i < path.Count; j = i++)
            {
                sum += ((double)path[j].GetX() + path[i].GetX()) * ((double)path[j].GetY() - path[i].GetY());
            }

            return sum / 2D;
        }

        private static BoundingBox ComputeAreaBounds(
            List<List<List<ScaledPoint>>> a)
        {
            // A null area and an area with no points both give a zero-sized box at the origin
            // rather than throwing.
            if (a is null)
            {
                return new(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));
            }

            List<ScaledPoint> points = a.Where(c => c != null).SelectMany(c => c)
                .Where(p => p != null).SelectMany(p => p).ToList();

            if (!TrueAny(points))
            {
                return new(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));
            }

            // Z is always 0, so the box only bounds X and Y.
            return new(new ScaledPoint(points.Min(p => p.GetX()), points.Min(p => p.GetY()), 0),
                new ScaledPoint(points.Max(p => p.GetX()), points.Max(p => p.GetY()), 0));
        }

        private BoundingBox GetRequiredBoundingBox()
        {
            // Throws when no bounding box has been set yet.
            return boundingBoxD ?? throw new InvalidOperationException();
        }

        /// <summary>
        /// Counts only the outer list, so groups holding no contours still count as an area being
        /// present.
        /// </summary>
        public bool HasTopSkinInfillArea() => TopSkinInfillArea.Count > 0;
        public bool HasTopMostSkinInfillArea() =>
            TopMostSkinInfillArea.Count > 0;
        public bool HasTopIntermediateSkinArea() => TopIntermediateSkinInfillArea.Count > 0;
        public bool HasBridgeUnderTopIntermediateSkinInfillArea() =>
            BridgeUnderTopIntermediateSkinInfillArea.Count > 0;
        public bool HasBottomSkinInfillArea() => BottomSkinInfillArea.Count > 0;
        public bool HasBottomMostSkinInfillArea() =>
            BottomMostSkinInfillArea.Count > 0;
    }
}
