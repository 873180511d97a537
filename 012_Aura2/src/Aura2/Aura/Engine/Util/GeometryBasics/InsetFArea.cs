/*
 * Holds one inset area as an outer contour, a printed loop of segments and inner contours, plus an
 * orientation. Segments and Polygon are other names for the same loop, and Area measures its
 * length. GetArea reorients the contours in place before passing them to Bfc, while equality and
 * hashing look only at the loop instance and the orientation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Fields are list references, so copies of this struct share the same lists, and changing a
    /// list through one copy shows in all of them.
    /// </summary>
    public struct InsetFArea
    {
        private List<ScaledPoint> outer;
        private List<Segment> middle;
        private List<List<ScaledPoint>> inners;
        private PolygonHelper.ClockWise orientation;

        public List<ScaledPoint> Outer
        {
            readonly get
            {
                return outer;
            }
            set
            {
                outer = value;
            }
        }

        public List<Segment> Middle
        {
            readonly get
            {
                return middle;
            }
            set
            {
                middle = value;
            }
        }

        public List<List<ScaledPoint>> Inners
        {
            readonly get
            {
                return inners;
            }
            set
            {
                inners = value;
            }
        }

        public PolygonHelper.ClockWise Orientation
        {
            readonly get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        /// <summary>
        /// The printed loop of the area (Middle under the names the trees use).
        /// </summary>
        public List<Segment> Segments
        {
            readonly get => middle;
            set => middle = value;
        }

        public List<Segment> Polygon
        {
            readonly get => middle;
            set => middle = value;
        }

        /// <summary>
        /// The length of the printed loop in microns, which the trees compare with the minimum
        /// perimeter length.
        /// </summary>
        public readonly long Area => middle.GetPolygonLength();

        public readonly List<ScaledPoint> GetOuter() => outer;

        public void SetOuter(List<ScaledPoint> value) => outer = value;

        public readonly List<List<ScaledPoint>> GetInners() => inners;

        public void SetInners(List<List<ScaledPoint>> value) => inners = value;

        public readonly PolygonHelper.ClockWise GetClockwise() => orientation;

        public void SetClockwise(PolygonHelper.ClockWise value) => orientation = value;

        /// <summary>
        /// The path becomes the printed loop, and its points the only inner contour.
        /// </summary>
        public void ReplaceInners(List<Segment> path)
        {
            // The caller's list itself becomes the loop, so later changes to path show here.
            middle = path;
            // Each segment contributes only its Start, so n segments give n contour points.
            inners = new List<List<ScaledPoint>> { path.Select(s => s.Start).ToList() };
        }

        /// <summary>
        /// The outer loop followed by the inner ones, as they stand.
        /// </summary>
        public readonly List<List<ScaledPoint>> ToPolygons()
        {
            // A null outer or null inners are left out rather than added.
            var list = new List<List<ScaledPoint>>();
            if (outer != null)
                list.Add(outer);
            if (inners != null)
                list.AddRange(inners);
            return list;
        }

        /// <summary>
        /// The region of the area as islands.
        /// </summary>
        public readonly List<List<List<ScaledPoint>>> GetInner() => ToPolygons().GetIslands();

        /// <summary>
        /// Reverses Outer to counter-clockwise and each inner to clockwise, changing the stored
        /// lists, then returns the first element of what Bfc produces from the outer and inners in
        /// that order.
        /// </summary>
        public List<List<ScaledPoint>> GetArea()
        {
            List<List<ScaledPoint>> list = new List<List<ScaledPoint>>
            {
                Outer
            };
            if (PolygonHelper.GetOrientation(Outer) != PolygonHelper.ClockWise.CCW)
            {
                Outer.Reverse();
            }
            if (Inners != null)
            {
                foreach (List<ScaledPoint> current in Inners)
                {
                    if (PolygonHelper.GetOrientation(current) != PolygonHelper.ClockWise.CW)
                    {
                        current.Reverse();
                    }
                }
                list.AddRange(Inners);
            }
            return list.Bfc().First();
        }

        /// <summary>
        /// Compares the loops with object.Equals, which for List&lt;T&gt; is reference equality, so
        /// two areas with equal but separate segment lists differ; outer and inner contours are
        /// ignored.
        /// </summary>
        private bool Equals(InsetFArea a)
        {
            if (Equals(Middle, a.Middle))
            {
                return Orientation == a.Orientation;
            }
            return false;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is InsetFArea)
            {
                return Equals((InsetFArea)obj);
            }
            return false;
        }

        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            List<Segment> middle = Middle;
            // Matches Equals: a null loop hashes as 0, and the orientation value is mixed in after
            // multiplying by 397.
            return ((middle != null ? middle.GetHashCode() : 0) * 397) ^ (int)Orientation;
        }
    }
}
