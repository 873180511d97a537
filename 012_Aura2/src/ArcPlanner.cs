/*
 * Breaks an arc move into short straight segments, each wrapped as an IPlannerBlock so a planner
 * can handle it like a linear move. GetArcBlocks finds the swept angle around the center, picks
 * roughly one segment per two units of helical path length, and yields each segment lazily as a
 * delta from the previous point, sharing the Z change and extrusion equally.
 */
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;

internal static class ArcPlanner
{
    private const double AngularAcceleration = 1.0;
    /// <summary>
    /// Carries one segment's relative XYZ delta, its plastic and fiber extrusion deltas, and its
    /// speed.
    /// </summary>
    internal readonly record struct PlannerMove(
        (double X, double Y, double Z) MoveVector,
        (double X, double Y) ExtrusionVector,
        double Speed) : IPlannerBlock
    {
        public (double deltaX, double deltaY, double deltaZ) GetMoveDelta()
        {
            return this.MoveVector;
        }

        public (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta()
        {
            return this.ExtrusionVector;
        }

        public double GetSpeed() => this.Speed;
    }
    public static IEnumerable<IPlannerBlock> GetArcBlocks(
        (double X, double Y, double Z) startPos,
        ArcMoveType arcType, (double X, double Y) arcCenter, 
        (double X, double Y, double Z) endPos,
        (double X, double Y) extrusionDelta, 
        CancellationToken cancellationToken, 
        double feedrate)
    {
        var xCenter = arcCenter.X - startPos.X;
        var yCenter = arcCenter.Y - startPos.Y;
        // A zero radius leaves the sweep angle undefined.
        if (xCenter == 0.0 && yCenter == 0.0)
        {
            throw new ArgumentException("Arc center cannot be coincident with the start position", nameof(arcCenter));
        }

        var xStart = -xCenter;
        var yStart = -yCenter;
        var xEnd = endPos.X - arcCenter.X;
        var yEnd = endPos.Y - arcCenter.Y;

        // Atan2 of the cross and dot products gives the signed angle from the start vector to the
        // end vector; start (1,0) and end (0,1) give π/2, which a clockwise arc turns into π/2 -
        // 2π = -3π/2.
        var deltaAngle = System.Math.Atan2((xStart * yEnd) - (yStart * xEnd), 
            (xStart * xEnd) + (yStart * yEnd));
        if (deltaAngle < 0)
        {
            deltaAngle += 2.0 * Math.PI;
        }
        if (arcType == ArcMoveType.G2_Clockwise)
        {
            deltaAngle -= 2.0 * Math.PI;
        }

        // Equal XY start and end means a full circle; a clockwise arc already reads -2π here, so
        // this only applies to the other arc type.
        if (deltaAngle == 0.0 && startPos.X == endPos.X && startPos.Y == endPos.Y)
        {
            deltaAngle = 2.0 * Math.PI;
        }

        var deltaZ = endPos.Z - startPos.Z;
        var radius = System.Math.Sqrt((xCenter * xCenter) + (yCenter * yCenter));
        var arcLength = System.Math.Sqrt(
            ((radius * deltaAngle) * (radius * deltaAngle)) + (deltaZ * deltaZ));
        // Radius 10 over π/2 gives a length of about 15.71, so floor(7.85) = 7 segments; the count
        // is at least 2, and the checked cast throws on overflow.
        var moveNumber = checked((long)System.Math.Max(2, System.Math.Floor(arcLength / 2)));
        var angleStep = deltaAngle / moveNumber;
        var zStep = deltaZ / moveNumber;
        var extrusionStep = ((double X, double Y))(extrusionDelta.X / moveNumber, extrusionDelta.Y / moveNumber);
        var start = startPos;
        var end = start;
        for (var i = 1L; i <= moveNumber; ++i)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var angle = i * angleStep;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            // The last segment lands exactly on endPos, so rounding error from the stepped angles
            // does not accumulate.
            end = i == moveNumber 
                ? endPos 
                : (arcCenter.X - (xCenter * cos) + (yCenter * sin),
                    arcCenter.Y - (xCenter * sin) - (yCenter * cos),
                    startPos.Z + (i * zStep));
            yield return new PlannerMove(
                (end.X - start.X, end.Y - start.Y, end.Z - start.Z), 
                extrusionStep, 
                feedrate);
            start = end;
        }
    }
}
