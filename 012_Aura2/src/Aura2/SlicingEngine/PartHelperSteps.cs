using System.Collections.Generic;
using Aura2.Aura.Models.Entities;
using Aura2.Slicer;
using Triangle = Aura2.Slicer.Triangle;

namespace Aura2.SlicingEngine
{
    // The single steps PartHelper.CreateMesh names: each does what its name says to the slicer's
    // Point3D, Triangle and Mesh.
    internal static class Point3DFactory
    {
        public static Point3D Create(double x, double y, double z) => new Point3D(x, y, z);
    }

    internal static class TriangleFactory
    {
        public static Triangle Create() => new Triangle();
    }

    internal static class TriangleInitializer
    {
        public static void Initialize(Triangle triangle, List<Point3D> vertices, int[] sourceVertexIds) =>
            triangle.SetVertices(vertices, sourceVertexIds);
    }

    internal static class MeshFactory
    {
        public static Mesh Create() => new Mesh();
    }

    internal static class MeshTriangleWriter
    {
        public static void Write(Mesh mesh, List<Triangle> triangles) => mesh.Triangles = triangles;
    }

    internal static class MeshMinBoundSetter
    {
        public static void Set(Mesh mesh, Point3D boxMin) => mesh.BoxMin = boxMin;
    }

    internal static class MeshMaxBoundSetter
    {
        public static void Set(Mesh mesh, Point3D boxMax) => mesh.BoxMax = boxMax;
    }
}
