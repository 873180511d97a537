using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>The overhang infill of the plastic helper: parallel lines across a fill surface.</summary>
    internal static class InfillHelperPlasticOverhang
    {
        /// <summary>
        /// Lines at the given angle (degrees) and spacing, clipped to the fill surface (millimetres).
        /// Each clipped piece is one list, ordered across the surface; with sameDirection every
        /// piece runs the same way (monotonic), otherwise every other line is reversed.
        /// </summary>
        public static List<List<Segment>> GetOverhangMonotonicLineInfillFromFillSurface(InfillHelperPlastic helper, SurfaceGeometryD fillSurface,
            BoundingBox boundingBox, long extrusionWidthUM, long lineSpacingUM, double angle, bool sameDirection)
        {
            var result = new List<List<Segment>>();
            if (fillSurface == null || fillSurface.IsEmpty || boundingBox == null || extrusionWidthUM <= 0 || lineSpacingUM <= 0)
                return result;

            ScaledPoint origin = boundingBox.LowerLeft;
            double originX = origin.X.ConvertUMToMMPlastic();
            double originY = origin.Y.ConvertUMToMMPlastic();
            PathsD surface = PathsUtil.NewPathsC(PathKind.Clip);
            foreach (Clipper2Lib.PathD ring in fillSurface.Paths)
            {
                PathsUtil.AppendPathC(surface, new PathD(ring.Select(p => new PointD(p.x - originX, p.y - originY)), PathKind.Closed));
            }

            double spacing = lineSpacingUM.ConvertUMToMMPlastic();
            double dimX = (boundingBox.Max.X - boundingBox.Min.X).ConvertUMToMMPlastic();
            double dimY = (boundingBox.Max.Y - boundingBox.Min.Y).ConvertUMToMMPlastic();
            // Lines turn about the box's lower-left corner, so they must reach the whole diagonal
            // on both sides of it.
            double totalLength = Math.Sqrt(dimX * dimX + dimY * dimY) + 2 * spacing;
            long lineCount = (long)Math.Ceiling(totalLength / spacing) + 1;
            double radians = (angle + 90) * Math.PI / 180.0;
            // The unit vectors of a line (along) and of the direction the lines follow each other (across).
            double alongX = -Math.Sin(radians), alongY = Math.Cos(radians);
            double acrossX = Math.Cos(radians), acrossY = Math.Sin(radians);

            PathsD lines = PathsUtil.NewPathsC(PathKind.Subject);
            for (long index = -lineCount; index <= lineCount; ++index)
            {
                PathD line = PathsUtil.NewPathC(PathKind.Subject, 2);
                PathUtil.AppendPointC(line, new PointD(index * spacing, -totalLength));
                PathUtil.AppendPointC(line, new PointD(index * spacing, totalLength));
                PathsUtil.AppendPathC(lines, RotationUtil.RotatePath(line, radians));
            }

            PathsD clipped = ClipperDllWrapper.ClipLinesInPath(lines, surface, Aura2.PostProcessors.Blocks.ExtrudeCommand.ExtensionJoinType, InfillFillRule.EvenOdd, 2, InfillOpenPathMode.OpenForClosed);
            var pieces = new List<(long line, double along, List<ScaledPoint> points)>();
            foreach (PathD path in clipped)
            {
                if (PathUtil.NumPathC(path) < 2) continue;
                var points = new List<ScaledPoint>();
                for (int i = 0; i < PathUtil.NumPathC(path); ++i)
                {
                    points.Add(PointUtil.Convert(PathUtil.PathElementAtC(path, i), origin.X, origin.Y));
                }
                PointD first = PathUtil.PathElementAtC(path, 0);
                PointD last = PathUtil.PathElementAtC(path, PathUtil.NumPathC(path) - 1);
                // Every piece is turned to run along the line direction.
                if ((last.X - first.X) * alongX + (last.Y - first.Y) * alongY < 0)
                {
                    points.Reverse();
                    (first, last) = (last, first);
                }
                // The line a piece lies on, counted across the surface (the clipped points are rounded, so
                // the offset is rounded to a whole number of spacings).
                pieces.Add(((long)Math.Round((first.X * acrossX + first.Y * acrossY) / spacing), first.X * alongX + first.Y * alongY, points));
            }

            foreach (var piece in pieces.OrderBy(piece => piece.line).ThenBy(piece => piece.along))
            {
                List<ScaledPoint> points = piece.points;
                if (!sameDirection && piece.line % 2 != 0)
                    points.Reverse();
                var segments = new List<Segment>();
                for (int i = 0; i + 1 < points.Count; ++i)
                {
                    if (points[i].Equals(points[i + 1])) continue;
                    segments.Add(new Segment(points[i], points[i + 1]));
                }
                if (segments.Any())
                    result.Add(segments);
            }

            return result;
        }
    }
}
