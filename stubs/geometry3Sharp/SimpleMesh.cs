// Stand-in for geometry3Sharp's g3.SimpleMesh: a plain point-and-triangle mesh that allows any
// number of triangles on an edge.
namespace g3
{
    public class SimpleMesh : IndexedMesh
    {
        public void Initialize(bool bWantNormals, bool bWantColors, bool bWantUVs, bool bWantFaceGroups)
        {
            EnableVertexNormals(bWantNormals);
        }

        public int AppendTriangle(int i, int j, int k, int g) => AppendTriangle(i, j, k);

        public void ReverseOrientation() => ReverseTriangles();
    }
}
