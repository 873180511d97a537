using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>Point-list operations the plastic infill calls on a PathD.</summary>
    internal static class PathUtil
    {
        public static int NumPathC(PathD path) => path.Count;

        public static PointD PathElementAtC(PathD path, int index) => path[index];

        public static void AppendPointC(PathD path, PointD point) => path.Add(point);

        /// <summary>True when every point of inner lies inside or on outer (even-odd ray test).</summary>
        public static bool IsPathInside(PathD inner, PathD outer) => inner.All(point => !IsOutside(point, outer));

        private static bool IsOutside(PointD point, PathD polygon)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                PointD a = polygon[i];
                PointD b = polygon[j];
                double cross = (b.X - a.X) * (point.Y - a.Y) - (b.Y - a.Y) * (point.X - a.X);
                if (cross == 0 && Math.Min(a.X, b.X) <= point.X && point.X <= Math.Max(a.X, b.X) && Math.Min(a.Y, b.Y) <= point.Y && point.Y <= Math.Max(a.Y, b.Y))
                {
                    return false;
                }
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return !inside;
        }
    }

    /// <summary>Path-set operations the plastic infill calls on a PathsD.</summary>
    internal static class PathsUtil
    {
        public static PathsD NewPathsC(PathKind kind, int capacity = 0) => new PathsD(kind, capacity);

        public static PathD NewPathC(PathKind kind, int capacity = 0) => new PathD(kind, capacity);

        public static void AppendPathC(PathsD paths, PathD path) => paths.Add(path);

        public static void AppendPathsC(PathsD paths, PathsD others)
        {
            foreach (PathD path in others)
            {
                paths.Add(path);
            }
        }

        public static int CountPathC(PathsD paths) => paths.Count;

        /// <summary>A copy of the set holding copies of its paths.</summary>
        public static PathsD CopyPathsC(PathsD paths) => new PathsD(paths.Select(path => new PathD(path, path.Kind)), paths.Kind);
    }

    internal static class PointUtil
    {
        /// <summary>The millimetre point as a micron point, shifted by the origin (in microns).</summary>
        public static ScaledPoint Convert(PointD point, long originXUM, long originYUM)
            => new ScaledPoint((long)Math.Round(point.X * 1000.0) + originXUM, (long)Math.Round(point.Y * 1000.0) + originYUM);
    }

    internal static class ClipperUtil
    {
        /// <summary>The micron outlines as closed millimetre paths relative to the origin (in microns).</summary>
        public static PathsD ConvertToClipperPaths(List<List<ScaledPoint>> outlines, long originXUM, long originYUM)
            => new PathsD(outlines.Select(outline => new PathD(outline.Select(p => new PointD((p.X - originXUM) / 1000.0, (p.Y - originYUM) / 1000.0)), PathKind.Closed)), PathKind.Closed);
    }

    internal static class RotationUtil
    {
        /// <summary>The path turned about the origin by the angle in radians.</summary>
        public static PathD RotatePath(PathD path, double radians)
        {
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            return new PathD(path.Select(p => new PointD(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z)), path.Kind);
        }
    }

    /// <summary>The clipper operations of the plastic infill, on InfillClipper2D.</summary>
    internal static class ClipperDllWrapper
    {
        public static PathsD InflateShrinkPaths(PathsD paths, double deltaMM, InfillJoinType joinType, OutputZPolicy outputZ, int precision, double miterLimit)
            => InfillClipper2D.OffsetClosed(paths, deltaMM, joinType, outputZ, precision, miterLimit);

        public static PathsD ClipLinesInPath(PathsD lines, PathsD outlines, OutputZPolicy outputZ, InfillFillRule fillRule, int precision, InfillOpenPathMode pathMode)
            => InfillClipper2D.IntersectOpenWithClosed(lines, outlines, outputZ, fillRule, precision, pathMode);

        /// <summary>
        /// The outer shapes of the outlines' even-odd union (each island once), and a copy of the
        /// outlines themselves, which supply the holes of each island.
        /// </summary>
        public static (PathsD union, PathsD subject) CorrectIntersectionInflation(PathsD outlines)
        {
            Clipper2Lib.PathsD source = new Clipper2Lib.PathsD(outlines.Select(path => new Clipper2Lib.PathD(path.Select(p => new Clipper2Lib.PointD(p.X, p.Y)))));
            Clipper2Lib.PathsD union = Clipper2Lib.Clipper.Union(source, Clipper2Lib.FillRule.EvenOdd);
            PathsD islands = new PathsD(PathKind.Closed);
            foreach (Clipper2Lib.PathD path in union.Where(path => Clipper2Lib.Clipper.Area(path) > 0))
            {
                islands.Add(new PathD(path.Select(p => new PointD(p.x, p.y)), PathKind.Closed));
            }
            return (islands, PathsUtil.CopyPathsC(outlines));
        }
    }

    internal static class InfillUnitExtensions
    {
        public static double ConvertUMToMMPlastic(this long valueUM) => valueUM / 1000.0;

        public static double ConvertPercentIntoFactor(this double percent) => percent / 100.0;

        public static double ConvertPercentIntoFactor(this int percent) => percent / 100.0;

        extension(BoundingBox boundingBox)
        {
            /// <summary>The box's minimum corner.</summary>
            public ScaledPoint LowerLeft => boundingBox.Min;
        }
    }
}

namespace Aura2.PostProcessors.Blocks
{
    using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

    /// <summary>The z the plastic infill's clipped and offset paths take: the flat infill lines carry none.</summary>
    public static class ExtrudeCommand
    {
        public static OutputZPolicy ExtensionJoinType => OutputZPolicy.Zero;
    }
}
