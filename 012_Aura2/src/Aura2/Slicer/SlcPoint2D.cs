/*
 * An immutable 2D point whose X and Y are fixed at construction.
 */
namespace Aura2.Slicer
{
    public class SlcPoint2D
    {
        private readonly double _x;
        private readonly double _y;

        public double X => _x;
        public double Y => _y;

        public SlcPoint2D(double x, double y)
        {
            _x = x;
            _y = y;
        }
    }
}
