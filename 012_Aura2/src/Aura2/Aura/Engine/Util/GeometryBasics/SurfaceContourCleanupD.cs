/*
 * Cleans every loop of a surface geometry and returns a new one. Each double path is converted to
 * integer scaled points by dividing by ClipperCore.scaling. Loops with more than two points go
 * through the bottleneck-and-spike cleaner, and IsSignificantLoop then filters the results. The
 * surviving loops are optionally merged by a union, scaled back to doubles and wrapped in a new
 * SurfaceGeometryD.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
  public static class SurfaceContourCleanupD
  {
    /// <summary>
    /// Cleans the outside contours relative to the current scale and the user cleanup distance.
    /// Loops too small to keep are dropped, and the topology is optionally rebuilt by a union.
    /// </summary>
    public static SurfaceGeometryD Clean(SurfaceGeometryD outside, double cleanupDistanceMM, bool rebuildTopology)
    {
      const double minimumCleanupDeviationNM = 2.0;
      const double minimumSpikeTriangleAreaNM2 = 8.0;

      ArgumentNullException.ThrowIfNull(outside);
      if (!double.IsFinite(cleanupDistanceMM) || cleanupDistanceMM < 0)
        throw new ArgumentOutOfRangeException(nameof(cleanupDistanceMM));
      // A zero distance or empty input returns the same instance untouched, not a copy.
      if (cleanupDistanceMM == 0 || outside.IsNullOrEmpty())
        return outside;

      // All thresholds below are scaled by this factor, so the spike area scales by its square.
      double scaleFactor = Math.Pow(ClipperCore.scaling, ClipperCore.cliper2UnitsAfterScaling);
      double minimumDeviationNM = minimumCleanupDeviationNM * scaleFactor;
      double minimumSpikeAreaNM2 = minimumSpikeTriangleAreaNM2 * scaleFactor * scaleFactor;
      double minimumCleanupDeviation = cleanupDistanceMM * scaleFactor;

      var cleanedRegions = new List<List<ScaledPoint>>();
      foreach (PathD path in outside.Geometry_paths)
      {
        var scaledPoints = new List<ScaledPoint>(path.Count);
        foreach (PointD point in path)
          scaledPoints.Add(checked(new ScaledPoint((long)Math.Round(point.x / ClipperCore.scaling), (long)Math.Round(point.y / ClipperCore.scaling), 0L)));

        // The cleaner receives a third of the scaled cleanup distance. Loops of two or fewer
        // points skip cleaning and go straight to the significance test.
        List<ScaledPoint> cleanedPoints = scaledPoints.Count > 2 ? 
          GenericPathCleanerClass.CleanLoop_TwoStep_BottleneckAndSpikeV5(scaledPoints, minimumCleanupDeviation / 3, true) :
          scaledPoints;
        if (IsSignificantLoop(cleanedPoints, minimumCleanupDeviation, minimumDeviationNM * minimumDeviationNM, minimumSpikeAreaNM2))
          cleanedRegions.Add(cleanedPoints);
      }

      List<List<ScaledPoint>> regions = cleanedRegions;
      if (rebuildTopology)
      {
        PolygonClipper clipper = ClipperCore.PolygonClipperUnity();
        ClipperCore.AddClipPolyPolygon(clipper, cleanedRegions, GeometryPathRole.Subject, true);
        regions = new List<List<ScaledPoint>>();
        // With the Positive fill rule, only areas of positive winding survive, so loop orientation
        // decides what remains.
        ClipperCore.ExecuteClipping2(clipper, GeometryClipType.Union, regions, GeometryFillRule.Positive);
      }

      PathsD rebuiltRegions = [];
      foreach (List<ScaledPoint> region in regions)
      {
        PathD path = [];
        foreach (ScaledPoint point in region)
          path.Add(new PointD(point.X * ClipperCore.scaling, point.Y * ClipperCore.scaling));
        rebuiltRegions.Add(path);
      }
      return Utilities.GeometryCreationOperationsClass.SurfaceGeometryFromMyGeometryPathsD(rebuiltRegions);
    }

    private static bool IsSignificantLoop(IReadOnlyList<ScaledPoint> points, double minimumDeviation, double minimumDeviationSquared, double minimumArea)
    {
      if (points.Count < 2)
        return false;
      if (points.Count == 2)
        return DistanceSquaredNM(points[0], points[1]) >= minimumDeviation * minimumDeviation;

      // The shoelace term is halved per edge with integer division, truncating each term toward
      // zero. For the triangle (0,0),(4,0),(0,3), the terms are 0, -6 and 0, giving an area of 6,
      // and the squared edge sum is 16+25+9=50.
      BigInteger signedArea = 0;
      BigInteger edgeLengthSquaredSum = 0;
      for (int index = 0; index < points.Count; index++)
      {
        ScaledPoint current = points[index];
        ScaledPoint next = points[(index + 1) % points.Count];
        BigInteger deltaX = (BigInteger)current.X - next.X;
        BigInteger deltaY = (BigInteger)current.Y - next.Y;
        edgeLengthSquaredSum += deltaX * deltaX + deltaY * deltaY;
        signedArea += ((BigInteger)current.Y + next.Y) * ((BigInteger)next.X - current.X) / 2;
      }

      // Converting the double thresholds to BigInteger drops their fractions. A loop passes if
      // either its squared edge sum or its absolute area exceeds its threshold.
      return edgeLengthSquaredSum > new BigInteger(minimumDeviationSquared)
        || BigInteger.Abs(signedArea) > new BigInteger(minimumArea);
    }

    private static double DistanceSquaredNM(ScaledPoint first, ScaledPoint second)
    {
      double deltaX = (double)first.X - second.X;
      double deltaY = (double)first.Y - second.Y;
      return deltaX * deltaX + deltaY * deltaY;
    }
  }
}
