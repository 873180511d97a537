// Stand-in for geometry3Sharp's g3.Vector3f: a 3D vector of floats, equal by value (used as a
// dictionary key when STL points are merged).
namespace g3
{
    public struct Vector3f : System.IEquatable<Vector3f>
    {
        public float x;
        public float y;
        public float z;

        public Vector3f(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool Equals(Vector3f other) => x == other.x && y == other.y && z == other.z;

        public override bool Equals(object obj) => obj is Vector3f other && Equals(other);

        public override int GetHashCode() => System.HashCode.Combine(x, y, z);
    }
}
