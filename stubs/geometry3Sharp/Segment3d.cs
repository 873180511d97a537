// Stand-in for geometry3Sharp's g3.Segment3d: the line segment between two points.
namespace g3
{
    public struct Segment3d
    {
        public Vector3d P0;
        public Vector3d P1;

        public Segment3d(Vector3d p0, Vector3d p1)
        {
            P0 = p0;
            P1 = p1;
        }

        /// <summary>
        /// Squared distance from the point to the nearest point of the segment (to P0 when the
        /// segment has no length).
        /// </summary>
        public double DistanceSquared(Vector3d point)
        {
            var d = P1 - P0;
            double lengthSquared = d.x * d.x + d.y * d.y + d.z * d.z;
            double t = 0;
            if (lengthSquared > 0)
            {
                var w = point - P0;
                t = (w.x * d.x + w.y * d.y + w.z * d.z) / lengthSquared;
                t = t < 0 ? 0 : (t > 1 ? 1 : t);
            }
            var nearest = new Vector3d(P0.x + d.x * t, P0.y + d.y * t, P0.z + d.z * t);
            var e = point - nearest;
            return e.x * e.x + e.y * e.y + e.z * e.z;
        }
    }
}
