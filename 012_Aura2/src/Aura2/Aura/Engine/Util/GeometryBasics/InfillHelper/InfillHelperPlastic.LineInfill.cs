/*
 * Turns polygon areas into straight infill lines, each returned as a list of segments. Plain line
 * infill derives a line spacing from a fill percentage and passes each area to a cuboidal bounded
 * line filler. Monotonic infill either fills each island on its own or plans all islands as one
 * family. The family path and the pre-bounded path convert scaled polygons into surface geometry,
 * plan model paths inside the part bounds, and convert the results back to scaled-point segments.
 * The monotonic wrappers here set the monotonic and prime-distance flags on every segment they
 * return.
 */
using System;using System.Collections.Generic;using System.Linq;using Aura2.Geometry;using g3;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper{ public partial class InfillHelperPlastic
    {
      /// <summary>
      /// Fills each island separately and concatenates the per-island results in island order; a
      /// failed guard gives an empty list, not null.
      /// </summary>
      public virtual List<List<Segment>> GetLineInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
      {
        List<List<Segment>> list1 = new List<List<Segment>>();
        // Requiring a percentage above 0.01 keeps the divisor used for the spacing in the per-area
        // overload away from zero.
        if (areaIslands != null && areaIslands.Any() && partBoundingBox != null && extrusionWidthUM > 0L && infillPercent > 0.01)
        {
          foreach (List<List<ScaledPoint>> areaOutlines in areaIslands)
          {
            // A null or empty island is not filtered here; the per-area overload returns an empty
            // list for it, so nothing is added.
            List<List<Segment>> list2 = GetLineInfill(areaOutlines, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
            if (list2.Any())
              list1.AddRange(list2);
          }
        }
        return list1;
      }

      /// <summary>
      /// Fills each island on its own with the spacing given directly, so lines on neighbouring
      /// islands are planned independently.
      /// </summary>
      public List<List<Segment>> GetMonotonicLineInfill(
        List<List<List<ScaledPoint>>> areaIslands,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        long lineSpacingUM,
        double infillAngleDegree,
        long infillExtensionUM)
      {
        List<List<Segment>> list1 = new List<List<Segment>>();
        if (areaIslands != null && areaIslands.Any() && partBoundingBox != null && extrusionWidthUM > 0L && lineSpacingUM > 0L)
        {
          foreach (List<List<ScaledPoint>> areaOutlines in areaIslands)
          {
            if (areaOutlines != null && areaOutlines.Any())
            {
              List<List<Segment>> list2 = GetMonotonicLineInfill(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacingUM, infillAngleDegree, infillExtensionUM);
              // Every segment from the per-island call is marked monotonic and prime-distance,
              // whatever the callee set.
              foreach (Segment segment in list2.SelectMany<List<Segment>, Segment>(o => o))
              {
                segment.isMonotonic = true;
                segment.isPrimeDistance = true;
              }
              if (list2.Any())
                list1.AddRange(list2);
            }
          }
        }
        return list1;
      }

      /// <summary>
      /// Plans all islands in one call, so lines that span several islands share one family
      /// ordering instead of restarting per island.
      /// </summary>
      public List<List<Segment>> GetMonotonicLineInfillForFamily(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, long lineSpacingUM, double infillAngleDegree, long infillExtensionUM)
      {
        if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0L || lineSpacingUM <= 0L)
          return new List<List<Segment>>();
        // The same islands serve as both the centerline and endpoint surfaces, and true asks the
        // planner for a single family.
        List<List<Segment>> nativeFamilySegments = GetPreBoundedMonotonicLineInfill(areaIslands, areaIslands, partBoundingBox, extrusionWidthUM, lineSpacingUM, infillAngleDegree, true);
        foreach (Segment segment in nativeFamilySegments.SelectMany<List<Segment>, Segment>(o => o))
        {
          segment.isMonotonic = true;
          segment.isPrimeDistance = true;
        }
        return nativeFamilySegments;
      }

      /// <summary>
      /// Converts planned model path families into segments, keeping each family as its own list.
      /// </summary>
      public List<List<Segment>> GetPreBoundedMonotonicLineInfill(
        SurfaceGeometryD centerlineSurfaces,
        SurfaceGeometryD endpointSurfaces,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        long lineSpacingUM,
        double infillAngleDegree,
        bool planAsSingleFamily,
        bool sourceIsFillSurface = false)
      {
        if (partBoundingBox == null)
          return new List<List<Segment>>();
        // The bounds use only the X and Y of the part box, as doubles in micrometres; the spacing
        // is passed both as a double and as a long.
        List<List<ModelPathSegmentD>> modelPathFamilies = this.GetPreBoundedMonotonicModelPaths(centerlineSurfaces, endpointSurfaces, new ModelPathBoundsD((double) partBoundingBox.minUm.X, (double) partBoundingBox.minUm.Y, (double) partBoundingBox.maxUm.X, (double) partBoundingBox.maxUm.Y), extrusionWidthUM, (double) lineSpacingUM, infillAngleDegree, planAsSingleFamily, new long?(lineSpacingUM), sourceIsFillSurface);
        List<List<Segment>> preBoundedMonotonicLineInfill = new List<List<Segment>>();
        foreach (List<ModelPathSegmentD> modelPathSegmentDList in modelPathFamilies)
        {
          List<Segment> segments = new List<Segment>();
          foreach (ModelPathSegmentD modelSegment in modelPathSegmentDList)
          {
            ModelPathPointD startPoint = modelSegment.Start;
            // Each endpoint is converted separately, so two distinct model points can land on the
            // same scaled point.
            ScaledPoint start = this.ToScaledPointIfInRange(new PointD(startPoint.X, startPoint.Y, 0.01));
            ModelPathPointD endPoint = modelSegment.End;
            ScaledPoint end = this.ToScaledPointIfInRange(new PointD(endPoint.X, endPoint.Y, 0.01));
            // Segments that collapse to zero length after conversion are dropped, and the model
            // segment's own flags are kept.
            if (start != end)
              segments.Add(new Segment(start, end) { isMonotonic = modelSegment.IsMonotonic, isPrimeDistance = modelSegment.IsPrime });
          }
          // A family left with no segments is omitted, so the result has no empty inner lists.
          if (segments.Count > 0)
            preBoundedMonotonicLineInfill.Add(segments);
        }
        return preBoundedMonotonicLineInfill;
      }

      /// <summary>
      /// Rejects missing surfaces or non-positive sizes before converting, and always passes false
      /// for the fill-surface flag.
      /// </summary>
      public List<List<Segment>> GetPreBoundedMonotonicLineInfill(List<List<List<ScaledPoint>>> centerlineSurfaces, List<List<List<ScaledPoint>>> endpointSurfaces, BoundingBox partBoundingBox, long extrusionWidthUM, long lineSpacingUM, double infillAngleDegree, bool planAsSingleFamily) => centerlineSurfaces == null || !centerlineSurfaces.Any<List<List<ScaledPoint>>>() || endpointSurfaces == null || !endpointSurfaces.Any<List<List<ScaledPoint>>>() || partBoundingBox == null || extrusionWidthUM <= 0L || lineSpacingUM <= 0L ? new List<List<Segment>>() : this.GetPreBoundedMonotonicLineInfill(SurfaceGeometry.FromScaledPolygons(centerlineSurfaces), SurfaceGeometry.FromScaledPolygons(endpointSurfaces), partBoundingBox, extrusionWidthUM, lineSpacingUM, infillAngleDegree, planAsSingleFamily, false);

      public List<List<Segment>> GetLineInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
      {
        List<List<Segment>> area = new List<List<Segment>>();
        if (areaOutlines != null && areaOutlines.Any() && partBoundingBox != null && extrusionWidthUM > 0L && infillPercent > 0.01)
        {
          // Spacing is width divided by the fill fraction: 400 µm at 20 percent gives 400 / 0.2 =
          // 2000 µm between lines.
          double lineSpacingUM = (double) extrusionWidthUM / (infillPercent / 100.0);
          // Only one angle is used; the final boolean passed before false is true only when the
          // percentage exceeds 57.
          return this.GetCuboidalBoundedLineInfill(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacingUM, new double[1]
          {
            infillAngleDegree
          }, infillExtensionUM, infillPercent > 57.0, false);
        }
        return area;
      }
    }
}
