using Clipper2ZLib;

namespace Aura2.Geometry
{
    /// <summary>
    /// Polygon offset based on Clipper2ZLib
    /// </summary>
    public sealed class PolygonOffset
    {
        /// <summary>
        /// Paths are grouped by join and end style because every group goes to its own inflate call
        /// with that one pair of styles.
        /// </summary>
        private readonly Dictionary<(GeometryJoinType, GeometryEndType), PathsD> pathsd = new();

        /// <summary>
        /// Miter limit
        /// </summary>
        public double MiterLimit { get; set; }

        /// <summary>
        /// Arc tolerance
        /// </summary>
        public double ArcTolerance { get; set; }

        /// <summary>
        /// Shortest edge length
        /// </summary>
        public double ShortestEdgeLength { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="miterLimit">Miter limit (default 2.0)</param>
        /// <param name="arcTolerance">Arc tolerance (default 0.25)</param>
        /// <param name="shortestEdgeLength">Shortest edge length (default 0.0)</param>
        public PolygonOffset(double miterLimit = 2.0, double arcTolerance = 0.25, double shortestEdgeLength = 0.0)
        {
            MiterLimit = miterLimit;
            ArcTolerance = arcTolerance;
            ShortestEdgeLength = shortestEdgeLength;
        }

        /// <summary>
        /// Clears all the added paths.
        /// </summary>
        public void Clear()
        {
            pathsd.Clear();
        }

        /// <summary>
        /// Adds a path for offset
        /// </summary>
        /// <param name="path">Path for offset</param>
        public void AddPath(IEnumerable<ScaledPoint> path, GeometryJoinType join, GeometryEndType end)
        {
            // Cleanup runs before the vertex count check, so a closed path that falls below three
            // points only after duplicates are dropped is skipped too.
            var pathd = NormalizePathClosedState(path, end);
            if (end == GeometryEndType.Polygon && pathd.Count < 3)
            {
                // Cannot offset a closed polygon with less than three vertices
                return;
            }

            var key = (join, end);
            if (!pathsd.TryGetValue(key, out var paths))
            {
                // The new list is stored in the dictionary before the path is added to it, so
                // every later path with the same styles goes into this same list.
                pathsd.Add(key, paths = new PathsD());
            }
            paths.Add(pathd);
        }

        /// <inheritdoc cref="AddPath(IEnumerable{ScaledPoint}, GeometryJoinType, GeometryEndType)"/>
        public void AddPaths(IEnumerable<IEnumerable<ScaledPoint>> paths, GeometryJoinType join, GeometryEndType end)
        {
            foreach (var path in paths)
            {
                AddPath(path, join, end);
            }
        }

        /// <inheritdoc cref="Execute(ref PolygonTree, double)"/>
        public void Execute(ref List<List<ScaledPoint>> solution, double delta)
        {
            // The offset runs before the solution is touched, so an exception from it leaves the
            // caller's list as it was.
            var solutionD = InternalExecute(delta);
            if (solution is null)
            {
                solution = new List<List<ScaledPoint>>();
            }
            else
            {
                solution.Clear();
            }

            solution.AddRange(PolygonClipper.ToScaledPaths(solutionD));
        }

        /// <summary>
        /// Executes the offset given (inflate/deflate)
        /// </summary>
        /// <param name="solution">Solution tree</param>
        /// <param name="delta">Delta offset</param>
        public void Execute(ref PolygonTree solution, double delta)
        {
            // Run offset
            var solutionD = InternalExecute(delta);

            // Compose into polygon tree first
            var polygonTree = new PolyTreeD();
            // The offset result is united once more here because only a union can fill a
            // PolyTreeD, which carries the outer-shape and hole nesting.
            var clipper = new ClipperD();
            clipper.AddSubject(solutionD);
            if (!clipper.Execute(ClipType.Union, FillRule.NonZero, polygonTree))
            {
                throw new InvalidOperationException("Failed to compose the paths into a polygon tree");
            }

            solution ??= new PolygonTree();
            // No open paths come out of a union, so an empty list is passed and the tree holds
            // only closed contours.
            solution.BuildTree(polygonTree, new PathsD());
        }

        /// <summary>
        /// Normalizes path
        /// </summary>
        /// <param name="path">Path to normalize</param>
        /// <param name="end">End type</param>
        /// <returns>Normalized path</returns>
        private PathD NormalizePathClosedState(IEnumerable<ScaledPoint> path, GeometryEndType end)
        {
            // Initial cleanup
            var pts = path.ToList();
            if (pts.Count == 0)
            {
                return new PathD();
            }

            // Clean the path (remove duplicates and convert to path)
            var sqrDist = ShortestEdgeLength * ShortestEdgeLength;

            var lastPtIndex = pts.Count - 1;
            if (end == GeometryEndType.Polygon)
            {
                // In a closed polygon the last point connects back to the first, so trailing
                // points that sit on the first point would make a zero-length closing edge. The
                // index stops at 0, so a path whose points all collapse keeps only its first
                // point.
                while (lastPtIndex > 0 && AreTwoPointsTooClose(pts[lastPtIndex], pts[0]))
                {
                    --lastPtIndex;
                }
            }
            var newPts = new PathD();
            var lastPt = pts[0];
            newPts.Add(lastPt.ToClipperPoint());
            for (var i = 1; i <= lastPtIndex; ++i)
            {
                var pt = pts[i];
                // Each point is compared with the last point kept, not with the one just before
                // it. A run of short steps is therefore dropped until the distance adds up to the
                // limit.
                if (AreTwoPointsTooClose(pt, lastPt))
                {
                    continue;
                }

                lastPt = pt;
                newPts.Add(lastPt.ToClipperPoint());
            }

            return newPts;

            // Determines whether the two points are too close to each other (the segment then should be removed)
            bool AreTwoPointsTooClose(ScaledPoint a, ScaledPoint b)
            {
                // A zero or negative length falls back to exact equality. Without this, the strict
                // less-than against a squared distance of 0 would never remove anything.
                if (ShortestEdgeLength <= 0.0)
                {
                    // Remove full duplicates
                    return a == b;
                }

                // Remove points that are too close
                var x = (double)a.X - b.X;
                var y = (double)a.Y - b.Y;
                return x * x + y * y < sqrDist;
            }
        }

        /// <summary>
        /// Determines whether the closed polygon holding the top-most vertex (left-most on ties) has a negative orientation
        /// </summary>
        /// <returns><c>true</c> if that polygon has a negative area, <c>false</c> otherwise or if there is no closed polygon</returns>
        private bool HaveZigzagOnly()
        {
            PathD? currentPath = null;
            PointD yMax = default;
            foreach (var ((_, end), paths) in pathsd)
            {
                if (end != GeometryEndType.Polygon)
                {
                    // Not polygon, ignore this path
                    continue;
                }

                foreach (var pathd in paths)
                {
                    foreach (var pt in pathd)
                    {
                        // The first point seen always seeds the search. After that, a higher y
                        // wins, and on equal y the smaller x wins, so a single extreme vertex
                        // decides the orientation of the whole set.
                        if (currentPath is null || pt.y > yMax.y)
                        {
                            yMax = pt;
                            currentPath = pathd;
                        }
                        else if (pt.y == yMax.y && pt.x < yMax.x)
                        {
                            yMax = pt;
                            currentPath = pathd;
                        }
                    }
                }
            }
            // The top-most vertex lies on an outer boundary, so a negative area there means the
            // input as a whole is wound the opposite way from what the offset expects.
            return currentPath is not null && Clipper.Area(currentPath) < 0.0;
        }

        private PathsD InternalExecute(double delta)
        {
            // Get the paths
            var hasZigZagOnly = HaveZigzagOnly();
            var resultPaths = new PathsD();
            foreach (var ((join, end), paths) in pathsd)
            {
                var clipperJoin = join switch
                {
                    GeometryJoinType.Square => JoinType.Square,
                    GeometryJoinType.Round => JoinType.Round,
                    GeometryJoinType.Miter => JoinType.Miter,
                    _ => throw new ArgumentOutOfRangeException(nameof(join)),
                };
                var clipperEnd = end switch
                {
                    GeometryEndType.Joined => EndType.Joined,
                    GeometryEndType.Polygon => EndType.Polygon,
                    GeometryEndType.Butt => EndType.Butt,
                    GeometryEndType.Round => EndType.Round,
                    GeometryEndType.Square => EndType.Square,
                    _ => throw new ArgumentOutOfRangeException(nameof(end)),
                };

                var pathsToAdd = new PathsD();
                foreach (var path in paths)
                {
                    // The stored paths are copied before any reversal, so running Execute again
                    // works on the same untouched input.
                    var pushPath = new PathD(path);
                    // If the outer boundary is reversed, every closed path is flipped, which keeps
                    // holes opposite to outers. Joined paths are flipped whenever their own sign
                    // matches the flag, so they all end up with one common winding.
                    if ((end == GeometryEndType.Polygon && hasZigZagOnly) ||
                        (end == GeometryEndType.Joined && (Clipper.Area(path) >= 0.0) == hasZigZagOnly))
                    {
                        pushPath.Reverse();
                    }

                    pathsToAdd.Add(pushPath);
                }

                // Delta and arc tolerance are divided by GeoScale to match the units of the stored
                // points. The 2 is the decimal precision that Clipper rounds to.
                var paths2 = Clipper.InflatePaths(
                    pathsToAdd,
                    delta / ScaledPoint.MicronsPerMillimetre,
                    clipperJoin,
                    clipperEnd,
                    MiterLimit,
                    2,
                    ArcTolerance / ScaledPoint.MicronsPerMillimetre);
                resultPaths.AddRange(paths2);
            }

            // With no input there is nothing to unite, so the union step is skipped.
            if (resultPaths.Count == 0)
            {
                return resultPaths;
            }

            // At the end, additional union operation to remove overlapping segments
            var clipper = new ClipperD();
            clipper.AddSubject(resultPaths);
            var result = new PathsD();
            // The groups are inflated separately, so their results can overlap. A NonZero union
            // merges them into single outlines.
            if (!clipper.Execute(ClipType.Union, FillRule.NonZero, result))
            {
                throw new InvalidOperationException("Failed to perform union operation");
            }

            return result;
        }
    }
}
