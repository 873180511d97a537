/*
 * Holds a fiber path as a segment list with a tail segment list and two optional coverage sets.
 * Polygon, Segments1 and Polygon1 read and write one field, and Coverage and
 * AcceptedClosedLoopCoverage share another, so assigning through any alias changes the others.
 * Create only forwards to the constructor.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public class PolygonFiber
    {
        private List<Segment> polygon;

        private List<Segment> tail;

        /// <summary>
        /// Null unless the caller supplies it; the same holds for physicalCoverage.
        /// </summary>
        private List<List<ScaledPoint>> acceptedClosedLoopCoverage;

        private List<List<List<ScaledPoint>>> physicalCoverage;


        //*****
        // PolygonFiber.PolygonFiber()
        //*****
        // Constructors.
        public PolygonFiber(List<Segment> polygon, List<Segment> tail,
            List<List<ScaledPoint>> acceptedClosedLoopCoverage = null,
            List<List<List<ScaledPoint>>> physicalCoverage = null)
        {
            // The lists are stored by reference, so later changes the caller makes to them show up
            // in this fiber.
            this.Polygon = polygon;
            this.Tail = tail;
            this.AcceptedClosedLoopCoverage = acceptedClosedLoopCoverage;
            this.PhysicalCoverage = physicalCoverage;
        }

        public List<Segment> Polygon { get => polygon; set => polygon = value; }
        public List<Segment> Tail { get => tail; set => tail = value; }
        public List<List<ScaledPoint>> AcceptedClosedLoopCoverage { get => acceptedClosedLoopCoverage; set => acceptedClosedLoopCoverage = value; }
        public List<List<List<ScaledPoint>>> PhysicalCoverage { get => physicalCoverage; set => physicalCoverage = value; }

        /// <summary>
        /// The fiber's path under the names the inset code uses.
        /// </summary>
        public List<Segment> Segments1 { get => polygon; set => polygon = value; }
        public List<Segment> Polygon1 { get => polygon; set => polygon = value; }
        /// <summary>
        /// PhysicalCoverage has no alias.
        /// </summary>
        public List<List<ScaledPoint>> Coverage { get => acceptedClosedLoopCoverage; set => acceptedClosedLoopCoverage = value; }

        public static PolygonFiber Create(List<Segment> polygon, List<Segment> tail,
            List<List<ScaledPoint>> acceptedClosedLoopCoverage = null,
            List<List<List<ScaledPoint>>> physicalCoverage = null)
            => new PolygonFiber(polygon, tail, acceptedClosedLoopCoverage, physicalCoverage);
    }


}
