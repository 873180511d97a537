/*
 * Converts a g3 mesh into the slicer's own mesh type: each live triangle becomes a slicer triangle
 * with coordinates rounded to three decimals, and the raw mesh's minimum and maximum bounds are
 * copied across.
 */
using System;
using System.Collections.Generic;
using g3;
using Aura2.Aura.Models.Entities;
using Aura2.Slicer;
using Triangle = Aura2.Slicer.Triangle;

namespace Aura2.SlicingEngine
{
    public static class PartHelper
    {
        public static Aura2.Slicer.Mesh CreateMesh(g3.IDeformableMesh rawMesh)
        {
            System.Collections.Generic.List<Triangle> list = new System.Collections.Generic.List<Triangle>();
            // Triangle IDs can have gaps, so every ID below MaxTriangleID is probed and those that
            // are not live triangles are skipped.
            for (int i = 0; i < rawMesh.MaxTriangleID; i++)
            {
                if (!rawMesh.IsTriangle(i))
                {
                    continue;
                }

                System.Collections.Generic.List<Point3D> polygon = new System.Collections.Generic.List<Point3D>();
                global::g3.Index3i sg3Index3 = rawMesh.GetTriangle(i);
                for (int num = 0; num < 3; num++)
                {
                    int index = sg3Index3.array[num];
                    // Rounding to three places turns x = 12.34567 into 12.346, so coordinates that
                    // differ only past the third decimal become equal.
                    Point3D point = Point3DFactory.Create(Math.Round(rawMesh.GetVertex(index).x, 3), Math.Round(rawMesh.GetVertex(index).y, 3), Math.Round(rawMesh.GetVertex(index).z, 3));
                    polygon.Add(point);
                }

                Triangle item = TriangleFactory.Create();
                // The original vertex indices travel with the rounded points, so each triangle
                // keeps rawMesh's vertex numbering.
                TriangleInitializer.Initialize(item, polygon, sg3Index3.array);
                list.Add(item);
            }

            Aura2.Slicer.Mesh mesh = MeshFactory.Create();
            MeshTriangleWriter.Write(mesh, list);
            // Bounds are taken from the raw, unrounded vertices, so they can differ from the
            // stored triangle points by up to 0.0005 per axis.
            global::g3.AxisAlignedBox3d bounds = MeshMeasurements.Bounds(rawMesh, null);
            MeshMinBoundSetter.Set(mesh, Point3DFactory.Create(bounds.Min.x, bounds.Min.y, bounds.Min.z));
            MeshMaxBoundSetter.Set(mesh, Point3DFactory.Create(bounds.Max.x, bounds.Max.y, bounds.Max.z));
            return mesh;
        }
    }
}
