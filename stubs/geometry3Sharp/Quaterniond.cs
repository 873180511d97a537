using System;

// Stand-in for geometry3Sharp's g3.Quaterniond: a rotation about an axis, the angle in radians as
// MeshService passes it.
namespace g3
{
    public struct Quaterniond
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public Quaterniond(Vector3d axis, double angle)
        {
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double s = length == 0 ? 0 : Math.Sin(angle / 2) / length;
            x = axis.x * s;
            y = axis.y * s;
            z = axis.z * s;
            w = Math.Cos(angle / 2);
        }

        /// <summary>Rotates v by this unit quaternion (v' = q v q*).</summary>
        public Vector3d Rotate(Vector3d v)
        {
            // t = 2 * cross(q.xyz, v); v' = v + w * t + cross(q.xyz, t)
            double tx = 2 * (y * v.z - z * v.y);
            double ty = 2 * (z * v.x - x * v.z);
            double tz = 2 * (x * v.y - y * v.x);
            return new Vector3d(
                v.x + w * tx + (y * tz - z * ty),
                v.y + w * ty + (z * tx - x * tz),
                v.z + w * tz + (x * ty - y * tx));
        }
    }
}
