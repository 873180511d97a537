using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Fits circular arcs to runs of path points.
/// </summary>
public static class ModelArcFitterD
{
    const double ArcFittingDistance = 2000;

    const double ArcFittingAngle = 0.05;

    const double ToleranceFactorA = 0.0001;

    const double ToleranceFactorB = 0.0001;

    const double ToleranceFactorC = 0.0001;

    const double ToleranceFactorD = 5E-06;

    /// <summary>
    /// The do arc fitting.
    /// </summary>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="result">
    /// The result.
    /// </param>
    /// <param name="toleranceMM">
    /// The tolerance MM.
    /// </param>
    public static void DoArcFitting(List<ModelPathPointD> points, List<ModelPathFittingDataD> result, double toleranceMM)
    {
        // A reused list is emptied first, so every index in the result refers to the current
        // points.
        result.Clear();
        if (points.Count >= 2)
        {
            // Capacity is only ever raised, never lowered. Half the point count is the size
            // reserved up front.
            result.Capacity = Math.Max(result.Capacity, points.Count / 2);
        }

        if (points.Count < 3)
        {
            // Fewer than three points cannot define a circle, so the whole run becomes one line.
            // With one point this gives 0..0, and with an empty list LastIndex is -1.
            result.Add(new ModelPathFittingDataD(0, points.Count - 1, EMovePathType.Linear_move, null));
            return;
        }

        int segmentStart = 0, segmentEnd = 0, currentIndex;
        List<ModelPathPointD> currentArc = new List<ModelPathPointD>(points.Count);
        ModelArcSegmentD currentFit = null;

        for (currentIndex = 0; currentIndex < points.Count; ++currentIndex)
        {
            segmentEnd = currentIndex;
            currentArc.Add(points[currentIndex]);
            // The window needs at least three points before a circle is tried.
            if (segmentEnd - segmentStart < 2)
            {
                continue;
            }

            // The window keeps growing while the fit still holds. The last successful fit is kept
            // so it can be emitted once a later point breaks it.
            if (TryFitArc(currentArc, toleranceMM, out ModelArcSegmentD fitTest))
            {
                currentFit = fitTest;
                // A fit that reaches the final point is emitted at once. Setting segmentStart to
                // segmentEnd then stops the trailing line step below from adding anything.
                if (segmentEnd == points.Count - 1)
                {
                    result.Add(CreateArcFitting(segmentStart, segmentEnd, currentFit));
                    segmentStart = segmentEnd;
                }
            }
            else
            {
                // More than three points in a failing window means the window one point shorter
                // was fitted on the previous pass, so currentFit covers
                // segmentStart..segmentEnd-1. A three-point failure has no arc to fall back on, so
                // only its first span becomes a line.
                if (segmentEnd - segmentStart > 2)
                {
                    result.Add(CreateArcFitting(segmentStart, segmentEnd - 1, currentFit));
                }
                else
                {
                    AddLineFitting(result, segmentStart, segmentStart + 1);
                }

                // The next window starts on the last point of the emitted piece. Adjacent fittings
                // therefore share an endpoint index, and the simplify step relies on that.
                segmentStart = segmentEnd - 1;
                currentArc.Clear();
                currentArc.Add(points[segmentStart]);
                currentArc.Add(points[segmentStart + 1]);
            }
        }

        // Whatever is left after the last emitted piece becomes a line, merged into a preceding
        // line where there is one.
        if (segmentStart != segmentEnd)
        {
            AddLineFitting(result, segmentStart, segmentEnd);
        }
    }

