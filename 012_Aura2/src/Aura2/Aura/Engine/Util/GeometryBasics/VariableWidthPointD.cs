
/*
 * Pairs a Clipper2 PointD with a width held as a long in UM; as a readonly struct, its default has
 * a zero point and zero width.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
    public readonly struct VariableWidthPointD
    {
        private readonly Geometry.PointD point;
        private readonly long widthUM;

        public VariableWidthPointD(Geometry.PointD point, long widthUM)
        {
            this.point = point;
            this.widthUM = widthUM;
        }

        public Geometry.PointD Point => point;

        public long WidthUM => widthUM;
    }
}
