// Stand-in for geometry3Sharp's g3.IMesh: the mesh a project part holds.
namespace g3
{
    public interface IMesh
    {
    }
}
