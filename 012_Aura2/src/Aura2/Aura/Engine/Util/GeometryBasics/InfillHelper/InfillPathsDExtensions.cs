using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// The path-set operations the gyroid infill (InfillHelperPlastic.GyroidInfill) calls in extension form,
    /// on the same facades the other plastic infill uses (ClipperUtil, RotationUtil, PathUtil,
    /// InfillClipper2D).
    /// </summary>
    internal static class InfillPathsDExtensions
    {
        /// <summary>The micron outlines as closed millimetre paths.</summary>
        public static PathsD ToPathsD(this List<List<ScaledPoint>> outlines) => ClipperUtil.ConvertToClipperPaths(outlines, 0, 0);

        /// <summary>The closed paths grown (or shrunk, for a negative delta) as polygons.</summary>
        public static PathsD Offset(this PathsD paths, double delta, InfillJoinType joinType, InfillEndType endType, int precision, double miterLimit)
            => InfillClipper2D.OffsetClosed(paths, delta, joinType, OutputZPolicy.Zero, precision, miterLimit);

        /// <summary>Every path turned about the origin by the angle in radians.</summary>
        public static PathsD Rotate(this PathsD paths, double radians) => new PathsD(paths.Select(path => RotationUtil.RotatePath(path, radians)), paths.Kind);

        public static PathD Rotate(this PathD path, double radians) => RotationUtil.RotatePath(path, radians);

        /// <summary>Every path moved by (dx, dy).</summary>
        public static PathsD Translate(this PathsD paths, double dx, double dy)
            => new PathsD(paths.Select(path => new PathD(path.Select(p => new PointD(p.X + dx, p.Y + dy, p.Z)), path.Kind)), paths.Kind);

        /// <summary>The lower-left and upper-right corners of the box around every point.</summary>
        public static (PointD Min, PointD Max) GetBounds(this PathsD paths)
        {
            var points = paths.SelectMany(path => path).ToList();
            return (new PointD(points.Min(p => p.X), points.Min(p => p.Y)), new PointD(points.Max(p => p.X), points.Max(p => p.Y)));
        }

        /// <summary>The outer boundaries (positive area) and the holes (negative area) of closed paths.</summary>
        public static (PathsD Outer, PathsD Holes) SplitOuterAndHoles(this PathsD paths)
        {
            var outer = new PathsD(paths.Kind);
            var holes = new PathsD(paths.Kind);
            foreach (PathD path in paths)
            {
                (InfillClipper2D.Area(path) >= 0 ? outer : holes).Add(path);
            }
            return (outer, holes);
        }

        /// <summary>True when every point of the path lies inside or on the outer path.</summary>
        public static bool IsInside(this PathD path, PathD outer) => PathUtil.IsPathInside(path, outer);

        /// <summary>The region of the outer path less its holes.</summary>
        public static PathsD WithHoles(this PathD outer, PathsD holes) => InfillClipper2D.CreateRegionExcludingHoles(outer, holes);
    }

    internal static class ValueConversion
    {
        public static double UmToMm(double valueUM) => Aura2.Aura.Util.Extensions.UnitConversion.UMToMM(valueUM);
    }

    public partial class InfillHelperPlastic
    {
        /// <summary>The straight-line distance between two points, in their own units.</summary>
        private static double Distance(PointD a, PointD b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }
}
