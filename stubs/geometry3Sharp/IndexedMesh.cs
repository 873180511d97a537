using System.Collections.Generic;

// Common storage of the two mesh stand-ins below (DMesh3 and SimpleMesh of geometry3Sharp):
// vertex and triangle lists with no removed slots, so every id below the maximum is valid.
namespace g3
{
    public abstract class IndexedMesh : IDeformableMesh
    {
        private readonly List<Vector3d> vertices = new();
        private readonly List<Vector3f> normals = new();
        private readonly List<Index3i> triangles = new();
        private bool hasVertexNormals;

        public int MaxVertexID => vertices.Count;

        public int MaxTriangleID => triangles.Count;

        public int TriangleCount => triangles.Count;

        public int VertexCount => vertices.Count;

        public bool HasVertexNormals => hasVertexNormals;

        protected void EnableVertexNormals(bool enable) => hasVertexNormals = enable;

        public bool IsVertex(int vid) => vid >= 0 && vid < vertices.Count;

        public bool IsTriangle(int tid) => tid >= 0 && tid < triangles.Count;

        public Vector3d GetVertex(int vid) => vertices[vid];

        public void SetVertex(int vid, Vector3d v) => vertices[vid] = v;

        public Index3i GetTriangle(int tid) => triangles[tid];

        public Vector3f GetVertexNormal(int vid) => hasVertexNormals ? normals[vid] : new Vector3f(0, 0, 1);

        public void SetVertexNormal(int vid, Vector3f n)
        {
            if (hasVertexNormals) normals[vid] = n;
        }

        public int AppendVertex(double x, double y, double z)
        {
            vertices.Add(new Vector3d(x, y, z));
            normals.Add(new Vector3f(0, 0, 1));
            return vertices.Count - 1;
        }

        public int AppendTriangle(int a, int b, int c)
        {
            triangles.Add(new Index3i(a, b, c));
            return triangles.Count - 1;
        }

        /// <summary>Reverses the winding of every triangle.</summary>
        protected void ReverseTriangles()
        {
            for (int i = 0; i < triangles.Count; i++)
            {
                var t = triangles[i];
                triangles[i] = new Index3i(t.a, t.c, t.b);
            }
        }
    }
}
