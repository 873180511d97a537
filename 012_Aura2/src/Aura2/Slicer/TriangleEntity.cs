/*
 * Turns a triangle mesh into a sliced contour text file. SetTriangles stores the bounding box and
 * a compacted, indexed copy of the triangles, then passes them to
 * SlicingOptimizationOperations.OrientAndOptimizeMesh. SaveToSlc reads those lists and that box,
 * so it must come after SetTriangles. Saving first sorts faces into Z buckets. For each layer
 * height it then intersects the bucket's faces with a horizontal plane, joins the segments into
 * loops and writes the non-empty layers as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aura2.Aura.Models.Entities;
using Aura2.Geometry;

namespace Aura2.Slicer
{
    /// <summary>
    /// Holds one named mesh as shared vertices and indexed faces. Box corners and slice heights are
    /// integers scaled by 1e9, and slice points are divided back by 1e9 before output.
    /// </summary>
    public class TriangleEntity : ITriangleEntity
    {
        private readonly string name;
        /// <summary>
        /// Bounding box corners, set by SetTriangles with each coordinate multiplied by 1e9 and
        /// truncated toward zero.
        /// </summary>
        private ScaledPoint boxMin;
        private ScaledPoint boxMax;
        private List<OptimizedPoint3> vertices;
        private List<OptimizedFace> faces;

        public string Name => name;
        public ScaledPoint BoxMin { get => boxMin; private set => boxMin = value; }
        public ScaledPoint BoxMax { get => boxMax; private set => boxMax = value; }
        public List<OptimizedPoint3> Vertices { get => vertices; private set => vertices = value; }
        public List<OptimizedFace> Faces { get => faces; private set => faces = value; }

        /// <summary>
        /// Starts with empty lists, so calling SaveToSlc before SetTriangles throws instead of
        /// writing a file.
        /// </summary>
        public TriangleEntity(string name)
        {
            this.name = name;
            this.vertices = new List<OptimizedPoint3>();
            this.faces = new List<OptimizedFace>();
        }

        /// <summary>
        /// Rebuilds the mesh so that repeated source vertex indices share one stored vertex,
        /// numbered in first-seen order. For index triples (5,7,9) then (7,9,11), the vertices
        /// become 0 to 3 and the faces become (0,1,2) and (1,2,3).
        /// </summary>
        public void SetTriangles(List<Triangle> triangles, Point3D boxMin, Point3D boxMax)
        {
            // The cast truncates toward zero, so a coordinate of 1.5e-9 becomes 1.
            BoxMin = new ScaledPoint(
                (long)(boxMin.X * 1e9),
                (long)(boxMin.Y * 1e9),
                (long)(boxMin.Z * 1e9)
            );
            BoxMax = new ScaledPoint(
                (long)(boxMax.X * 1e9),
                (long)(boxMax.Y * 1e9),
                (long)(boxMax.Z * 1e9)
            );

            Vertices.Clear();
            Faces.Clear();
            // Three new vertices per triangle is the upper bound. Setting it after Clear keeps
            // Capacity from falling below Count.
            Vertices.Capacity = triangles.Count * 3;
            Faces.Capacity = triangles.Count;

            // Maps a source vertex index to its position in Vertices.
            var vertexMap = new Dictionary<int, int>();

            foreach (var triangle in triangles)
            {
                // A triangle without index data adds neither a face nor a vertex.
                if (triangle.VertexIndex == null) continue;

                var face = new OptimizedFace();
                for (int i = 0; i < 3; i++)
                {
                    int oldIndex = triangle.VertexIndex[i];
                    int newIndex;
                    if (!vertexMap.TryGetValue(oldIndex, out newIndex))
                    {
                        newIndex = Vertices.Count;
                        Vertices.Add(new OptimizedPoint3(triangle.Ver[i]));
                        vertexMap[oldIndex] = newIndex;
                    }
                    face.vertexIndex[i] = newIndex;
                }

                // A face that collapses onto a repeated index has no area and is skipped. Vertices
                // it already added stay in the list until OrientAndOptimizeMesh drops the unused
                // ones.
                if (face.vertexIndex[0] == face.vertexIndex[1] ||
                    face.vertexIndex[1] == face.vertexIndex[2] ||
                    face.vertexIndex[2] == face.vertexIndex[0])
                    continue;

                // Faces.Count is read before the Add below, so it equals the index the new face
                // will get.
                Vertices[face.vertexIndex[0]].usedByFacesList.Add(Faces.Count);
                Vertices[face.vertexIndex[1]].usedByFacesList.Add(Faces.Count);
                Vertices[face.vertexIndex[2]].usedByFacesList.Add(Faces.Count);
                Faces.Add(face);
            }

            SlicingOptimizationOperations.OrientAndOptimizeMesh(triangles, Vertices, Faces);
        }

        /// <summary>
        /// Slices every layerThickness from the box bottom up to its top, including maxZ when a
        /// step lands on it exactly. A thickness of 0.1 gives a step of 1e8 scaled units.
        /// </summary>
        public void SaveToSlc(string filePath, double layerThickness = 0.1)
        {
            if (Vertices == null || Vertices.Count == 0 || Faces == null || Faces.Count == 0)
                throw new InvalidOperationException("Mesh has no vertices/faces");

            // A directory path gets a file named after the mesh with an .slc extension.
            if (Directory.Exists(filePath))
                filePath = Path.Combine(filePath, name + ".slc");

            long minZ = BoxMin.Z;
            long maxZ = BoxMax.Z;
            double layerHeight = layerThickness * 1e9;
            var triangleBuckets = BuildTriangleBuckets(layerHeight, minZ, maxZ);

            List<SlcLayer> layers = new List<SlcLayer>();
            // Z accumulates as a double and is rounded to a whole scaled value for each slice.
            for (double currentZ = minZ; currentZ <= maxZ; currentZ += layerHeight)
            {
                long currentZInt = (long)Math.Round(currentZ);
                var points = SliceTrianglesAtZ(currentZInt, layerHeight, triangleBuckets, minZ);

                // The slice height divided by 1e9 is stored in CuringTimeInSeconds and later
                // printed after "layer #".
                layers.Add(new SlcLayer
                {
                    CuringTimeInSeconds = currentZ / 1e9,
                    Polygons = points
                });
            }

            // Empty slices are dropped here, so the header's layer count covers only layers that
            // have loops.
            layers = layers.Where(l => l.Polygons.Count > 0).ToList();

            SlcFile(filePath, layers, layerThickness);
        }

        /// <summary>
        /// Indexes faces by layer bucket, so each slice tests only nearby faces. A face goes into
        /// every bucket from the floor of its lowest Z to the ceiling of its highest Z, measured
        /// from minZ. With layerHeight 1e8, minZ 0 and a face spanning 1.5e8 to 3.2e8, it lands in
        /// buckets 1 through 4.
        /// </summary>
        private Dictionary<int, List<int>> BuildTriangleBuckets(double layerHeight, long minZ, long maxZ)
        {
            var buckets = new Dictionary<int, List<int>>();

            for (int faceIdx = 0; faceIdx < Faces.Count; faceIdx++)
            {
                var face = Faces[faceIdx];
                long triMinZ = Math.Min(Math.Min(Vertices[face.vertexIndex[0]].Position.Z,
                                                 Vertices[face.vertexIndex[1]].Position.Z),
                                       Vertices[face.vertexIndex[2]].Position.Z);
                long triMaxZ = Math.Max(Math.Max(Vertices[face.vertexIndex[0]].Position.Z,
                                                 Vertices[face.vertexIndex[1]].Position.Z),
                                       Vertices[face.vertexIndex[2]].Position.Z);

                // The long difference is divided by a double, so this is real division before
                // Floor and Ceiling.
                int startBucket = (int)Math.Floor((triMinZ - minZ) / layerHeight);
                int endBucket = (int)Math.Ceiling((triMaxZ - minZ) / layerHeight);

                for (int bucket = startBucket; bucket <= endBucket; bucket++)
                {
                    if (!buckets.ContainsKey(bucket))
                        buckets[bucket] = new List<int>();
                    buckets[bucket].Add(faceIdx);
                }
            }

            return buckets;
        }

        /// <summary>
        /// Finds the bucket for currentZ with the same formula used to build the buckets. It takes
        /// one segment from each face whose edges cross that height and joins the segments into
        /// loops. A height with no bucket gives an empty list.
        /// </summary>
        private List<List<SlcPoint2D>> SliceTrianglesAtZ(long currentZ, double layerHeight, Dictionary<int, List<int>> triangleBuckets, long minZ)
        {
            var intersectionLines = new List<Tuple<SlcPoint2D, SlcPoint2D>>();

            int bucket = (int)Math.Floor((currentZ - minZ) / layerHeight);
            if (!triangleBuckets.TryGetValue(bucket, out var faceIndices))
                return new List<List<SlcPoint2D>>();

            foreach (int faceIdx in faceIndices)
            {
                var face = Faces[faceIdx];
                var p1 = Vertices[face.vertexIndex[0]].Position;
                var p2 = Vertices[face.vertexIndex[1]].Position;
                var p3 = Vertices[face.vertexIndex[2]].Position;

                var points = new List<SlcPoint2D>(2);
                IntersectEdgeWithPlane(p1, p2, currentZ, points);
                IntersectEdgeWithPlane(p2, p3, currentZ, points);
                IntersectEdgeWithPlane(p3, p1, currentZ, points);

                // A face with any crossing count other than two adds no segment.
                if (points.Count != 2) continue;
                intersectionLines.Add(Tuple.Create(points[0], points[1]));
            }

            return ConnectLines(intersectionLines);
        }

        /// <summary>
        /// Chains segments end to end into point lists. Each walk enters a segment at one end,
        /// records that point, then looks for an unvisited segment with an end at the other point
        /// and enters it there. A walk stops when no such segment exists, and lists with fewer than
        /// three points are discarded.
        /// </summary>
        private List<List<SlcPoint2D>> ConnectLines(List<Tuple<SlcPoint2D, SlcPoint2D>> lines)
        {
            var polygons = new List<List<SlcPoint2D>>();
            if (lines.Count == 0) return polygons;

            // Build connectivity map
            var map = new Dictionary<long, List<(int LineIndex, bool IsStart)>>();
            for (int i = 0; i < lines.Count; i++)
            {
                AddEdgeEntry(PointKey(lines[i].Item1), i, true, ref map);
                AddEdgeEntry(PointKey(lines[i].Item2), i, false, ref map);
            }

            var visited = new bool[lines.Count];

            for (int startIdx = 0; startIdx < lines.Count; startIdx++)
            {
                if (visited[startIdx]) continue;

                var polyline = new List<SlcPoint2D>();
                int currentIdx = startIdx;
                bool currentIsStart = true;

                while (!visited[currentIdx])
                {
                    visited[currentIdx] = true;
                    var line = lines[currentIdx];
                    // Only the entry point of each segment is recorded, so a closed loop of n
                    // segments yields n points without repeating the first.
                    polyline.Add(currentIsStart ? line.Item1 : line.Item2);
                    var otherPoint = currentIsStart ? line.Item2 : line.Item1;

                    // Both ends of every segment are filed in the map, so a neighbour can be found
                    // whichever end it touches.
                    long key = PointKey(otherPoint);
                    bool found = false;

                    if (map.TryGetValue(key, out var connected))
                    {
                        foreach (var (nextIdx, nextIsStart) in connected)
                        {
                            if (visited[nextIdx]) continue;
                            var nextPoint = nextIsStart ? lines[nextIdx].Item1 : lines[nextIdx].Item2;
                            // Entries under the same key are still compared coordinate by
                            // coordinate after scaling and rounding, so only exactly matching ends
                            // are joined.
                            if (ScaleToLong(nextPoint.X) != ScaleToLong(otherPoint.X) ||
                                ScaleToLong(nextPoint.Y) != ScaleToLong(otherPoint.Y)) continue;

                            currentIdx = nextIdx;
                            currentIsStart = nextIsStart;
                            found = true;
                            break;
                        }
                    }

                    if (!found) break;
                }

                if (polyline.Count >= 3)
                    polygons.Add(polyline);
            }

            return polygons;
        }

        /// <summary>
        /// Adds the point where edge a-b crosses height z. The test is half-open, with one end
        /// strictly below z and the other at or above it, which also keeps the denominator
        /// non-zero. For a.Z 0, b.Z 200 and z 50, the ratio is 0.25, and the result is divided by
        /// 1e9.
        /// </summary>
        private void IntersectEdgeWithPlane(ScaledPoint a, ScaledPoint b, long z, List<SlcPoint2D> points)
        {
            if ((a.Z < z && b.Z >= z) || (b.Z < z && a.Z >= z))
            {
                double ratio = (z - a.Z) / (double)(b.Z - a.Z);
                double x = a.X + ratio * (b.X - a.X);
                double y = a.Y + ratio * (b.Y - a.Y);
                points.Add(new SlcPoint2D(x / 1e9, y / 1e9));
            }
        }

        /// <summary>
        /// Writes an ASCII file, replacing any existing one. The header holds the name, current
        /// time, layer count, thickness and bounding box in unscaled units, followed by each
        /// layer's loops and points and a final EOF.
        /// </summary>
        private void SlcFile(string filePath, List<SlcLayer> layers, double layerThickness)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (var bufferedStream = new BufferedStream(fileStream, 4096))
            using (var writer = new StreamWriter(bufferedStream, Encoding.ASCII))
            {
                writer.WriteLine("SLC");
                writer.WriteLine("Creator: DORNETEC");
                writer.WriteLine("Units: mm");
                writer.WriteLine("");
                writer.WriteLine($"Mesh: {Name}");
                writer.WriteLine($"Date: {DateTime.Now:dd-MM-yyyy HH:mm:ss}");
                writer.WriteLine($"Number of layers: {layers.Count}");
                writer.WriteLine($"Uniform thickness: {layerThickness:F9}");
                writer.WriteLine($"Object Bounding Box: {BoxMin.X / 1e9:F6}, {BoxMin.Y / 1e9:F6}, {BoxMin.Z / 1e9:F6}, {BoxMax.X / 1e9:F6}, {BoxMax.Y / 1e9:F6}, {BoxMax.Z / 1e9:F6}");
                writer.WriteLine("");
                writer.WriteLine();

                StringBuilder sb = new StringBuilder(4096);
                // One builder is cleared and reused for every layer, and each layer reaches the
                // stream in a single write.
                foreach (var layer in layers)
                {
                    sb.Clear();
                    sb.AppendLine($"layer #{layer.CuringTimeInSeconds:F9}");

                    sb.AppendLine($"loops={layer.Polygons.Count}");

                    foreach (var loop in layer.Polygons)
                    {
                        // A loop with positive signed area gets 1, and every other loop, including
                        // one with zero area, gets 0.
                        var hatch = CalculateSignedArea(loop) > 0.0 ? 1 : 0;
                        sb.AppendLine($"{hatch}, {loop.Count}");
                        foreach (var point in loop)
                        {
                            sb.Append(point.X.ToString("F9")).Append(' ');
                            sb.AppendLine(point.Y.ToString("F9"));
                        }
                        // EOL closes each loop, and the second EOL after the loop list closes the
                        // layer.
                        sb.AppendLine("EOL");
                    }
                    sb.AppendLine("EOL");
                    sb.AppendLine();
                    writer.Write(sb);
                }
                writer.WriteLine("EOF");
            }
        }

        /// <summary>
        /// Shoelace formula over the closed loop, with the last point wrapping to the first. For
        /// the square (0,0),(1,0),(1,1),(0,1) the terms are 0, 1, 1 and 0, giving an area of 1.
        /// </summary>
        private double CalculateSignedArea(List<SlcPoint2D> polygon)
        {
            double area = 0.0;
            int n = polygon.Count;
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                area += ((double)polygon[i].X * (double)polygon[j].Y) -
                        ((double)polygon[j].X * (double)polygon[i].Y);
            }
            return area / 2.0; // Positive = CCW, Negative = CW
        }

        /// <summary>
        /// Rounds to the nearest value after scaling, unlike the truncating casts used for the box.
        /// </summary>
        internal static long ScaleToLong(double value)
        {
            return (long)Math.Round(value * 1e9);
        }

        /// <summary>
        /// Packs both scaled coordinates into one long for dictionary lookup. Different points can
        /// share a key, so ConnectLines rechecks the coordinates.
        /// </summary>
        internal static long PointKey(SlcPoint2D point)
        {
            return ScaleToLong(point.X) * 16777216L + ScaleToLong(point.Y);
        }

        /// <summary>
        /// Creates the list for a key on first use, then appends the segment index and which end
        /// lies at that point.
        /// </summary>
        internal static void AddEdgeEntry(long key, int lineIndex, bool isStart, ref Dictionary<long, List<(int LineIndex, bool IsStart)>> map)
        {
            if (!map.TryGetValue(key, out var connected))
            {
                map[key] = connected = new List<(int, bool)>();
            }
            connected.Add((lineIndex, isStart));
        }
    }
}
