/*
 * Path, join, fill-rule and clip enums for tree geometry; Closed and Contour alias ClosedPolygon,
 * so all three compare equal with value 1.
 */
using Aura2.Geometry;
using Aura2.EntityFiller.TreeGeometry;

namespace Aura2.EntityFiller.TreeGeometry
{
    public enum PathKind
    {
        OpenPolyline,
        ClosedPolygon,
        Closed = ClosedPolygon,
        Contour = ClosedPolygon,
    }

    public enum TreeJoinType
    {
        Square,
        Round,
        Miter,
    }

    public enum TreeFillRule
    {
        EvenOdd,
        NonZero,
    }

    public enum TreeClipOperation
    {
        Intersection,
        Union,
        Difference,
        Xor,
    }
}
