// Stand-in for geometry3Sharp's g3.DMesh3: an indexed triangle mesh.
namespace g3
{
    public class DMesh3 : IndexedMesh
    {
        /// <summary>Reverses every triangle's winding; normals are negated when asked.</summary>
        public void ReverseOrientation(bool bFlipNormals = true)
        {
            ReverseTriangles();
            if (bFlipNormals && HasVertexNormals)
            {
                for (int vid = 0; vid < MaxVertexID; vid++)
                {
                    var n = GetVertexNormal(vid);
                    SetVertexNormal(vid, new Vector3f(-n.x, -n.y, -n.z));
                }
            }
        }
    }
}
