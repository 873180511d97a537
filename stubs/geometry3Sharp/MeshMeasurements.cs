using System;

// Stand-ins for geometry3Sharp's g3.MeshMeasurements (bounds) and g3.MeshTransforms (rotate, scale,
// translate the vertices of a mesh in place).
namespace g3
{
    public static class MeshMeasurements
    {
        /// <summary>Bounds of the mesh's vertices, passed through the optional transform.</summary>
        public static AxisAlignedBox3d Bounds(IMesh mesh, Func<Vector3d, Vector3d> TransformF = null)
        {
            var min = new Vector3d(double.MaxValue, double.MaxValue, double.MaxValue);
            var max = new Vector3d(-double.MaxValue, -double.MaxValue, -double.MaxValue);
            for (int vid = 0; vid < mesh.MaxVertexID; vid++)
            {
                if (!mesh.IsVertex(vid)) continue;
                var v = mesh.GetVertex(vid);
                if (TransformF != null) v = TransformF(v);
                min = new Vector3d(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3d(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            return new AxisAlignedBox3d(min, max);
        }
    }

    public static class MeshTransforms
    {
        public static void Translate(IDeformableMesh mesh, Vector3d v)
        {
            for (int vid = 0; vid < mesh.MaxVertexID; vid++)
            {
                if (mesh.IsVertex(vid))
                    mesh.SetVertex(vid, mesh.GetVertex(vid) + v);
            }
        }

        public static void Scale(IDeformableMesh mesh, Vector3d s, Vector3d origin)
        {
            for (int vid = 0; vid < mesh.MaxVertexID; vid++)
            {
                if (!mesh.IsVertex(vid)) continue;
                var v = mesh.GetVertex(vid) - origin;
                mesh.SetVertex(vid, new Vector3d(v.x * s.x, v.y * s.y, v.z * s.z) + origin);
            }
        }

        public static void Rotate(IDeformableMesh mesh, Vector3d origin, Quaterniond rotation)
        {
            for (int vid = 0; vid < mesh.MaxVertexID; vid++)
            {
                if (!mesh.IsVertex(vid)) continue;
                mesh.SetVertex(vid, rotation.Rotate(mesh.GetVertex(vid) - origin) + origin);
                if (mesh.HasVertexNormals)
                {
                    var n = mesh.GetVertexNormal(vid);
                    var r = rotation.Rotate(new Vector3d(n.x, n.y, n.z));
                    mesh.SetVertexNormal(vid, new Vector3f((float)r.x, (float)r.y, (float)r.z));
                }
            }
        }
    }
}