    /// <summary>
    /// The do arc fitting and simplify.
    /// </summary>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="result">
    /// The result.
    /// </param>
    /// <param name="toleranceMM">
    /// The tolerance MM.
    /// </param>
    public static void DoArcFittingAndSimplify(ref List<ModelPathPointD> points, List<ModelPathFittingDataD> result, double toleranceMM)
    {
        // A tolerance of near zero skips fitting altogether and treats the whole path as one line.
        if (Math.Abs(toleranceMM) > 1E-06)
        {
            DoArcFitting(points, result, toleranceMM);
        }
        else
        {
            result.Clear();
            result.Add(new ModelPathFittingDataD(0, points.Count - 1, EMovePathType.Linear_move, null));
        }

        // With a single line, the whole list is simplified at once and only LastIndex needs
        // moving.
        if (result.Count == 1 && result[0].PathType == EMovePathType.Linear_move)
        {
            points = Simplify(points, toleranceMM);
            result[0].LastIndex = points.Count - 1;
            return;
        }

        // Each piece's first point is dropped when appended, because it equals the previous
        // piece's last point, which is already in the list. points[0] is seeded here for that
        // reason.
        List<ModelPathPointD> refined = new List<ModelPathPointD>(points.Count)
        {
            points[0]
        };

        int[] indexAdjustment = new int[result.Count];
        for (int i = 0; i < result.Count; ++i)
        {
            ModelPathFittingDataD fitting = result[i];
            List<ModelPathPointD> sub = Simplify(points.GetRange(fitting.FirstIndex, fitting.LastIndex - fitting.FirstIndex + 1), toleranceMM);
            // This records how many points the piece lost. Simplify always keeps both endpoints,
            // so shared boundaries survive.
            indexAdjustment[i] = fitting.LastIndex - fitting.FirstIndex + 1 - sub.Count;
            for (int j = 1; j < sub.Count; ++j)
            {
                refined.Add(sub[j]);
            }
        }

        points = refined;
        // The running sum turns the per-piece losses into the total shift for each piece's end.
        // For example, pieces 0..4 and 4..9 that each lose 2 points become 0..2 and 2..5 in a
        // 6-point list.
        for (int i = 1; i < indexAdjustment.Length; i++)
        {
            indexAdjustment[i] += indexAdjustment[i - 1];
        }

        for (int i = 0; i < result.Count; i++)
        {
            ModelPathFittingDataD fitting = result[i];
            fitting.LastIndex -= indexAdjustment[i];
            if (i + 1 < result.Count)
            {
                // The next piece starts where this one now ends, which keeps the shared-endpoint
                // rule after the shift.
                result[i + 1].FirstIndex = result[i].LastIndex;
            }
        }
    }

    /// <summary>
    /// The add arc fitting.
    /// </summary>
    /// <param name="firstIndex">
    /// The first index.
    /// </param>
    /// <param name="lastIndex">
    /// The last index.
    /// </param>
    /// <param name="arc">
    /// The arc.
    /// </param>
    /// <returns>
    /// The <see cref="ModelPathFittingDataD"/>.
    /// </returns>
    private static ModelPathFittingDataD CreateArcFitting(int firstIndex, int lastIndex, ModelArcSegmentD arc)
    {
        return new ModelPathFittingDataD(firstIndex, lastIndex, arc.Direction == ArcDirection.ANTICLOCKWISE ? EMovePathType.Arc_move_ccw : EMovePathType.Arc_move_cw, arc);
    }

    /// <summary>
    /// The add line fitting.
    /// </summary>
    /// <param name="fittingList">
    /// The fitting list.
    /// </param>
    /// <param name="firstIndex">
    /// The first index.
    /// </param>
    /// <param name="lastIndex">
    /// The last index.
    /// </param>
    private static void AddLineFitting(List<ModelPathFittingDataD> fittingList, int firstIndex, int lastIndex)
    {
        // Consecutive line pieces are merged by extending the last one, so a run of failed windows
        // yields a single line.
        if (fittingList.Count == 0 || fittingList[fittingList.Count - 1].PathType != EMovePathType.Linear_move)
        {
            fittingList.Add(new ModelPathFittingDataD(firstIndex, lastIndex, EMovePathType.Linear_move, null));
        }
        else
        {
            fittingList[fittingList.Count - 1].LastIndex = lastIndex;
        }
    }

