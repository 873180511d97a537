/*
 * Holds a list of ExPolygon shapes and applies whole-set operations to it: totals of points and
 * area, emptiness checks, offsetting, simplifying, and conversion to islands or flat polygon
 * lists. Most operations skip empty members, so a result can hold fewer shapes than the source.
 * Offset, ToIslands, FromIslands and ToPolygons build new collections, while Simplify and
 * RemoveEmpty change this one in place.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public class ExPolygons : List<ExPolygon>
    {
        public List<ExPolygon> expolygons { get; set; } = new List<ExPolygon>();
        
        /// <summary>
        /// Hides List.Add rather than overriding it, so a call through a List&lt;ExPolygon&gt;
        /// reference goes to the base method; both paths append in the same way.
        /// </summary>
        new public void Add(ExPolygon expolygon)
        {
            base.Add(expolygon);
        }

        public ExPolygons() : base()
        {
        }

        public ExPolygons(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Adds the given shapes by reference, without cloning, and drops nulls; a null collection
        /// yields an empty list.
        /// </summary>
        public ExPolygons(IEnumerable<ExPolygon> collection) : this()
        {
            if (collection != null)
            {
                foreach (var poly in collection)
                {
                    if (poly != null)
                    {
                        this.Add(poly);
                    }
                }
            }
        }

        /// <summary>
        /// Deep copy: each non-null member is cloned, so later changes to the copy do not reach the
        /// source.
        /// </summary>
        public ExPolygons(ExPolygons other) : this()
        {
            if (other != null && other.Count > 0)
            {
                foreach (var expolygon in other)
                {
                    if (expolygon != null)
                    {
                        this.Add(expolygon.Clone());
                    }
                }
            }
        }

        public int TotalPointCount => (from e in this select e.TotalPointCount()).Sum();

        public double TotalArea => (from e in this select e.Area()).Sum();

        /// <summary>
        /// Divides the summed area by 1,000,000, so a total of 2,500,000 gives 2.5.
        /// </summary>
        public double TotalAreaMM2 => TotalArea / 1000000.0;

        /// <summary>
        /// True when there are no members or when every member is itself empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (Count != 0)
            {
                return this.All((ExPolygon expoly) => expoly.IsEmpty());
            }

            return true;
        }

        public ExPolygons Clone()
        {
            return new ExPolygons(this);
        }

        public void RemoveEmpty()
        {
            this.RemoveAll((ExPolygon expoly) => expoly == null || expoly.IsEmpty());
        }

        /// <summary>
        /// Empty inputs are skipped and shapes that vanish after offsetting are dropped, so a large
        /// inward distance can return an empty collection.
        /// </summary>
        public ExPolygons Offset(double offsetDistance)
        {
            ExPolygons exPolygons = new ExPolygons();
            foreach (ExPolygon expolygon in this)
            {
                if (expolygon.IsEmpty()) continue;
                ExPolygon exPolygon = expolygon.Offset(offsetDistance);
                if (!exPolygon.IsEmpty())
                {
                    exPolygons.Add(exPolygon);
                }
            }
            return exPolygons;
        }

        /// <summary>
        /// Simplifies each member in place with the same tolerance, passing over null entries.
        /// </summary>
        public void Simplify(double tolerance = 10.0)
        {
            foreach (var exPolygon in this)
            {
                exPolygon?.Simplify(tolerance);
            }
        }

        public List<List<List<ScaledPoint>>> ToIslands()
        {
            List<List<List<ScaledPoint>>> list = new List<List<List<ScaledPoint>>>();
            foreach (ExPolygon expolygon in this)
            {
                if (!expolygon.IsEmpty())
                {
                    list.Add(expolygon.ToIsland());
                }
            }
            return list;
        }

        /// <summary>
        /// A null or empty island list gives an empty collection, and islands that build an empty
        /// shape are left out.
        /// </summary>
        public static ExPolygons FromIslands(List<List<List<ScaledPoint>>> islands)
        {
            var result = new ExPolygons();
            if (islands != null && islands.Count > 0)
            {
                foreach (var island in islands)
                {
                    ExPolygon exPolygon = ExPolygon.FromIsland(island);
                    if (!exPolygon.IsEmpty())
                    {
                        result.Add(exPolygon);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens the contours of every non-empty member into one Polygons list, in member order.
        /// </summary>
        public Polygons ToPolygons()
        {
            var result = new Polygons();
            foreach (ExPolygon expolygon in this)
            {
                if (!expolygon.IsEmpty())
                {
                    result.AddRange(expolygon.ToPolygons());
                }
            }
            return result;
        }

        public override string ToString()
        {
            return $"ExPolygons {{ Count = {Count}, TotalPoints = {TotalPointCount}, TotalAreaMM2 = {TotalAreaMM2:F2} }}";
        }
    }
}
