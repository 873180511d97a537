// Stand-in for geometry3Sharp's g3.IMesh: the mesh type that parts and mask parts hold at run time.
namespace g3
{
    public interface IMesh
    {
    }
}
