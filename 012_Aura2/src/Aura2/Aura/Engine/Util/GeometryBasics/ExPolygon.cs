using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// One polygon with holes: an outer contour and the hole paths inside it, in scaled units
    /// (written from the uses in ExPolygons and the fillers).
    /// </summary>
    public class ExPolygon
    {
        /// <summary>
        /// Scaled units per millimetre, the same scale as ScaledPoint.
        /// </summary>
        public const double SCALING_FACTOR = ScaledPoint.MicronsPerMillimetre;

        public List<ScaledPoint> Contour { get; set; } = new List<ScaledPoint>();

        public Polygons Holes { get; set; } = new Polygons();

        public ExPolygon()
        {
        }

        public ExPolygon(List<ScaledPoint> contour)
        {
            Contour = contour ?? new List<ScaledPoint>();
        }

        public ExPolygon(List<ScaledPoint> contour, Polygons holes) : this(contour)
        {
            Holes = holes ?? new Polygons();
        }

        public bool IsEmpty() => Contour == null || Contour.Count < 3;

        public int TotalPointCount() => (Contour?.Count ?? 0) + Holes.Sum(h => h?.Count ?? 0);

        /// <summary>
        /// Outer area less the holes' areas, in squared scaled units.
        /// </summary>
        public double Area()
        {
            if (IsEmpty()) return 0.0;
            double area = System.Math.Abs(PolygonClipper.Area(Contour));
            foreach (var hole in Holes)
            {
                if (hole != null && hole.Count >= 3) area -= System.Math.Abs(PolygonClipper.Area(hole));
            }
            return area;
        }

        public ExPolygon Clone()
        {
            return new ExPolygon(new List<ScaledPoint>(Contour), new Polygons(Holes.Select(h => new List<ScaledPoint>(h))));
        }

        /// <summary>
        /// Offsets the contour and holes together; the first outer region of the result, with its
        /// holes, is returned (an empty polygon when nothing is left).
        /// </summary>
        public ExPolygon Offset(double offsetDistance)
        {
            if (IsEmpty()) return new ExPolygon();
            var offset = new PolygonOffset();
            offset.AddPaths(ToPolygons(), GeometryJoinType.Miter, GeometryEndType.Polygon);
            var tree = new PolygonTree();
            offset.Execute(ref tree, offsetDistance);
            foreach (var node in tree.Childs)
            {
                if (node.IsHole || node.Contour.Count < 3) continue;
                var result = new ExPolygon(new List<ScaledPoint>(node.Contour));
                foreach (var hole in node.Childs)
                {
                    result.Holes.Add(new List<ScaledPoint>(hole.Contour));
                }
                return result;
            }
            return new ExPolygon();
        }

        /// <summary>
        /// Simplifies the contour and every hole in place (Douglas-Peucker with the tolerance in
        /// scaled units).
        /// </summary>
        public void Simplify(double tolerance = 10.0)
        {
            long tol = (long)tolerance;
            if (Contour != null && Contour.Count > 3)
                Contour = global::Aura2.Aura.Engine.Util.GeometryBasics.Simplify.SimplifyUtility.DuglasPeucker(Contour, tol);
            for (int i = 0; i < Holes.Count; i++)
            {
                if (Holes[i] != null && Holes[i].Count > 3)
                    Holes[i] = global::Aura2.Aura.Engine.Util.GeometryBasics.Simplify.SimplifyUtility.DuglasPeucker(Holes[i], tol);
            }
        }

        /// <summary>
        /// The contour first, then the holes.
        /// </summary>
        public List<List<ScaledPoint>> ToIsland()
        {
            var island = new List<List<ScaledPoint>> { Contour };
            island.AddRange(Holes);
            return island;
        }

        /// <summary>
        /// The island's first path is the contour and the rest are holes; a null or empty island
        /// gives an empty polygon.
        /// </summary>
        public static ExPolygon FromIsland(List<List<ScaledPoint>> island)
        {
            if (island == null || island.Count == 0) return new ExPolygon();
            return new ExPolygon(island[0], new Polygons(island.Skip(1)));
        }

        public Polygons ToPolygons()
        {
            var polygons = new Polygons { Contour };
            polygons.AddRange(Holes);
            return polygons;
        }
    }
}
