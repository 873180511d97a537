namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;

    /// <summary>
    /// Clipper2 double-precision path helpers for the wall-planning geometry.
    /// </summary>
    public static class GeometryDAdapter
    {
        /// <summary>A new path with no points.</summary>
        public static Geometry.PathD Empty() => new Geometry.PathD();

        /// <summary>
        /// The paths (millimetres) unioned under the fill rule and grouped into islands with their
        /// holes.
        /// </summary>
        public static ExPolygonsD ToExPolygons(Geometry.PathsD paths, Geometry.FillRule fillRule)
        {
            if (paths == null || paths.Count == 0)
                return GeometryDModel.CreateEmptyPolygons();
            var tree = new Geometry.PolyTreeD();
            var clipper = new Geometry.ClipperD(5);
            clipper.AddSubject(paths);
            clipper.Execute(Geometry.ClipType.Union, fillRule, tree);
            return WallGeometryDAdapter.ToExPolygons(tree);
        }

        /// <summary>
        /// The islands back in scaled points (outer loop first, then its holes).
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> ToExPolygons(ExPolygonsD polygons)
        {
            var islands = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>();
            if (polygons == null)
                return islands;
            foreach (ExPolygonD polygon in polygons)
                islands.Add(WallGeometryDAdapter.ToCompatibilityIsland(polygon.ToPaths()));
            return islands;
        }

        /// <summary>
        /// The islands' loops as one set of paths in millimetres (scaled points divided by
        /// ExPolygon.SCALING_FACTOR); loops of fewer than three points are left out.
        /// </summary>
        public static Geometry.PathsD ToPaths(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> islands)
        {
            var paths = new Geometry.PathsD();
            if (islands == null)
                return paths;
            foreach (var island in islands)
            {
                if (island == null)
                    continue;
                foreach (var loop in island)
                {
                    if (loop == null || loop.Count < 3)
                        continue;
                    var path = new Geometry.PathD(loop.Count);
                    foreach (var point in loop)
                        path.Add(new Geometry.PointD(point.X / ExPolygon.SCALING_FACTOR, point.Y / ExPolygon.SCALING_FACTOR));
                    paths.Add(path);
                }
            }
            return paths;
        }
    }
}
