/*
 * Builds a sparse octree over a triangle mesh in a rotated coordinate space, then cuts it with
 * horizontal planes to produce infill line segments. The constructor rotates the vertices, sizes
 * the levels from the line spacing and the mesh extent, and inserts each triangle so that nodes
 * are refined wherever a triangle touches them. If support mode is on, only faces whose normal
 * points far enough upward are inserted; triangulated bridge surfaces are added after the mesh
 * faces. Slice walks the finished tree once for each of three line directions, emits one short
 * line for each node that the plane crosses, and joins lines that touch end to end. It then clips
 * all the lines against the given area. The root, level sizes and angle are fixed by the
 * constructor, and Slice only reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Slicer;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.EntityFiller;

/// <summary>
/// Octree for a slicing pass that can select different resolution in different volumetric regions.
/// </summary>
public sealed partial class AdaptiveCubicOctree {
    private const double Epsilon = 0.0001;
    /// <summary>
    /// Visiting order of the eight children for each of the three line directions, indexed first by
    /// angleIndex and then by visiting position.
    /// </summary>
    private static readonly int[][] ChildOrder;
    private readonly OctreeNode root;
    /// <summary>
    /// Edge length of a node at each level: index 0 is the finest level at twice the line spacing,
    /// each next entry doubles, and the last entry covers the whole mesh.
    /// </summary>
    private readonly double[] levelSizes;
    /// <summary>
    /// Infill angle in radians, used both in the space rotation and in the line direction in
    /// SliceNode.
    /// </summary>
    private readonly double angle;
    private readonly CancellationToken cancellation;

    /// <summary>
    /// Constructs an adaptive octree, selecting different resolution in different volumetric regions.
    /// </summary>
    /// <param name="mesh">The 3D mesh to be placed into the octree</param>
    /// <param name="lineSpacingMM">The line spacing of the infill that is inside the given <paramref name="mesh"/></param>
    /// <param name="angleDegrees">Angle in degrees that is to be applied</param>
    /// <param name="supportOnly">Whether only faces passing the orientation check are inserted</param>
    /// <param name="bridgeSurfaces">Optional second height field of bridged surfaces printed on top of supports</param>
    /// <param name="cancellationToken">A token that can be used to request cancellation of the operation</param>
    /// <exception cref="ArgumentException">If inputs are invalid.</exception>
    /// <exception cref="InvalidOperationException">If the computation has failed at some step.</exception>
    /// <exception cref="OperationCanceledException">If the operation has been cancelled.</exception>
    public AdaptiveCubicOctree(ITriangleEntity mesh, double lineSpacingMM, double angleDegrees, bool supportOnly,
                               IEnumerable<(List<List<List<ScaledPoint>>> area, long topZUM)>? bridgeSurfaces = null,
                               CancellationToken cancellationToken = default) {
        ArgumentNullException.ThrowIfNull(mesh, "input");
        cancellation = cancellationToken;
        cancellationToken.ThrowIfCancellationRequested();
        var vertices = mesh.Vertices;
        // An empty mesh has no bounding box, and a non-positive or non-finite spacing would stop
        // the level-size loop from ever ending.
        if (vertices.Count == 0 || !double.IsFinite(lineSpacingMM) || lineSpacingMM <= 0) {
            throw new ArgumentException("Parameters are invalid.");
        }
        angle = angleDegrees * Math.PI / 180.0;
        // Vertices are rotated before the bounding box is taken, so the box is axis-aligned in
        // octree space rather than in print space.
        var verticesRotated = vertices.Select(v => ToOctreeSpace(v)).ToArray();
        var lower = new Point3(verticesRotated.Min(v => v.X), verticesRotated.Min(v => v.Y), verticesRotated.Min(v => v.Z));
        var upper = new Point3(verticesRotated.Max(v => v.X), verticesRotated.Max(v => v.Y), verticesRotated.Max(v => v.Z));
        root = new OctreeNode((lower + upper) * 0.5);
        var size = upper - lower;
        // The largest side of the box plus a small provided margin decides how many levels are
        // needed.
        var extent = Math.Max(size.X, Math.Max(size.Y, size.Z)) + ConstantProvider.NumericConstants(10);
        var sizes = new List<double>();
        var levelSize = lineSpacingMM * 2.0;
        // The loop adds each size before testing it, so the array always holds at least one entry
        // and ends with the first size larger than the extent; for example, spacing 1.5 and extent
        // 20 give 3, 6, 12, 24.
        while (true) {
            sizes.Add(levelSize);
            if (levelSize > extent) break;
            levelSize *= 2.0;
        }
        levelSizes = sizes.ToArray();
        // With a single level the root cannot be divided, so no triangles are inserted and Slice
        // only tests the root itself.
        if (levelSizes.Length == 1) return;
        // The up vector is rotated into octree space so that it can be compared with face normals
        // computed there.
        var up = ToOctreeSpace(new Point3(0, 0, 1));
        var halfSize = new Point3(1, 1, 1) * (levelSizes[^1] / 2.0);
        foreach (var face in mesh.Faces) {
            cancellationToken.ThrowIfCancellationRequested();
            var first = verticesRotated[face.vertexIndex[0]];
            var second = verticesRotated[face.vertexIndex[1]];
            var third = verticesRotated[face.vertexIndex[2]];
            var edge = second - first;
            // The cross product's length is twice the triangle's area. Comparing the dot product
            // with a constant times that length therefore tests the angle to vertical, whatever
            // the triangle's size. A degenerate triangle gives 0 > 0, so it is skipped in support
            // mode.
            var normal = edge.Cross(third - second);
            if (!supportOnly || normal.Dot(up) > ConstantProvider.NumericConstants(189) * normal.Length) {
                Insert(root, levelSizes.Length - 1, root.Position - halfSize, root.Position + halfSize, first, second, third);
            }
        }

        if (bridgeSurfaces == null) return;
        foreach (var (area, topZUM) in bridgeSurfaces) {
            // Bridge points are in the same scaled units as the mesh, so both planar coordinates
            // and the top height are divided by the same constant before the rotation.
            Point3 ToOctreePoint(PointD point)
                => ToOctreeSpace(new Point3(point.x, point.y, topZUM / ConstantProvider.NumericConstants(9)));

            // The rings of all polygons are flattened into one path set, so holes and outlines are
            // triangulated together.
            var polys = new PathsD(area
                .SelectMany(rings => rings)
                .Select(ring => new PathD(ring.Select(point => new PointD(point.X / ConstantProvider.NumericConstants(9), point.Y / ConstantProvider.NumericConstants(9))))));
            if (polys.Count == 0) continue;
            var result = Clipper.Triangulate(polys, ConstantProvider.GetConstant(13), out var triangles, false);
            if (result != TriangulateResult.success) {
                throw new InvalidOperationException($"Clipper2 triangulate failed: {result}");
            }
            foreach (var triangle in triangles) {
                Insert(
                    root,
                    levelSizes.Length - 1,
                    root.Position - halfSize,
                    root.Position + halfSize,
                    ToOctreePoint(triangle[0]),
                    ToOctreePoint(triangle[1]),
                    ToOctreePoint(triangle[2]));
            }
        }
    }

    /// <summary>
    /// Rotates about X when axis is 0, about Y when axis is 1, and about Z for any other value,
    /// using right-handed rotation in radians.
    /// </summary>
    private static Point3 Rotate(Point3 point, int axis, double rotation) {
        double cos = Math.Cos(rotation), sin = Math.Sin(rotation);
        return axis switch {
            0 => new Point3(point.X, cos * point.Y - sin * point.Z, sin * point.Y + cos * point.Z),
            1 => new Point3(cos * point.X + sin * point.Z, point.Y, -sin * point.X + cos * point.Z),
            _ => new Point3(cos * point.X - sin * point.Y, sin * point.X + cos * point.Y, point.Z)
        };
    }

    /// <summary>
    /// Applies Z, then Y, then X, with the infill angle taken away from the Z rotation.
    /// </summary>
    private Point3 ToOctreeSpace(Point3 point)
        => Rotate(Rotate(Rotate(point, 2, ConstantProvider.NumericConstants(60) - angle), 1, ConstantProvider.NumericConstants(190)), 0, ConstantProvider.NumericConstants(191));

    /// <summary>
    /// Applies the rotations in the reverse axis order, X, then Y, then Z, with the infill angle
    /// added to the Z rotation; SliceNode uses it to bring node centres back to print space.
    /// </summary>
    private Point3 FromOctreeSpace(Point3 point)
        => Rotate(Rotate(Rotate(point, 0, ConstantProvider.NumericConstants(192)), 1, ConstantProvider.NumericConstants(193)), 2, ConstantProvider.NumericConstants(194) + angle);

    /// <summary>
    /// Lowers the level first, so that levelSizes[level] is the child size. For each octant whose
    /// box meets the triangle, it creates the child if it is missing and recurses, until the finest
    /// level is created.
    /// </summary>
    private void Insert(OctreeNode node, int level, Point3 min, Point3 max,
                        Point3 v0, Point3 v1, Point3 v2) {
        cancellation.ThrowIfCancellationRequested();
        level -= 1;
        for (var childIndex = 0; childIndex < 8; childIndex += 1) {
            // Bit 0 of the index selects +X, bit 1 selects +Y and bit 2 selects +Z; for example,
            // index 5 is (+1, -1, +1).
            Point3 direction = new((childIndex & 1) != 0 ? 1.0 : -1.0, (childIndex & 2) != 0 ? 1.0 : -1.0, (childIndex & 4) != 0 ? 1.0 : -1.0);
            // Each child box reaches past the parent's centre plane by the provided margin, so a
            // triangle lying on the split plane still reaches the children on both sides.
            Point3 childMin = new(direction.X < 0 ? min.X : node.Position.X - ConstantProvider.NumericConstants(10),
                                  direction.Y < 0 ? min.Y : node.Position.Y - ConstantProvider.NumericConstants(10),
                                  direction.Z < 0 ? min.Z : node.Position.Z - ConstantProvider.NumericConstants(10));
            Point3 childMax = new(direction.X < 0 ? node.Position.X + ConstantProvider.NumericConstants(10) : max.X,
                                  direction.Y < 0 ? node.Position.Y + ConstantProvider.NumericConstants(10) : max.Y,
                                  direction.Z < 0 ? node.Position.Z + ConstantProvider.NumericConstants(10) : max.Z);
            if (TriangleIntersectsBox(v0, v1, v2, childMin, childMax)) {
                // A child sits at the parent centre plus half its own size along each axis, which
                // is a quarter of the parent size; children that already exist are reused.
                var child = node.Children[childIndex] ??= new OctreeNode(node.Position + direction * (levelSizes[level] / 2.0));
                if (level > 0) Insert(child, level, childMin, childMax, v0, v1, v2);
            }
        }
    }

    /// <summary>
    /// Separating-axis test: a bounding-box rejection, then the triangle's plane, then the nine
    /// cross products of box axes and triangle edges. In the first two tests a triangle that only
    /// touches the box counts as outside.
    /// </summary>
    private static bool TriangleIntersectsBox(Point3 v0, Point3 v1, Point3 v2, Point3 min, Point3 max) {
        if (Math.Min(v0.X, Math.Min(v1.X, v2.X)) >= max.X || Math.Max(v0.X, Math.Max(v1.X, v2.X)) <= min.X
            || Math.Min(v0.Y, Math.Min(v1.Y, v2.Y)) >= max.Y || Math.Max(v0.Y, Math.Max(v1.Y, v2.Y)) <= min.Y
            || Math.Min(v0.Z, Math.Min(v1.Z, v2.Z)) >= max.Z || Math.Max(v0.Z, Math.Max(v1.Z, v2.Z)) <= min.Z) {
            return false;
        }
        // Moving the triangle so that the box is centred at the origin lets every axis be checked
        // against a symmetric interval from -radius to +radius.
        var center = (min + max) * 0.5;
        var halfExtents = max - center;
        v0 -= center;
        v1 -= center;
        v2 -= center;
        var edges = new[] { v1 - v0, v2 - v0, v2 - v1 };
        var normal = edges[0].Cross(edges[1]);
        // The plane is separating when its distance from the box centre, scaled by the normal's
        // length, is at least the box's projected half-width.
        if (Math.Abs(normal.Dot(v0)) >= ComputeProjectedRadius(normal)) return false;
        foreach (var edge in edges) {
            var axes = new[] {
                new Point3(1.0, 0, 0).Cross(edge),
                new Point3(0, 1.0, 0).Cross(edge),
                new Point3(0, 0, 1.0).Cross(edge),
            };
            foreach (var axis in axes) {
                double p0 = v0.Dot(axis), p1 = v1.Dot(axis), p2 = v2.Dot(axis);
                var radius = ComputeProjectedRadius(axis);
                if (Math.Min(p0, Math.Min(p1, p2)) > radius
                    || Math.Max(p0, Math.Max(p1, p2)) < -radius) {
                    return false;
                }
            }
        }
        return true;

        // Half-width of the box projected onto the axis, scaled by the axis length to match the
        // unnormalised dot products.
        double ComputeProjectedRadius(Point3 axis)
            => halfExtents.X * Math.Abs(axis.X) + halfExtents.Y * Math.Abs(axis.Y) + halfExtents.Z * Math.Abs(axis.Z);
    }

    /// <summary>
    /// Slices the adaptive octree horizontally at a certain height
    /// </summary>
    /// <param name="area">The horizontal 2D cross section to intersect the solid.</param>
    /// <param name="absoluteZUM">The absolute z coordinate of the intersection.</param>
    /// <param name="extensionUM">The distance by which <paramref name="area"/> is grown before the intersection.</param>
    /// <returns>The intersection of <paramref name="area"/> and the adaptive octree as a list of disjoint line segments.</returns>
    /// <exception cref="OperationCanceledException">If the operation has been cancelled.</exception>
    public List<List<Segment>> Slice(List<List<List<ScaledPoint>>> area, long absoluteZUM, long extensionUM = 0) {
        var segList = new List<List<Segment>>();
        // A null or empty area returns an empty list without walking the tree.
        if (area is null || area.Count == 0) return segList;
        var support = InfillHelper.MakePaths(InfillHelper.PathKind.Score, 0);
        // One pass for each line direction. Each pass has its own open-path table, which is
        // flushed into the support paths after the walk.
        for (int angleIndex = 0; angleIndex < 3; angleIndex += 1) {
            SortedDictionary<long, InfillHelper.PathD> thisAngleSegments = new();
            // The height is scaled by the same divisor used for the mesh vertices, so it matches
            // the node centres.
            SliceNode(root, levelSizes.Length - 1, 0, angleIndex, absoluteZUM / ConstantProvider.NumericConstants(9), thisAngleSegments,
                support);
            foreach (var path in thisAngleSegments.Values) {
                InfillHelper.AddPath(support, path);
            }
        }

        var poly = InfillHelper.MakePaths(InfillHelper.PathKind.Boundary, 0);
        foreach (var path in area) {
            InfillHelper.AddPaths(poly, FunctionalUtil.ToPaths(path));
        }
        // Growth is applied only when extensionUM is non-zero, using the same scaling divisor.
        if (extensionUM != 0) {
            poly = InfillHelper.InflatePaths(poly,
                extensionUM / ConstantProvider.NumericConstants(9),
                InfillHelper.InfillJoinType.Miter,
                InfillHelper.InfillEndType.Polygon,
                ConstantProvider.GetConstant(2),
                false,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195),
                8,
                2.0);
        }

        // Open lines are clipped against the area with the non-zero fill rule.
        foreach (var p in InfillHelper.Intersect(
                     support,
                     poly,
                     InfillHelper.InfillClipType.Intersection,
                     InfillHelper.InfillFillRule.NonZero,
                     8,
                     InfillHelper.InfillOpenPathMode.Open)) {
            // Only the first and last points of each clipped piece are kept, so each piece becomes
            // a single segment.
            if (p.Count < 2) continue;
            var first = FunctionalUtil.ToScaledPoint(p.GetPoint(0), 0, 0);
            var last = FunctionalUtil.ToScaledPoint(p.GetPoint(p.Count - 1), 0, 0);
            // The ends are ordered by X and then Y; for example, (5,2)-(3,7) becomes (3,7)-(5,2).
            if (first.X > last.X || (first.X == last.X && first.Y > last.Y)) {
                (first, last) = (last, first);
            }

            // Pieces that collapse to a single point are dropped.
            if (first.X != last.X || first.Y != last.Y) {
                segList.Add([new Segment(first, last)]);
            }
        }
        // Sorting by start point and then end point makes the output order independent of how the
        // tree was walked.
        return segList.OrderBy(segments => segments[0].Start.X).ThenBy(segments => segments[0].Start.Y)
            .ThenBy(segments => segments[0].End.X).ThenBy(segments => segments[0].End.Y).ToList();
    }

    /// <summary>
    /// Emits this node's line at height z into the open path for its key, then visits the children
    /// in the pass's order.
    /// </summary>
    private void SliceNode(OctreeNode node, int level, long key, int angleIndex, double z,
                           SortedDictionary<long, InfillHelper.PathD> openPaths, InfillHelper.PathsD output) {
        cancellation.ThrowIfCancellationRequested();
        var center = FromOctreeSpace(node.Position);
        double dz = z - center.Z, size = levelSizes[level];
        // Stops at this node, skipping its subtree, when the plane lies beyond the bound derived
        // from the node size.
        if (Math.Abs(dz) > size * Math.Sqrt(ConstantProvider.NumericConstants(17)) / 2.0) return;
        var limit = size / Math.Sqrt(ConstantProvider.NumericConstants(17));
        if (Math.Abs(dz) < limit) {
            // The half-length shrinks linearly from size·√2/2 at dz = 0 to zero at |dz| = limit;
            // for size 4 and |dz| = limit/2, it is about 1.414. The offset also shifts linearly
            // with dz.
            double halfLength = size * Math.Sqrt(2.0) / 2.0 * (limit - Math.Abs(dz)) / limit,
                   offset = size / Math.Sqrt(ConstantProvider.NumericConstants(86)) - (limit + dz) / Math.Sqrt(2.0);
            // The first pass uses the infill angle as it is; the other two passes add provided
            // angle offsets.
            double lineAngle = angle + (angleIndex == 0
                ? 0.0
                : angleIndex == 1 ? ConstantProvider.NumericConstants(127) : ConstantProvider.NumericConstants(195));
            // The line is built around the origin, rotated in the XY plane, moved to the node
            // centre, and its Z is then dropped.
            var startPoint = Rotate(new Point3(halfLength, offset, 0.0), 2, lineAngle) + center;
            var endPoint = Rotate(new Point3(-halfLength, offset, 0.0), 2, lineAngle) + center;
            var start = new InfillHelper.PointD(startPoint.X, startPoint.Y, 0.0);
            var end = new InfillHelper.PointD(endPoint.X, endPoint.Y, 0.0);
            // If the new line starts within tolerance of the open path's last point, that last
            // point is moved to the new end, so a straight run stays as two points. Otherwise the
            // old path is flushed to the output and a new one is started.
            if (openPaths.TryGetValue(key, out var path)) {
                var lastPoint = path.GetPoint(path.Count - 1);
                if (Math.Max(Math.Abs(lastPoint.X - start.X), Math.Abs(lastPoint.Y - start.Y)) <= ConstantProvider.NumericConstants(15)) {
                    InfillHelper.SetPoint(path, path.Count - 1, end);
                } else {
                    InfillHelper.AddPath(output, path);
                    var newPath = InfillHelper.MakePath(InfillHelper.PathKind.Score, 0);
                    InfillHelper.AddPoint(newPath, start);
                    InfillHelper.AddPoint(newPath, end);
                    openPaths[key] = newPath;
                }
            } else {
                var newPath = InfillHelper.MakePath(InfillHelper.PathKind.Score, 0);
                InfillHelper.AddPoint(newPath, start);
                InfillHelper.AddPoint(newPath, end);
                openPaths[key] = newPath;
            }
        }
        // Nodes at the finest level have no children to visit.
        if (level == 0) return;
        for (int childIndex = 0; childIndex < 8; childIndex += 1) {
            // The visiting order decides which lines reach a key one after another, and therefore
            // which of them can be joined.
            if (node.Children[ChildOrder[angleIndex][childIndex]] is { } child) {
                // The key is built from the visiting position, not from the child index. Positions
                // 0–3 map to key·2+1 and positions 4–7 map to key·2+2; for example, key 1 leads to
                // key 3 or key 4. Checked arithmetic throws OverflowException if the key grows too
                // large.
                SliceNode(child, level - 1, checked(key * 2 + 1 + childIndex / 4), angleIndex, z, openPaths, output);
            }
        }
    }

    /// <summary>
    /// Each coordinate is divided by the same provided constant before the rotation into octree
    /// space.
    /// </summary>
    private Point3 ToOctreeSpace(OptimizedPoint3 vertex)
        => ToOctreeSpace(new Point3(vertex.Position.X / ConstantProvider.NumericConstants(9),
                                    vertex.Position.Y / ConstantProvider.NumericConstants(9),
                                    vertex.Position.Z / ConstantProvider.NumericConstants(9)));

    internal readonly partial record struct Point3(double X, double Y, double Z) {
        public static Point3 operator +(Point3 a, Point3 b)
            => new(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Point3 operator -(Point3 a, Point3 b)
            => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Point3 operator *(Point3 a, double b)
            => new(a.X * b, a.Y * b, a.Z * b);

        /// <summary>
        /// Euclidean length, used in the constructor to compare the normal's upward part against
        /// its full size.
        /// </summary>
        public double Length => Math.Sqrt(this.Dot(this));
    }

    /// <summary>
    /// Holds a centre and eight child slots. A slot stays null when no triangle reached that
    /// octant, and slot indices follow the bit layout used in Insert.
    /// </summary>
    internal sealed class OctreeNode {
        private readonly Point3 position;
        private readonly OctreeNode?[] children;

        public OctreeNode(Point3 position) {
            this.position = position;
            children = new OctreeNode?[8];
        }

        public Point3 Position => position;

        public OctreeNode?[] Children => children;
    }
}
