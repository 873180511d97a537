// Stand-in for geometry3Sharp's g3.AxisAlignedBox3d: a 3D axis-aligned box.
namespace g3
{
    public struct AxisAlignedBox3d
    {
        public Vector3d Min;
        public Vector3d Max;

        public AxisAlignedBox3d(Vector3d min, Vector3d max)
        {
            Min = min;
            Max = max;
        }
    }
}