    /// <summary>
    /// The line segment try arc fit.
    /// </summary>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="error">
    /// The error.
    /// </param>
    /// <param name="result">
    /// The result.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool TryFitArc(List<ModelPathPointD> points, double error, out ModelArcSegmentD result)
    {
        result = null;
        if (!TryFitCircle(points, error, out ArcCandidate standardCircle))
        {
            return false;
        }

        ModelPathPointD startPos = points[0];
        ModelPathPointD endPos = points[points.Count - 1];
        // For an even count this takes the upper of the two middle points, for example index 2 of
        // 4 and index 2 of 5.
        ModelPathPointD middlePos = points[(points.Count - 2) / 2 + 1];

        // Angles lie in [0, 2π). Direction is worked out from where the middle angle sits between
        // start and end, with the branches handling a sweep across the 0/2π seam.
        double startAngle = CalculateCircleAngle(startPos, standardCircle.Center);
        double endAngle = CalculateCircleAngle(endPos, standardCircle.Center);
        double middleAngle = CalculateCircleAngle(middlePos, standardCircle.Center);

        ArcDirection arcDirection = ArcDirection.SPIRAL;
        double angleDeltaTolerance = 0.0;

        if (endAngle > startAngle)
        {
            if (startAngle < middleAngle && middleAngle < endAngle)
            {
                arcDirection = ArcDirection.ANTICLOCKWISE;
                angleDeltaTolerance = endAngle - startAngle;
            }
            else if ((0.0 <= middleAngle && middleAngle < startAngle) || (endAngle < middleAngle && middleAngle < 2 * Math.PI))
            {
                arcDirection = ArcDirection.CLOCKWISE;
                angleDeltaTolerance = startAngle + 2 * Math.PI - endAngle;
            }
        }
        else if (startAngle > endAngle)
        {
            if ((startAngle < middleAngle && middleAngle < 2 * Math.PI) || (0.0 < middleAngle && middleAngle < endAngle))
            {
                arcDirection = ArcDirection.ANTICLOCKWISE;
                angleDeltaTolerance = endAngle + 2 * Math.PI - startAngle;
            }
            else if (endAngle < middleAngle && middleAngle < startAngle)
            {
                arcDirection = ArcDirection.CLOCKWISE;
                angleDeltaTolerance = startAngle - endAngle;
            }
        }

        // A middle point that fits neither direction, or a near-zero sweep, gives no usable arc.
        if (arcDirection == ArcDirection.SPIRAL || Math.Abs(angleDeltaTolerance) < 1E-06)
        {
            return false;
        }

        double lengthDistance = 0.0;
        for (int index = 1; index < points.Count; ++index)
        {
            lengthDistance += CalculateDistance(points[index - 1], points[index]);
        }

        double arcAngle = standardCircle.Radius * angleDeltaTolerance;
        // The arc length must match the polyline length within 2 %. If it does not, the
        // complementary sweep (2π minus the first) is tried, and the direction is swapped when
        // that one matches.
        if (Math.Abs((arcAngle - lengthDistance) / lengthDistance) >= 0.02)
        {
            // Example: a sweep of π/2 at radius 10 gives about 15.7, while the complement 3π/2
            // gives about 47.1.
            double arcAngleInverse = standardCircle.Radius * Math.Abs(angleDeltaTolerance - 2 * Math.PI);
            if (Math.Abs((arcAngleInverse - lengthDistance) / lengthDistance) < 0.02)
            {
                arcAngle = arcAngleInverse;
                angleDeltaTolerance = Math.Abs(angleDeltaTolerance - 2 * Math.PI);
                arcDirection = arcDirection == ArcDirection.ANTICLOCKWISE ? ArcDirection.CLOCKWISE : ArcDirection.ANTICLOCKWISE;
            }
            else
            {
                return false;
            }
        }

        ModelArcSegmentD fitting = new ModelArcSegmentD
        {
            Center = standardCircle.Center,
            Radius = standardCircle.Radius,
            Start = startPos,
            End = endPos,
            Direction = arcDirection,
            SweepAngle = arcDirection == ArcDirection.CLOCKWISE ? -angleDeltaTolerance : angleDeltaTolerance,
            ArcLength = arcAngle,
            StartAngle = startAngle,
            EndAngle = endAngle
        };
        ModelArcSegmentD localModelArcSegmentD = fitting;

        if (!ValidateArcSegment(localModelArcSegmentD, points))
        {
            return false;
        }

        result = localModelArcSegmentD;
        return true;
    }

