using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class GrahamScan
    {
        internal partial class PivotHolder
        {
            /// <summary>
            /// The order GetConvexHull sorts by: the pivot first, then the points by their angle
            /// around the pivot (counter-clockwise), and points on one ray from the pivot nearest
            /// first.
            /// </summary>
            public int apak(ScaledPoint a, ScaledPoint b)
            {
                if (a == b)
                {
                    return 0;
                }
                if (a == apaj)
                {
                    return -1;
                }
                if (b == apaj)
                {
                    return 1;
                }
                switch (GetTurn(apaj, a, b))
                {
                    case Turn.CounterClockwise:
                        return -1;
                    case Turn.Clockwise:
                        return 1;
                    default:
                        long da = (a.X - apaj.X) * (a.X - apaj.X) + (a.Y - apaj.Y) * (a.Y - apaj.Y);
                        long db = (b.X - apaj.X) * (b.X - apaj.X) + (b.Y - apaj.Y) * (b.Y - apaj.Y);
                        return da.CompareTo(db);
                }
            }
        }
    }
}
