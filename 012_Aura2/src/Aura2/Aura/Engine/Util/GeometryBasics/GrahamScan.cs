/*
 * Computes the convex hull of a point list with a stack-based scan. GetLowestPoint picks the
 * pivot, PivotHolder supplies the sort order from it, and the sign of GetTurn's cross product
 * decides, point by point, whether the stack keeps, replaces or drops points. The caller's list is
 * sorted in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    [ExcludeFromCodeCoverage]
    public static partial class GrahamScan
    {
        public enum Turn
        {
            Clockwise,
            CounterClockwise,
            Collinear
        }

        /// <summary>
        /// Tests every point against the line through the first two; fewer than two points count as
        /// collinear.
        /// </summary>
        private static bool AreAllCollinear(IList<ScaledPoint> points)
        {
            if (points.Count < 2)
            {
                return true;
            }
            ScaledPoint first = points[0];
            ScaledPoint second = points[1];
            for (int d = 2; d < points.Count; d++)
            {
                if (GetTurn(first, second, points[d]) != Turn.Collinear)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The returned hull starts and ends with list[0], because it is pushed again at the end
        /// and the stack is enumerated from top to bottom.
        /// </summary>
        public static IList<ScaledPoint> GetConvexHull(List<ScaledPoint> points)
        {
            PivotHolder pivotHolder = new PivotHolder(GetLowestPoint(points));
            points.Sort(new Comparison<ScaledPoint>(pivotHolder.apak));
            List<ScaledPoint> list = points;
            if (list.Count < 3)
            {
                throw new ArgumentException("There must be at least 3 points");
            }
            if (AreAllCollinear(list))
            {
                throw new ArgumentException("No points in the input list");
            }
            Stack<ScaledPoint> stack = new Stack<ScaledPoint>();
            stack.Push(list[0]);
            stack.Push(list[1]);
            for (int num = 2; num < list.Count; num++)
            {
                ScaledPoint scaledPoint = list[num];
                ScaledPoint top = stack.Pop();
                Turn turn = GetTurn(stack.Peek(), top, scaledPoint);
                switch (turn)
                {
                    // A right turn drops the popped point, and num-- retries the same point
                    // against the new top pair.
                    case Turn.Clockwise:
                        num--;
                        break;
                    case Turn.CounterClockwise:
                        stack.Push(top);
                        stack.Push(scaledPoint);
                        break;
                    // The popped middle point lies on a straight line with its neighbours and is
                    // dropped, keeping only the farther one.
                    case Turn.Collinear:
                        stack.Push(scaledPoint);
                        break;
                }
            }
            stack.Push(list[0]);
            return new List<ScaledPoint>(stack);
        }

        /// <summary>
        /// The smallest Y wins, ties go to the smaller X, and among equal points the first one
        /// found is kept.
        /// </summary>
        private static ScaledPoint GetLowestPoint(IList<ScaledPoint> points)
        {
            ScaledPoint lowest = points[0];
            for (int c = 1; c < points.Count; c++)
            {
                ScaledPoint point = points[c];
                if (point.Y < lowest.Y)
                {
                    lowest = point;
                }
                else if (point.Y == lowest.Y && point.X < lowest.X)
                {
                    lowest = point;
                }
            }
            return lowest;
        }

        /// <summary>
        /// Takes the sign of the cross product of ab and ac: with a=(0,0), b=(1,0) and c=(0,1) it
        /// is 1*1-0*0=1, a counter-clockwise turn.
        /// </summary>
        private static Turn GetTurn(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            long cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            if (cross > 0)
            {
                return Turn.CounterClockwise;
            }
            if (cross < 0)
            {
                return Turn.Clockwise;
            }
            return Turn.Collinear;
        }

        internal partial class PivotHolder
        {
            private ScaledPoint apaj;

            public PivotHolder(ScaledPoint pivot)
            {
                apaj = pivot;
            }
        }
    }
}