    /// <summary>
    /// The line segment try arc fit optimized.
    /// </summary>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="error">
    /// The error.
    /// </param>
    /// <param name="standardCircle">
    /// The standard circle.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool TryFitCircle(List<ModelPathPointD> points, double error, out ArcCandidate standardCircle)
    {
        standardCircle = null;
        int count = points.Count;
        int startIndex = count / 2;
        if (count == 3)
        {
            // Three points fit one circle exactly, which is then still checked against the chords.
            if (!FitCircleThroughPoints(points[0], points[startIndex], points[points.Count - 1], out standardCircle))
            {
                return false;
            }

            return CheckCircleFit(standardCircle, points, error, out _);
        }

        // For four or more points, the middle point of the circle is the XY midpoint of the two
        // central points, cut to the grid. This averages out noise on a single point.
        ModelPathPointD key1 = count % 2 == 0 ? points[startIndex] : points[startIndex - 1];
        ModelPathPointD key2 = count % 2 == 0 ? points[startIndex - 1] : points[startIndex + 1];
        double midX = (key1.X + key2.X) / 2.0;
        double midY = (key1.Y + key2.Y) / 2.0;
        ModelPathPointD keyPoint = points[startIndex];
        ModelPathPointD midPoint = MakeGridPoint(midX, midY, keyPoint.Z);
        if (FitCircleThroughPoints(points[0], midPoint, points[points.Count - 1], out standardCircle) && CheckCircleFit(standardCircle, points, error, out _))
        {
            return true;
        }

        // Otherwise every interior point is tried as the middle point, and the passing circle with
        // the smallest summed squared error wins.
        bool found = false;
        double deltaError = double.MaxValue;
        for (int step = 1; step < count - 1; ++step)
        {
            if (step != startIndex && FitCircleThroughPoints(points[0], points[step], points[points.Count - 1], out ArcCandidate candidate) &&
                CheckCircleFit(candidate, points, error, out double deltaError2) && (!found || deltaError2 < deltaError))
            {
                found = true;
                deltaError = deltaError2;
                standardCircle = candidate;
            }
        }

        return found;
    }

    /// <summary>
    /// The line segment fit arc optimized.
    /// </summary>
    /// <param name="a">
    /// The point a.
    /// </param>
    /// <param name="b">
    /// The point b.
    /// </param>
    /// <param name="c">
    /// The point c.
    /// </param>
    /// <param name="circle">
    /// The circle.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool FitCircleThroughPoints(ModelPathPointD a, ModelPathPointD b, ModelPathPointD c, out ArcCandidate circle)
    {
        circle = null;
        double x0, x1, x2, y0, y1, y2;
        x0 = a.X;
        y0 = a.Y;
        x1 = b.X;
        y1 = b.Y;
        x2 = c.X;
        y2 = c.Y;
        // Near-collinear points, judged by the cross product of the two edge vectors, have no
        // stable circumcircle.
        if (Math.Abs((y0 - y1) * (x0 - x2) - (y0 - y2) * (x0 - x1)) <= 1E-06)
        {
            return false;
        }

        double a1 = x0 * (y1 - y2) - y0 * (x1 - x2) + x1 * y2 - x2 * y1;
        if (Math.Abs(a1) < 0.0001511)
        {
            return false;
        }
        double c1 = (x0 * x0 + y0 * y0) * (y2 - y1) + (x1 * x1 + y1 * y1) * (y0 - y2) + (x2 * x2 + y2 * y2) * (y1 - y0);
        double d1 = (x0 * x0 + y0 * y0) * (x1 - x2) + (x1 * x1 + y1 * y1) * (x2 - x0) + (x2 * x2 + y2 * y2) * (x0 - x1);
        // These are the circumcenter from the standard determinant form, where a1 is twice the
        // signed triangle area.
        double km_x = -c1 / (2.0 * a1);
        double km_y = -d1 / (2.0 * a1);
        double km_r = Math.Sqrt((km_x - x0) * (km_x - x0) + (km_y - y0) * (km_y - y0));

        // Very large radii are rejected. An arc that flat is as good as a line.
        if (km_r > 5000.0)
        {
            return false;
        }

        // The center is rounded to a 1E-06 grid and takes the Z of the first point. The radius is
        // left unrounded.
        circle = new ArcCandidate(new ModelPathPointD(Math.Round(km_x / 1E-06) * 1E-06, Math.Round(km_y / 1E-06) * 1E-06, a.Z), km_r);
        return true;
    }

