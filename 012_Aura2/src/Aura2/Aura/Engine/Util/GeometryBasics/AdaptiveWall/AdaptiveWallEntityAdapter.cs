/*
 * Turns an adaptive wall planning result into engine path sets by passing the island, result and
 * options straight to the path post-processor. Private helpers find which ring of an island lies
 * closest to a track's variable-width points, then ask a segment group whether it includes that
 * ring's index.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

/// <summary>
/// 把 Adaptive Wall 规划结果转换为 Engine 可直接消费的路径集合。
/// </summary>
public static class AdaptiveWallEntityAdapter
{
    public static AdaptiveWallEntityPaths Convert(List<List<ScaledPoint>> sourceIsland, AdaptiveWallGenerationResult result, AdaptiveWallPlannerOptions options)
    {
        return PathPostProcessor.Convert(sourceIsland, result, options);
    }

    /// <summary>
    /// Returns false for an island with at most one ring or a track with no points. Otherwise it
    /// measures every track point against every edge of every ring and keeps the ring index of the
    /// smallest squared distance. Ties keep the earlier ring, because only a strictly smaller
    /// distance replaces the best one.
    /// </summary>
    private static bool IsNearestRingInGroup(List<List<ScaledPoint>> island, AdaptiveWallTrack track, SegmentGroup group)
    {
        if (island.Count <= 1 || track.VariablePoints.Count == 0)
        {
            return false;
        }

        int bestRingIndex = 0;
        double best = double.MaxValue;

        foreach (AdaptiveWallVariableWidthPoint point in track.VariablePoints)
        {
            for (int i = 0; i < island.Count; i++)
            {
                List<ScaledPoint> ring = island[i];
                for (int j = 0; j < ring.Count; j++)
                {
                    // The modulo pairs the last point with the first, so each ring's closing edge
                    // is measured too.
                    double dist = SquaredDistanceToSegment(point.ToScaledPoint(), ring[j], ring[(j + 1) % ring.Count]);
                    if (dist < best)
                    {
                        best = dist;
                        bestRingIndex = i;
                    }
                }
            }
        }

        return group.Includes(bestRingIndex);
    }

    /// <summary>
    /// Projects the point onto the segment with t clamped to [0,1], so a point beyond an end is
    /// measured to that end. For example, start (0,0), end (10,0) and point (15,3) give t=1.5,
    /// clamped to 1, nearest point (10,0), result 25+9=34.
    /// </summary>
    private static double SquaredDistanceToSegment(ScaledPoint point, ScaledPoint start, ScaledPoint end)
    {
        double dx = (double)end.X - (double)start.X;
        double dy = (double)end.Y - (double)start.Y;
        double epsilon = ConstantProvider.NumericConstants(117);

        // A segment whose extent is within epsilon on both axes is treated as a single point,
        // which avoids dividing by a near-zero squared length.
        if (Math.Abs(dx) <= epsilon && Math.Abs(dy) <= epsilon)
        {
            double px = (double)point.X - (double)start.X;
            double py = (double)point.Y - (double)start.Y;
            return px * px + py * py;
        }

        double t = Math.Clamp((((double)point.X - (double)start.X) * dx + ((double)point.Y - (double)start.Y) * dy) / (dx * dx + dy * dy), 0.0, 1.0);
        double nearestX = start.X + t * dx;
        double nearestY = start.Y + t * dy;
        double ex = point.X - nearestX;
        double ey = point.Y - nearestY;
        return ex * ex + ey * ey;
    }
}
