/*
 * Clip, fill, join, end-type and path-role enums numbered from 0; GeometryFillRule adds Positive
 * and Negative beyond the two rules TreeFillRule offers.
 */
namespace Aura2.Geometry
{
    public enum GeometryClipType
    {
        Intersection,
        Union,
        Difference,
        Xor,
    }

    public enum GeometryFillRule
    {
        EvenOdd,
        NonZero,
        Positive,
        Negative,
    }

    public enum GeometryJoinType
    {
        Square,
        Round,
        Miter,
    }

    public enum GeometryEndType
    {
        Polygon,
        Joined,
        Butt,
        Square,
        Round,
    }

    public enum GeometryPathRole
    {
        Subject,
        Clip,
    }
}
