using System.Numerics;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        private const double CellSideFactor = 3d;
        private const double MicronsPerMillimeter = 1000d;
        private const double PhaseShift = 0.75;
        private const double CellRowFactor = 3d;
        private const double DefaultOffsetAngle = -45d;
        private const double DefaultSpacingFactor = 2.44;
        private const double MinimumLayerFraction = 0.2;
        private const double SecondaryOffsetAngle = -45d;
        private const double SecondarySpacingFactor = 2.44;
        private const double SecondaryLayerFraction = 0.2;
        private const double HalfTurnRadians = 3.141592653589793;
        private const double FullTurnRadians = 6.283185307179586;
        private const double AngleEpsilon = 1e-09;
        private const double RightAngleRadians = 1.5707963267948966;
        private const long LargeCoordinateLimit = 100000L;
        private const double DiagonalAngle = 45d;
        private const double OverlapFraction = 0.6;
        private const double LengthEpsilon = 1e-09;
        private const double AreaEpsilon = 1e-09;
        private const double DefaultTiltAngle = 30d;
        private static readonly byte[] LookupTableA;
        private const double SparseOffsetAngle = -45d;
        private const double PointTolerance = 0.0001;
        public const int MaximumSparseMultiLineCount = 10;
        private static readonly byte[] ByteTable;
        private const double OffsetAngleA = -45d;
        private const double FifteenDegreeStep = 15d;
        private const double SixtyDegreeAngle = 60d;
        private const double SixtyDegreeLimit = 60d;
        private const double SteepAngleLimit = 85d;
        private static readonly byte[] LookupTableC;
        private const double OffsetAngleB = -45d;
        private const double OverlapRatio = 0.45;
        private const double TripleFactor = 3d;
        private const double SmallTolerance = 0.0001;
        private const double ZeroValue = 0d;
        private static readonly byte[] LookupTableD;
        private static readonly byte[] LookupTableE;
        private const double OffsetAngleC = -45d;
        private const double FlowSpacingFactor = 2.44;
        private const double TenthFraction = 0.1;
        private static readonly byte[] LookupTableF;
        private const double OffsetAngleD = -45d;
        private static readonly byte[] LookupTableG;
        private const double OffsetAngleE = -45d;

        #region 3D Honeycomb Infill

        /// <summary>
        /// Generates 3D Honeycomb Infill, composed of hexagonal cells that rotate around the Z-axis.
        /// </summary>
        /// <param name="areaIslands">The islands representing the area to infill.</param>
        /// <param name="partBoundingBox">The bounding box of the part.</param>
        /// <param name="extrusionWidthUM">The extrusion width in microns.</param>
        /// <param name="infillPercent">Infill Percentage(%) to fill the area(10-100). </param>
        /// <param name="infillAngleDegree">Infill Angle in degree.</param>
        /// <param name="infillExtensionUM">Infill Extension / Blending with Perimeter.</param>
        /// <param name="layerIndex">Layer Index in Zero Based Numbering (0,1,2,....).</param>
        /// <param name="infillLayerHeightMM">Layer thickness for dependent infills If set to zero, it will be not considered at all.</param>
        /// <param name="absoluteZUM">Absolute Z position in Microns. If set to zero, it will be not considered at all.</param>
        /// <returns>A list of lists of segments representing the 3D Honeycomb infill pattern.</returns>
        public virtual List<List<Segment>> Get3DHoneycombInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> returnList = new();

            // An empty or invalid input gives an empty result; a zero layer height would divide by
            // zero in the cycle calculation.
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0 || infillLayerHeightMM <= 0)
                return returnList;


            foreach (var oneIsland in areaIslands)
            {
                var islandInfillPaths = DoHoneycombInfill(oneIsland, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (islandInfillPaths.Any())
                    returnList.AddRange(islandInfillPaths);
            }

            return returnList;
        }

        /// <summary>
        /// Generates 3D Honeycomb Infill, composed of hexagonal cells that rotate around the Z-axis.
        /// </summary>
        /// <param name="areaOutlines">The outlines representing the area to infill.</param>
        /// <param name="partBoundingBox">The bounding box of the part.</param>
        /// <param name="extrusionWidthUM">The extrusion width in microns.</param>
        /// <param name="infillPercent">Infill Percentage(%) to fill the area(10-100). </param>
        /// <param name="infillAngleDegree">Infill Angle in degree.</param>
        /// <param name="infillExtensionUM">Infill Extension / Blending with Perimeter.</param>
        /// <param name="layerIndex">Layer Index in Zero Based Numbering (0,1,2,....).</param>
        /// <param name="infillLayerHeightMM">Layer thickness for dependent infills If set to zero, it will be not considered at all.</param>
        /// <param name="absoluteZUM">Absolute Z position in Microns. If set to zero, it will be not considered at all.</param>
        /// <returns>A list of lists of segments representing the 3D Honeycomb infill pattern.</returns>
        public List<List<Segment>> Get3DHoneycombInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var returnList = new List<List<Segment>>();

            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null
                                     || extrusionWidthUM <= 0
                                     || infillPercent <= 0
                                     || infillLayerHeightMM <= 0)
                return returnList;

            // Outlines are shifted relative to the bounding box so the pattern works in local
            // coordinates; the same offset is added back to each segment further down.
            var offsetPoint = new ScaledPoint(partBoundingBox);
            var comparerAreaPaths = areaOutlines.OffsetPathsFromAbsoluteZeroPoint(offsetPoint.X, offsetPoint.Y);

            if (infillExtensionUM != 0)
                comparerAreaPaths = PathInflater.InflatePathsSlim(comparerAreaPaths, infillExtensionUM.ToDouble(), InfillJoinType.Round);

            var infillRotationAngleRadians = infillAngleDegree * Math.PI / 180.0;
            // The area is rotated by the negative infill angle so an axis-aligned pattern can be
            // clipped, and each clipped path is rotated back by the positive angle.
            var (primaryOffsetsPaths, secondaryOffsetsPaths) = comparerAreaPaths.RotatePaths(-infillRotationAngleRadians).CopyPaths().CreatePrimaryAndSecondaryOffsetsPaths();
            if (!primaryOffsetsPaths.Any())
                return returnList;

            var scaledInfillPercent = infillPercent.ScalePercent();
            var extrusionWidth = extrusionWidthUM.ToDouble();
            var deltaZUM = infillLayerHeightMM;
            var layerZUM = absoluteZUM != 0
                ? absoluteZUM.ToDouble()
                : layerIndex * deltaZUM;

            var sqrt3 = Math.Sqrt(3);
            // Line spacing grows as density falls; (sqrt3 + 2) / 3 is the honeycomb path-length
            // factor, about 1.244 times the extrusion width before dividing by the scaled percent.
            var lineSpacingUM = extrusionWidth * ((sqrt3 + 2) / 3.0) / scaledInfillPercent;
            // Number of layers one honeycomb cycle spans, rounded to the nearest whole layer so
            // the pattern repeats on a layer boundary.
            var cycleCount = Math.Floor(lineSpacingUM * 3 / (sqrt3 * deltaZUM) + 0.5);

            // Above 25 the cycle is fixed at three layers and sqrt3 is reused as the Z-to-phase
            // scale factor rather than the square root of three.
            if (scaledInfillPercent > 25)
            {
                cycleCount = 3;
                lineSpacingUM = extrusionWidth * (11.0 / 15.0) / scaledInfillPercent;
                // From here on sqrt3 holds phase advance per micron of Z, chosen so one cycle of
                // cycleCount layers moves the phase by three line spacings.
                sqrt3 = lineSpacingUM * 3 / (cycleCount * deltaZUM);
            }
            else
            {
                // At least three layers per cycle, then spacing and cycle count are recomputed
                // once from the adjusted factor and the factor is derived again so it matches the
                // final cycle count.
                cycleCount = Math.Max(3, cycleCount);
                sqrt3 = lineSpacingUM * 3 / (cycleCount * deltaZUM);
                lineSpacingUM = extrusionWidth * ((sqrt3 + 2) / 3.0) / scaledInfillPercent;
                cycleCount = Math.Max(3, Math.Floor(lineSpacingUM * 3 / (sqrt3 * deltaZUM) + 0.5));
                sqrt3 = lineSpacingUM * 3 / (cycleCount * deltaZUM);
            }

            var width = (partBoundingBox.Max.X - partBoundingBox.Min.X).ToDouble();
            var height = (partBoundingBox.Max.Y - partBoundingBox.Min.Y).ToDouble();
            // Half-extent of the pattern: half of the box diagonal plus the extension and three
            // spacings of margin, so the pattern still covers the island after rotation and
            // inflation.
            var bigDiameter = Math.Sqrt(width * width + height * height) / 2.0 + Math.Abs(infillExtensionUM).ToDouble() + lineSpacingUM * 3;

            var offsetLineSpacingUM = lineSpacingUM * 5;
            // Lower corner snapped down to a whole multiple of five spacings so the grid stays
            // aligned to the same lattice on every layer.
            var lowerZOffsetUM = Math.Floor(-bigDiameter / offsetLineSpacingUM) * offsetLineSpacingUM;
            // The grid side is rounded up to whole multiples of five spacings; the same value is
            // used for width and height, so the grid is square.
            var upperZOffsetUM = Math.Ceiling((bigDiameter - lowerZOffsetUM) / offsetLineSpacingUM) * offsetLineSpacingUM;


            // Generate honeycomb pattern
            var honeycombPattern = BuildHoneycombPaths(layerZUM * sqrt3, lineSpacingUM, upperZOffsetUM, upperZOffsetUM);
            // The grid is built from the origin and then moved so that it spans both sides of the
            // rotated island.
            honeycombPattern = honeycombPattern.TranslatePaths(lowerZOffsetUM, lowerZOffsetUM);

            foreach (var primaryOffsetPath in primaryOffsetsPaths)
            {
                // Each primary outline is clipped together with the secondary outlines lying
                // inside it, so those areas are treated as part of the same island polygon.
                var islandAreaPaths = new PathsD(PathKind.Polygon, secondaryOffsetsPaths.Count + 1);
                islandAreaPaths.Add(primaryOffsetPath);

                foreach (var secondaryOffsetPath in secondaryOffsetsPaths)
                {
                    if (secondaryOffsetPath.IsInsidePath(primaryOffsetPath))
                        islandAreaPaths.Add(secondaryOffsetPath);
                }

                var clipped = ClipExecutor.IntersectPathsSlim(honeycombPattern, islandAreaPaths);

                foreach (var oneClippedPath in clipped)
                {
                    // A single point cannot form a segment.
                    if (oneClippedPath.Count < 2)
                        continue;


                    var generatedPattern = oneClippedPath.RotatePath(infillRotationAngleRadians);
                    var infillSegments = new List<Segment>();

                    for (var vertexIndex = 0; vertexIndex + 1 < generatedPattern.Count; vertexIndex += 1)
                    {
                        var startVertex = generatedPattern[vertexIndex].RemoveIntegrality();
                        var endVertex = generatedPattern[vertexIndex + 1].RemoveIntegrality();

                        var absoluteStart = new ScaledPoint(startVertex.X + offsetPoint.X, startVertex.Y + offsetPoint.Y, 0);
                        var absoluteEnd = new ScaledPoint(endVertex.X + offsetPoint.X, endVertex.Y + offsetPoint.Y, 0);

                        // Zero-length segments after returning to scaled coordinates are dropped;
                        // lists that end up empty are left out.
                        if (absoluteStart != absoluteEnd)
                        {
                            infillSegments.Add(new Segment(absoluteStart, absoluteEnd));
                        }
                    }

                    if (infillSegments.Any())
                        returnList.Add(infillSegments);
                }
            }

            return returnList;
        }

        private static int CompareToZero(double sum)
        {
            if (sum > 0)
                return 1;
            else if (sum < 0)
                return -1;
            return 0;
        }

        /// <summary>
        /// Periodic wave with period three times intervalAddition; the 0.75 shifts the phase. Each
        /// result lies between intervalAddition * (1 / 3 - 1 / 3) and intervalAddition * (2 / 3 + 1
        /// / 3), which is 0 to intervalAddition.
        /// </summary>
        private static double TriangleWaveOffset(double point, double intervalAddition)
        {
            var normalized = point / (intervalAddition * 3) + 0.75;
            normalized -= Math.Floor(normalized);
            return ((2 - Math.Abs(normalized * 6 - 3)) * intervalAddition / 3.0) + (intervalAddition / 3.0);
        }

        /// <summary>
        /// The wave is clamped to plus or minus a third of the phase offset, which gives the flat
        /// sides of the hexagon. Because both waves are never negative, the signs only become zero
        /// when a wave is exactly zero.
        /// </summary>
        private static double ComputeSegmentAngle(double position, double intervalSize, double phase)
        {
            var perpendicularOffset = TriangleWaveOffset(phase, intervalSize) / 3.0;
            var wave = TriangleWaveOffset(position, intervalSize);
            if (Math.Abs(wave) > Math.Abs(perpendicularOffset))
            {
                return CompareToZero(wave) * perpendicularOffset;
            }
            return wave * CompareToZero(perpendicularOffset);
        }

        private static List<double> BuildSpacingSequence(double phase, double intervalSize)
        {
            List<double> intersections = new() { 0 };
            // Relative size of the flat side; when it is near zero only the zero breakpoint is
            // used and the path becomes straight.
            var normalizedOffset = Math.Abs(TriangleWaveOffset(phase, intervalSize) / 3.0) / intervalSize;

            // Four breakpoints within one period of three intervals mark where the clamped wave
            // changes slope.
            if (normalizedOffset > 1e-9)
            {
                intersections.Add(intervalSize * normalizedOffset);
                intersections.Add(intervalSize * (2 - normalizedOffset));
                intersections.Add(intervalSize * (2 + normalizedOffset));
                intersections.Add(intervalSize * (3 - normalizedOffset));
            }

            return intersections;
        }

        private static List<double> BuildSweepPositions(double intervalSize, List<double> intersections, double length)
        {
            var positions = new List<double>() { 0 };
            var offset = 0.0;

            // The breakpoints are repeated every three intervals until the length is covered; the
            // final coordinate is the length itself, so the last period may extend past it before
            // the end point.
            while (offset < length)
            {
                positions.AddRange(intersections.Select(value => offset + value));
                offset += intervalSize * 3;
            }

            positions.Add(length);
            return positions;
        }

        private static List<double> BuildScaledSweep(double phase, double intervalSize, List<double> intersections, double length, double baseLocation, double direction)
        {
            var coordinates = new List<double>() { baseLocation };
            var offset = 0.0;

            // This must iterate the same way BuildSweepPositions does so both coordinate lists
            // have the same count; BuildPathFromCoordinates throws otherwise.
            while (offset < length)
            {
                coordinates.AddRange(intersections.Select(value => baseLocation + direction * ComputeSegmentAngle(value, intervalSize, phase)));
                offset += intervalSize * 3;
            }

            coordinates.Add(baseLocation);
            return coordinates;
        }

        private static PathD BuildPathFromCoordinates(List<double> xCoordinates, List<double> yCoordinates)
        {
            if (xCoordinates.Count != yCoordinates.Count)
                throw new ArgumentException(@"... -> Different size of coordinates X,Y");

            var pathD = new PathD(PathKind.Line, xCoordinates.Count);
            for (var ca = 0; ca < xCoordinates.Count; ca += 1)
                pathD.Add(new PointD(xCoordinates[ca], yCoordinates[ca], 0));
            return pathD;
        }

        private static PathsD BuildHoneycombPaths(double phase, double intervalSize, double width, double height)
        {
            var hPaths = new PathsD(PathKind.Line, 0);
            var intersections = BuildSpacingSequence(phase, intervalSize);

            // The phase position within the cycle decides whether the lines run along Y (first
            // half) or along X (second half); the layers alternate between the two orientations.
            if (PositiveModulo(phase + intervalSize / 3.0, intervalSize * 3) / (intervalSize * 3) < 0.5)
            {
                var direction = -1;
                // Lines go in alternating directions, and every other one is reversed, so
                // neighbouring lines mirror each other and form the cells. The + 4 margin allows
                // for rounding at the far edge.
                for (var pos = 0.0; pos <= width + 4; pos += intervalSize)
                {
                    var honeycombPath = BuildPathFromCoordinates(BuildScaledSweep(phase, intervalSize, intersections, height, pos, direction), BuildSweepPositions(intervalSize, intersections, height));

                    if (direction == 1) honeycombPath.Reverse();
                    hPaths.Add(honeycombPath);
                    direction *= -1;
                }
            }
            else
            {
                var direction = 1;
                for (var pos = intervalSize; pos <= height + 4; pos += intervalSize)
                {
                    var honeycombPath = BuildPathFromCoordinates(BuildSweepPositions(intervalSize, intersections, width), BuildScaledSweep(phase, intervalSize, intersections, width, pos, direction));

                    if (direction == -1) honeycombPath.Reverse();
                    hPaths.Add(honeycombPath);
                    direction *= -1;
                }
            }

            return hPaths;
        }

        private static double PositiveModulo(double value, double modulus)
        {
            // In C#, % keeps the sign of the dividend, so negative remainders are shifted into the
            // range [0, modulus).
            var remainder = value % modulus;
            if (remainder < 0)
                return remainder + modulus;
            return remainder;
        }

        #endregion

        #region Alternating Line Infill

        /// <summary>
        /// Generates alternating line infill.
        /// </summary>
        /// <param name="areaIslands">The islands representing the area to infill.</param>
        /// <param name="partBoundingBox">The bounding box of the part.</param>
        /// <param name="extrusionWidthUM">The extrusion width in microns.</param>
        /// <param name="infillPercent">Infill Percentage(%) to fill the area(10-100). </param>
        /// <param name="infillAngleDegree">Infill Angle in degree.</param>
        /// <param name="infillExtensionUM">Infill Extension / Blending with Perimeter.</param>
        /// <param name="layerIndex">Layer Index in Zero Based Numbering (0,1,2,....).</param>
        /// <param name="infillLayerHeightMM">Layer thickness for dependent infills If set to zero, it will be not considered at all.</param>
        /// <param name="absoluteZUM">Absolute Z position in Microns. If set to zero, it will be not considered at all.</param>
        /// <returns>A list of lists of segments representing the alternating line infill pattern.</returns>
        public virtual List<List<Segment>> GetAlternatingLineInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> returnList = new();

            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0 || infillLayerHeightMM <= 0)
                return returnList;


            foreach (var oneIsland in areaIslands)
            {
                // Each island is handled on its own, and the results are joined in the same order
                // as the islands.
                returnList.AddRange(DoAlternatingLineInfill(oneIsland, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM));
            }

            return returnList;
        }
        #endregion
    }
}
