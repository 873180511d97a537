/*
 * Turns wall geometry from Clipper2 paths, Clipper2 polygon trees and nested ScaledPoint island
 * lists into ExPolygonsD. It also turns double paths back into one ScaledPoint island. Flat paths
 * go through GeometryDAdapter with the NonZero fill rule, while trees are walked by
 * AppendLegacyIsland, which rebuilds outer-with-holes polygons from the tree's nesting.
 */
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
    public static class WallGeometryDAdapter
    {
        public static ExPolygonsD ToExPolygons(Geometry.PathsD paths)
            => GeometryDAdapter.ToExPolygons(paths, Geometry.FillRule.NonZero);

        public static ExPolygonsD ToExPolygons(Geometry.PolyTreeD hierarchy)
        {
            var result = GeometryDModel.CreateEmptyPolygons();
            if (hierarchy == null)
                return result;

            foreach (Geometry.PolyPathD child in hierarchy)
                AppendLegacyIsland(child, result);

            return result;
        }

        public static ExPolygonsD ToExPolygons(IEnumerable<List<List<Aura2.Geometry.ScaledPoint>>> islands)
            => GeometryDAdapter.ToExPolygons(GeometryDAdapter.ToPaths(islands), Geometry.FillRule.NonZero);

        public static List<List<Aura2.Geometry.ScaledPoint>> ToCompatibilityIsland(Geometry.PathsD paths)
        {
            if (paths == null || paths.Count == 0)
                return new List<List<Aura2.Geometry.ScaledPoint>>();

            var island = new List<List<Aura2.Geometry.ScaledPoint>>(paths.Count);
            foreach (Geometry.PathD path in paths)
            {
                if (path == null)
                    continue;

                var resultPath = new List<Aura2.Geometry.ScaledPoint>(path.Count);
                foreach (Geometry.PointD point in path)
                {
                    // Coordinates are multiplied by SCALING_FACTOR and rounded away from zero, so
                    // a scaled 2.5 becomes 3 and −2.5 becomes −3, where the default even rounding
                    // would give 2 and −2.
                    resultPath.Add(new Aura2.Geometry.ScaledPoint(
                        (long)Math.Round(point.x * ExPolygon.SCALING_FACTOR, MidpointRounding.AwayFromZero),
                        (long)Math.Round(point.y * ExPolygon.SCALING_FACTOR, MidpointRounding.AwayFromZero),
                        ConstantProvider.GetConstant(3)));
                }

                island.Add(resultPath);
            }

            return island;
        }

        /// <summary>
        /// Walks the tree depth first. A non-hole node with at least three points becomes one
        /// ExPolygonD whose holes are its direct hole children that also have at least three
        /// points. Every child is then visited, so islands inside holes become their own polygons:
        /// an outer A holding a hole H that holds an island B yields A with hole H, then B. Nodes
        /// with fewer than three points are dropped, but their children are still visited.
        /// </summary>
        private static void AppendLegacyIsland(
            Geometry.PolyPathD path,
            ICollection<ExPolygonD> result)
        {
            if (path.Polygon != null && path.Polygon.Count >= 3)
            {
                bool isHole = path.IsHole;
                if (!isHole)
                {
                    var holes = new Geometry.PathsD();
                    foreach (Geometry.PolyPathD child in path)
                    {
                        if (child.IsHole &&
                            child.Polygon != null &&
                            child.Polygon.Count >= 3)
                        {
                            holes.Add(new Geometry.PathD(child.Polygon));
                        }
                    }

                    result.Add(new ExPolygonD(path.Polygon, holes));
                }
            }

            foreach (Geometry.PolyPathD child in path)
                AppendLegacyIsland(child, result);
        }
    }
}
