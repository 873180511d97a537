// Stand-in for geometry3Sharp's g3.Vector2d: a 2D vector of doubles.
namespace g3
{
    public struct Vector2d
    {
        public double x;
        public double y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
