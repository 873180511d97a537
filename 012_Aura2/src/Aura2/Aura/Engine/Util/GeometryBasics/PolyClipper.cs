using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Loop-set subtraction for the polygon helpers' Difference.
    /// </summary>
    public static class PolyClipper
    {
        /// <summary>
        /// The subject loops minus the clip loops (non-zero fill: holes wind opposite to their
        /// outer loop), the result cleaned by the clear distance (small loops kept when
        /// doNotDeleteSmallArea) and grouped into islands. The result never shares lists with the
        /// subject, so alwaysCloneSubject needs no extra copy here.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Subtract(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip, int clearDistance, bool doNotDeleteSmallArea, bool alwaysCloneSubject)
        {
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();
            var difference = Clipper.Difference(ToPaths(subject), ToPaths(clip ?? new List<List<ScaledPoint>>()), FillRule.NonZero);
            var loops = difference.Where(p => p.Count > 2).Select(p => p.Select(q => new ScaledPoint(q.X, q.Y, 0L)).ToList()).ToList();
            return PolygonHelper.CleanPolygons(loops, clearDistance, doNotDeleteSmallArea)
                                .Where(loop => loop != null && loop.Count > 2).ToList()
                                .GetIslands();
        }

        public static List<List<List<ScaledPoint>>> Subtract(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip, int clearDistance, bool alwaysCloneSubject) =>
            Subtract(subject, clip, clearDistance, false, alwaysCloneSubject);

        private static Paths64 ToPaths(List<List<ScaledPoint>> loops) =>
            new Paths64(loops.Where(l => l != null && l.Count > 2).Select(l => new Path64(l.Select(p => new Point64(p.X, p.Y)))));
    }
}
