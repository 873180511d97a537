/*
 * Carries one wall family in double-precision geometry: a name, groups of outer and inner wall
 * paths, and the area left after the family. FromCompatibility builds it from a
 * ClassicWallFamilyPlan by turning each Segment list into a WallPathD. ToCompatibility goes the
 * other way through WallPathD.ToSegments, so either form can be handed across at a boundary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
    public sealed class ClassicWallFamilyPlanD
    {
        /// <summary>
        /// Each field starts empty, so a property left out of an object initializer reads as an
        /// empty string, list or polygon set rather than null.
        /// </summary>
        private readonly string name = string.Empty;
        private readonly List<List<WallPathD>> outers = new List<List<WallPathD>>();
        private readonly List<List<WallPathD>> inners = new List<List<WallPathD>>();
        private readonly ExPolygonsD residualAfterFamily = GeometryDModel.CreateEmptyPolygons();

        public string Name
        {
            get { return name; }
            init { name = value; }
        }

        /// <summary>
        /// The getter returns the live list, so callers can still add or remove groups even though
        /// the reference itself is init-only.
        /// </summary>
        public List<List<WallPathD>> Outers
        {
            get { return outers; }
            init { outers = value; }
        }

        public List<List<WallPathD>> Inners
        {
            get { return inners; }
            init { inners = value; }
        }

        public ExPolygonsD ResidualAfterFamily
        {
            get { return residualAfterFamily; }
            init { residualAfterFamily = value; }
        }

        internal static ClassicWallFamilyPlanD FromCompatibility(ClassicWallFamilyPlan plan)
        {
            return new ClassicWallFamilyPlanD
            {
                Name = plan.Name,
                Outers = ConvertWallGroups(plan.Outers),
                Inners = ConvertWallGroups(plan.Inners),
                ResidualAfterFamily = WallGeometryDAdapter.ToExPolygons(plan.ResidualAfterFamily),
            };
        }

        internal ClassicWallFamilyPlan ToCompatibility()
        {
            // Outers and Inners are appended with AddRange rather than assigned, so they land in
            // whatever lists the new plan already holds.
            var plan = new ClassicWallFamilyPlan
            {
                Name = Name,
                ResidualAfterFamily = GeometryDAdapter.ToExPolygons(ResidualAfterFamily),
            };

            plan.Outers.AddRange(ConvertWallGroups(Outers));
            plan.Inners.AddRange(ConvertWallGroups(Inners));
            return plan;
        }

        /// <summary>
        /// A null sequence of groups gives an empty outer list, and a null group gives an empty
        /// inner list; FromSegments also turns a null path into an empty, open WallPathD.
        /// </summary>
        private static List<List<WallPathD>> ConvertWallGroups(
            IEnumerable<IEnumerable<List<Segment>>> groups)
        {
            return groups?
                .Select(group => group?
                    .Select(path => WallPathD.FromSegments(path))
                    .ToList() ?? new List<WallPathD>())
                .ToList() ?? new List<List<WallPathD>>();
        }

        /// <summary>
        /// Each WallPathD becomes one List&lt;Segment&gt; in its original order, and a null group
        /// becomes an empty list of segment lists.
        /// </summary>
        private static List<List<List<Segment>>> ConvertWallGroups(
            IEnumerable<IEnumerable<WallPathD>> groups)
        {
            return groups?
                .Select(group => group?.Select(path => path.ToSegments()).ToList() ?? new List<List<Segment>>())
                .ToList() ?? new List<List<List<Segment>>>();
        }
    }
}
