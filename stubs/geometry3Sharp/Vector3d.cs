// Stand-in for geometry3Sharp's g3.Vector3d: a 3D vector of doubles.
namespace g3
{
    public struct Vector3d
    {
        public double x;
        public double y;
        public double z;

        public Vector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
