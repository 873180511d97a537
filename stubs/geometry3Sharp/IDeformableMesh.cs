// Stand-in for geometry3Sharp's g3.IDeformableMesh: a mesh whose vertices (and normals) can be
// moved in place.
namespace g3
{
    public interface IDeformableMesh : IMesh
    {
        bool HasVertexNormals { get; }

        void SetVertex(int vid, Vector3d v);

        Vector3f GetVertexNormal(int vid);

        void SetVertexNormal(int vid, Vector3f n);
    }
}
