using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class GeometryHelper
    {
        /// <summary>
        /// Where the lines through the two segments cross (the segments taken as endless lines);
        /// false, with a null point, when they are parallel.
        /// </summary>
        public static bool IntersectLines(Segment first, Segment second, out ScaledPoint? intersection)
        {
            intersection = null;
            double d1x = first.End.X - first.Start.X, d1y = first.End.Y - first.Start.Y;
            double d2x = second.End.X - second.Start.X, d2y = second.End.Y - second.Start.Y;
            double denominator = d1x * d2y - d1y * d2x;
            if (denominator == 0)
            {
                return false;
            }
            double t = ((second.Start.X - first.Start.X) * d2y - (second.Start.Y - first.Start.Y) * d2x) / denominator;
            intersection = new ScaledPoint(first.Start.X + d1x * t, first.Start.Y + d1y * t, 0.0);
            return true;
        }
    }
}
