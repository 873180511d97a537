/*
 * Computes the total area, area-weighted centroid and origin-based second moments of a set of
 * polygons, then turns the smaller moment into a stability flag. ComputeSecondMoment walks each
 * polygon's edges with the shoelace cross product, and IsStable calls it and compares a scaled
 * result against a fixed threshold.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

public class StabilityChecker
{
    public class SecondMomentProperties
    {
        public ScaledPoint Centroid { get; set; }
        public double Area { get; set; }
    }
    private const double COMPACT_TOLERANCE = 1e-3;

    public static SecondMomentProperties ComputeSecondMoment(List<List<ScaledPoint>> polygons, out double Ixx, out double Iyy)
    {
        Ixx = 0;
        Iyy = 0;
        double totalArea = 0;
        double sumX = 0, sumY = 0;

        foreach (var polygon in polygons)
        {
            // Polygons with fewer than three points add nothing to any total.
            if (polygon.Count < 3)
                continue;
            double area = 0;
            double localX = 0, localY = 0;
            int count = polygon.Count;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                // The signed cross product makes each area positive for counter-clockwise winding,
                // so polygons of opposite winding subtract from the totals.
                double cross = polygon[i].X * polygon[j].Y - polygon[j].X * polygon[i].Y;
                area += cross;
                localX += (polygon[i].X + polygon[j].X) * cross;
                localY += (polygon[i].Y + polygon[j].Y) * cross;
            }
            area *= 0.5;

            double Ixx_local = 0, Iyy_local = 0;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                double x0 = polygon[i].X, y0 = polygon[i].Y;
                double x1 = polygon[j].X, y1 = polygon[j].Y;
                double cross = x0 * y1 - x1 * y0;
                // These are moments about the origin's axes, not about the centroid.
                Ixx_local += (y0 * y0 + y0 * y1 + y1 * y1) * cross;
                Iyy_local += (x0 * x0 + x0 * x1 + x1 * x1) * cross;
            }
            Ixx_local /= 12.0;
            Iyy_local /= 12.0;
            Ixx += Ixx_local;
            Iyy += Iyy_local;

            totalArea += area;
            // Zero-area polygons are skipped here to avoid dividing by zero.
            if (area == 0)
                continue;
            // Unit square (0,0),(1,0),(1,1),(0,1): the cross products are 0,1,1,0, so area is 1
            // and localX is 3/6 = 0.5.
            localX /= (6.0 * area);
            localY /= (6.0 * area);
            sumX += localX * area;
            sumY += localY * area;
        }

        // When the total area is within tolerance of zero, the sums are returned without being
        // divided.
        if (Math.Abs(totalArea) > COMPACT_TOLERANCE)
        {
            sumX /= totalArea;
            sumY /= totalArea;
        }

        return new SecondMomentProperties
        {
            Centroid = new ScaledPoint((long)sumX, (long)sumY, 0),
            Area = Math.Abs(totalArea)
        };
    }

    public static bool IsStable(double height, List<List<ScaledPoint>> overhang, double strengthZ = 0)
    {
        if (overhang == null || !overhang.Any())
            return false;

        var mitigatedOverhang = height * 0.3;
        ComputeSecondMoment(overhang, out var Ixx, out var Iyy);
        // The smaller moment magnitude is scaled by 40³ and divided by 0.3 × height.
        double stress = (Math.Min(Math.Abs(Ixx), Math.Abs(Iyy)) * Math.Pow(40, 3)) / mitigatedOverhang;
        return stress > 4d;
    }
}
