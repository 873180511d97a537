// Stand-in for geometry3Sharp's g3.AxisAlignedBox2d: a 2D axis-aligned box that grows to contain points.
namespace g3
{
    public struct AxisAlignedBox2d
    {
        public Vector2d Min;
        public Vector2d Max;

        /// <summary>
        /// An empty box: Min above Max, so the first Contain sets both corners to that point.
        /// </summary>
        public AxisAlignedBox2d(bool empty)
        {
            Min = new Vector2d(double.MaxValue, double.MaxValue);
            Max = new Vector2d(-double.MaxValue, -double.MaxValue);
        }

        public void Contain(Vector2d v)
        {
            if (v.x < Min.x) Min.x = v.x;
            if (v.y < Min.y) Min.y = v.y;
            if (v.x > Max.x) Max.x = v.x;
            if (v.y > Max.y) Max.y = v.y;
        }
    }
}
