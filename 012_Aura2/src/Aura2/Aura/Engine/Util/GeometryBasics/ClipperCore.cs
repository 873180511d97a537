using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// The scale between the surfaces' millimetre paths and the scaled points the contour cleanup
    /// works on, and the polygon clipper it rebuilds topology with.
    /// </summary>
    public static class ClipperCore
    {
        /// <summary>
        /// Millimetres per scaled-point unit: a scaled point counts microns.
        /// </summary>
        public const double scaling = 1.0 / ScaledPoint.MicronsPerMillimetre;

        /// <summary>
        /// The power of the scaling that turns millimetres into scaled-point units
        /// (scaling to the power -1, that is 1000 units per millimetre).
        /// </summary>
        public const int cliper2UnitsAfterScaling = -1;

        /// <summary>
        /// A fresh polygon clipper with its default settings.
        /// </summary>
        public static PolygonClipper PolygonClipperUnity() => new PolygonClipper();

        public static bool AddClipPolyPolygon(PolygonClipper clipper, List<List<ScaledPoint>> paths, GeometryPathRole role, bool closed) =>
            clipper.AddPaths(paths, role, closed);

        /// <summary>
        /// Runs the operation with the fill rule on both subject and clip, the result loops
        /// written into the solution.
        /// </summary>
        public static bool ExecuteClipping2(PolygonClipper clipper, GeometryClipType clipType, List<List<ScaledPoint>> solution, GeometryFillRule fillRule) =>
            clipper.Execute(clipType, solution, fillRule);
    }
}