    /// <summary>
    /// The line segment fit predefined arc standard.
    /// </summary>
    /// <param name="circle">
    /// The circle.
    /// </param>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="tolerence">
    /// The tolerence.
    /// </param>
    /// <param name="verifiedError">
    /// The verified error.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool CheckCircleFit(ArcCandidate circle, List<ModelPathPointD> points, double tolerence, out double verifiedError)
    {
        verifiedError = 0.0;
        // Only interior points are tested for radial error. The endpoints lie on the circle by
        // construction.
        for (int i = 1; i < points.Count - 1; ++i)
        {
            double radiusError = Math.Abs(CalculateDistance(points[i], circle.Center) - circle.Radius);
            verifiedError += radiusError * radiusError;
            if (radiusError > tolerence)
            {
                return false;
            }
        }

        // Each chord is also checked where the center projects onto it, because that is the point
        // of the chord that strays furthest from the circle. The error there is the chord's
        // sagitta.
        for (int i = 0; i < points.Count - 1; ++i)
        {
            ModelPathPointD point = points[i];
            ModelPathPointD lastPoint = points[i + 1];

            double dx = lastPoint.X - point.X;
            double dy = lastPoint.Y - point.Y;

            ModelPathPointD center = circle.Center;
            double projectionRatio = ((center.X - point.X) * dx + (center.Y - point.Y) * dy) / (dx * dx + dy * dy);

            // If the foot of the perpendicular falls outside the chord, or on an endpoint, the
            // chord's nearest point is an endpoint, which is already covered.
            if (projectionRatio < 0.0 || projectionRatio > 1.0)
            {
                continue;
            }

            if (Math.Abs(projectionRatio) < 1E-07)
            {
                continue;
            }

            if (Math.Abs(projectionRatio - 1.0) < 1E-07)
            {
                continue;
            }

            double projection = CalculateDistance(MakeGridPoint(point.X + projectionRatio * dx, point.Y + projectionRatio * dy, point.Z), circle.Center);
            double verticalError = Math.Abs(projection - circle.Radius);
            verifiedError += verticalError * verticalError;
            if (verticalError > tolerence)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The validate arc segment.
    /// </summary>
    /// <param name="arc">
    /// The arc.
    /// </param>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool ValidateArcSegment(ModelArcSegmentD arc, List<ModelPathPointD> points)
    {
        double angleToDeduce = arc.StartAngle;
        bool isAnticlockwise = arc.Direction == ArcDirection.ANTICLOCKWISE;
        // A large angle means the sweep crosses the 0/2π seam. For such a sweep the angle sequence
        // must wrap exactly once, which the final return enforces.
        bool isLargeAngle = isAnticlockwise ? arc.StartAngle > arc.EndAngle : arc.StartAngle < arc.EndAngle;
        bool wrapped = false;

        // Every point after the start is visited, the last one by the end angle.
        for (int i = 1; i < points.Count; ++i)
        {
            double currentAngle = i < points.Count - 1 ? CalculateCircleAngle(points[i], arc.Center) : arc.EndAngle;

            if (i < points.Count - 1)
            {
                bool inRange = isAnticlockwise
                    ? (isLargeAngle
                        ? currentAngle > arc.StartAngle || currentAngle < arc.EndAngle
                        : arc.StartAngle < currentAngle && currentAngle < arc.EndAngle)
                    : (isLargeAngle
                        ? currentAngle < arc.StartAngle || currentAngle > arc.EndAngle
                        : arc.StartAngle > currentAngle && currentAngle > arc.EndAngle);
                if (!inRange)
                {
                    return false;
                }
            }

            // An angle that moves backward against the direction is allowed only as the single
            // wrap of a seam-crossing arc.
            if (isAnticlockwise ? angleToDeduce > currentAngle : angleToDeduce < currentAngle)
            {
                if (!isLargeAngle || wrapped)
                {
                    return false;
                }

                wrapped = true;
            }

            // A chord crossed by the tangent line at either arc end is rejected.
            if ((i != 1 && IntersectsTangent(arc, arc.Start, points[i - 1], points[i])) ||
                (i != points.Count - 1 && IntersectsTangent(arc, arc.End, points[i - 1], points[i])))
            {
                return false;
            }

            angleToDeduce = currentAngle;
        }
        return isLargeAngle == wrapped;
    }

    /// <summary>
    /// Checks whether a segment is crossed by the tangent direction at a point of the arc.
    /// </summary>
    /// <param name="arc">
    /// The arc.
    /// </param>
    /// <param name="tangentPoint">
    /// The point on the arc.
    /// </param>
    /// <param name="segmentStart">
    /// The segment start.
    /// </param>
    /// <param name="segmentEnd">
    /// The segment end.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private static bool IntersectsTangent(ModelArcSegmentD arc, ModelPathPointD tangentPoint, ModelPathPointD segmentStart, ModelPathPointD segmentEnd)
    {
        ModelPathPointD center = arc.Center;
        // The direction is the unit radius vector turned a quarter turn anticlockwise, which is
        // the tangent at tangentPoint.
        double directionY = (tangentPoint.X - center.X) / arc.Radius;
        double directionX = -(tangentPoint.Y - center.Y) / arc.Radius;
        double offsetX = center.X - segmentStart.X;
        double offsetY = center.Y - segmentStart.Y;
        double segmentX = segmentEnd.X - segmentStart.X;
        double segmentY = segmentEnd.Y - segmentStart.Y;
        double denominator = segmentX * directionX + segmentY * directionY;
        // A chord parallel to the tangent direction counts as no crossing.
        if (Math.Abs(denominator) < 1E-06)
        {
            return false;
        }

        double rayParameter = (segmentX * offsetY - segmentY * offsetX) / denominator;
        double segmentParameter = (offsetX * directionX + offsetY * directionY) / denominator;
        // A crossing needs a non-negative ray parameter and a segment parameter within [0, 1].
        if (rayParameter >= 0.0 && segmentParameter >= 0.0)
        {
            return segmentParameter <= 1.0;
        }

        return false;
    }

    /// <summary>
    /// Creates a point with the coordinates cut to the fitting grid.
    /// </summary>
    /// <param name="x">
    /// The x.
    /// </param>
    /// <param name="y">
    /// The y.
    /// </param>
    /// <param name="z">
    /// The z.
    /// </param>
    /// <returns>
    /// The <see cref="ModelPathPointD"/>.
    /// </returns>
    private static ModelPathPointD MakeGridPoint(double x, double y, double z)
    {
        // Truncation moves toward zero, unlike the rounding used for circle centers, so the two
        // grids can differ by one step.
        return new ModelPathPointD(Math.Truncate(x / 1E-06) * 1E-06, Math.Truncate(y / 1E-06) * 1E-06, z);
    }

    /// <summary>
    /// The angle of a point around a center, in the range from 0 to 2 pi.
    /// </summary>
    /// <param name="point">
    /// The point.
    /// </param>
    /// <param name="center">
    /// The center.
    /// </param>
    /// <returns>
    /// The <see cref="double"/>.
    /// </returns>
    private static double CalculateCircleAngle(ModelPathPointD point, ModelPathPointD center)
    {
        double angle = Math.Atan2(point.Y - center.Y, point.X - center.X);
        // Atan2 returns (-π, π]. Negative results are shifted up by 2π, so every angle lands in
        // [0, 2π).
        if (!(angle < 0.0))
        {
            return angle;
        }

        return 2 * Math.PI + angle;
    }

    /// <summary>
    /// The planar distance between two points.
    /// </summary>
    /// <param name="a">
    /// The point a.
    /// </param>
    /// <param name="b">
    /// The point b.
    /// </param>
    /// <returns>
    /// The <see cref="double"/>.
    /// </returns>
    private static double CalculateDistance(ModelPathPointD a, ModelPathPointD b)
    {
        double dx = b.X - a.X;
        double dy = b.Y - a.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Removes points that lie within the tolerance of the simplified polyline.
    /// </summary>
    /// <param name="points">
    /// The points.
    /// </param>
    /// <param name="tolerance">
    /// The tolerance.
    /// </param>
    /// <returns>
    /// The simplified points.
    /// </returns>
    private static List<ModelPathPointD> Simplify(List<ModelPathPointD> points, double tolerance)
    {
        // With two or fewer points there is nothing to drop. A copy is returned so the caller
        // never aliases its input.
        if (points.Count < 3)
        {
            return new List<ModelPathPointD>(points);
        }

        List<ModelPathPointD> simplified = new List<ModelPathPointD>(points.Count)
        {
            points[0]
        };

        // This is an iterative Douglas–Peucker pass. The stack holds pending end indices, and
        // anchor is the last point kept. The first and last points are always kept, and output
        // order follows the input.
        Stack<int> pending = new Stack<int>();
        int anchor = 0;
        pending.Push(points.Count - 1);
        while (pending.Count > 0)
        {
            int end = pending.Peek();
            double maxDistance = 0.0;
            int farthest = anchor;
            for (int i = anchor + 1; i < end; ++i)
            {
                double distance = PointToSegmentDistanceSquared(points[i], points[anchor], points[end]);
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    farthest = i;
                }
            }

            // Squared distances are compared against the squared tolerance, which avoids a square
            // root per point.
            if (maxDistance <= tolerance * tolerance)
            {
                simplified.Add(points[end]);
                anchor = end;
                pending.Pop();
            }
            else
            {
                // The span is split at the farthest point. That point becomes the new end to
                // reach, and the old end stays pending beneath it.
                pending.Pop();
                pending.Push(end);
                pending.Push(farthest);
            }
        }

        return simplified;
    }

    /// <summary>
    /// The squared planar distance from a point to a segment.
    /// </summary>
    /// <param name="point">
    /// The point.
    /// </param>
    /// <param name="segmentStart">
    /// The segment start.
    /// </param>
    /// <param name="segmentEnd">
    /// The segment end.
    /// </param>
    /// <returns>
    /// The <see cref="double"/>.
    /// </returns>
    private static double PointToSegmentDistanceSquared(ModelPathPointD point, ModelPathPointD segmentStart, ModelPathPointD segmentEnd)
    {
        double dx = segmentEnd.X - segmentStart.X;
        double dy = segmentEnd.Y - segmentStart.Y;
        double ratio;
        // A degenerate segment of zero length measures the distance to its start point.
        if (dx == 0.0 && dy == 0.0)
        {
            ratio = 0.0;
        }
        else
        {
            ratio = Math.Clamp(((point.X - segmentStart.X) * dx + (point.Y - segmentStart.Y) * dy) / (dx * dx + dy * dy), 0.0, 1.0);
        }

        double offsetX = point.X - segmentStart.X - ratio * dx;
        double offsetY = point.Y - segmentStart.Y - ratio * dy;
        return offsetX * offsetX + offsetY * offsetY;
    }

    internal sealed record ArcCandidate(ModelPathPointD Center, double Radius);
}
