// Stand-in for geometry3Sharp's g3.IMesh: the mesh type that parts and mask parts hold at run time.
namespace g3
{
    public interface IMesh
    {
        int MaxVertexID { get; }

        int MaxTriangleID { get; }

        int TriangleCount { get; }

        bool IsVertex(int vid);

        bool IsTriangle(int tid);

        Vector3d GetVertex(int vid);

        Index3i GetTriangle(int tid);
    }
}
