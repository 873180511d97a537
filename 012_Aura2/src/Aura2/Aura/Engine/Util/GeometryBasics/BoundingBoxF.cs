using System;
using System.Linq;
using Clipper2Lib;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Axis-aligned box in double coordinates. Nothing enforces Min &lt;= Max, so an inverted box
    /// can be built; IsValid reports that case.
    /// </summary>
    public class BoundingBoxF
    {
        /// <summary>
        /// Minimum corner of the bounding box
        /// </summary>
        public PointD Min { get; set; }

        /// <summary>
        /// Maximum corner of the bounding box
        /// </summary>
        public PointD Max { get; set; }

        /// <summary>
        /// Constructor with min and max points
        /// </summary>
        /// <param name="min">Minimum corner</param>
        /// <param name="max">Maximum corner</param>
        public BoundingBoxF(PointD min, PointD max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Constructor with ScaledPoint min and max points
        /// </summary>
        /// <param name="min">Minimum corner as ScaledPoint</param>
        /// <param name="max">Maximum corner as ScaledPoint</param>
        public BoundingBoxF(ScaledPoint min, ScaledPoint max)
        {
            // ScaledPoint coordinates are copied unchanged, with no unit conversion, and Z is
            // dropped.
            Min = new PointD(min.X, min.Y);
            Max = new PointD(max.X, max.Y);
        }

        /// <summary>
        /// Width of the box
        /// </summary>
        public double Width => Max.x - Min.x;

        /// <summary>
        /// Height of the box
        /// </summary>
        public double Height => Max.y - Min.y;

        /// <summary>
        /// Area of the box
        /// </summary>
        public double Area => Width * Height;

        /// <summary>
        /// Center point of the box
        /// </summary>
        public PointD Center => new PointD((Min.x + Max.x) / 2.0, (Min.y + Max.y) / 2.0);

        /// <summary>
        /// Size of the box (width, height)
        /// </summary>
        public PointD Size => new PointD(Width, Height);

        /// <summary>
        /// Gets the radius of the box (half of the diagonal)
        /// </summary>
        /// <returns>Radius of the box</returns>
        public double Radius()
        {
            // Half the diagonal. For a 6 x 8 box this gives sqrt(9 + 16) = 5.
            var halfWidth = Width / 2.0;
            var halfHeight = Height / 2.0;
            return Math.Sqrt(halfWidth * halfWidth + halfHeight * halfHeight);
        }

        /// <summary>
        /// Checks if a point is inside the bounding box
        /// </summary>
        /// <param name="point">Point to check</param>
        /// <returns>True if the point is inside the box</returns>
        public bool Contains(PointD point)
        {
            // Edges count as inside. A call with one argument binds to this overload rather than
            // the epsilon version, because C# prefers a candidate that needs no default filled in.
            return point.x >= Min.x && point.x <= Max.x &&
                   point.y >= Min.y && point.y <= Max.y;
        }

        /// <summary>
        /// Checks if a point is inside the bounding box with tolerance
        /// </summary>
        /// <param name="point">Point to check</param>
        /// <param name="epsilon">Tolerance for boundary conditions</param>
        /// <returns>True if the point is inside the box within tolerance</returns>
        public bool Contains(PointD point, double epsilon = 1e-10)
        {
            // Epsilon widens every side, so points just outside still pass. That absorbs
            // floating-point drift on computed edges.
            return point.x >= Min.x - epsilon && point.x <= Max.x + epsilon &&
                   point.y >= Min.y - epsilon && point.y <= Max.y + epsilon;
        }

        /// <summary>
        /// Creates a new bounding box expanded by the given offset
        /// </summary>
        /// <param name="offset">Offset to expand by</param>
        /// <returns>Expanded bounding box</returns>
        public BoundingBoxF Expand(double offset)
        {
            // A negative offset moves the sides inward. If it is more than half the width or
            // height, Min passes Max and the box becomes invalid.
            return new BoundingBoxF(
                new PointD(Min.x - offset, Min.y - offset),
                new PointD(Max.x + offset, Max.y + offset)
            );
        }

        /// <summary>
        /// Creates a new bounding box shrunk by the given offset
        /// </summary>
        /// <param name="offset">Offset to shrink by</param>
        /// <returns>Shrunk bounding box</returns>
        public BoundingBoxF Shrink(double offset)
        {
            return Expand(-offset);
        }

        /// <summary>
        /// Checks if this bounding box intersects with another
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <returns>True if they intersect</returns>
        public bool Intersects(BoundingBoxF other)
        {
            // Boxes that only touch still count as intersecting, because the comparisons are
            // strict.
            return !(Max.x < other.Min.x || Min.x > other.Max.x ||
                     Max.y < other.Min.y || Min.y > other.Max.y);
        }

        /// <summary>
        /// Checks if this bounding box intersects with another with tolerance
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <param name="epsilon">Tolerance for boundary conditions</param>
        /// <returns>True if they intersect within tolerance</returns>
        public bool Intersects(BoundingBoxF other, double epsilon = 1e-10)
        {
            // Epsilon lets boxes separated by a gap of up to epsilon count as intersecting.
            return !(Max.x + epsilon < other.Min.x || Min.x - epsilon > other.Max.x ||
                     Max.y + epsilon < other.Min.y || Min.y - epsilon > other.Max.y);
        }

        /// <summary>
        /// Gets the intersection of this bounding box with another
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <returns>Intersection bounding box or null if no intersection</returns>
        public BoundingBoxF? Intersection(BoundingBoxF other)
        {
            // This binds to the exact overload with no tolerance. Boxes that only touch therefore
            // yield a zero-width or zero-height box, not null.
            if (!Intersects(other))
                return null;

            var minX = Math.Max(Min.x, other.Min.x);
            var minY = Math.Max(Min.y, other.Min.y);
            var maxX = Math.Min(Max.x, other.Max.x);
            var maxY = Math.Min(Max.y, other.Max.y);

            return new BoundingBoxF(new PointD(minX, minY), new PointD(maxX, maxY));
        }

        /// <summary>
        /// Gets the union of this bounding box with another (smallest box containing both)
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <returns>Union bounding box</returns>
        public BoundingBoxF Union(BoundingBoxF other)
        {
            // Union works even when the boxes are disjoint. The gap between them is included in
            // the result.
            var minX = Math.Min(Min.x, other.Min.x);
            var minY = Math.Min(Min.y, other.Min.y);
            var maxX = Math.Max(Max.x, other.Max.x);
            var maxY = Math.Max(Max.y, other.Max.y);

            return new BoundingBoxF(new PointD(minX, minY), new PointD(maxX, maxY));
        }

        /// <summary>
        /// Checks if this bounding box completely contains another
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <returns>True if this box contains the other</returns>
        public bool Contains(BoundingBoxF other)
        {
            // Shared edges count as contained. Every box contains itself.
            return Min.x <= other.Min.x && Max.x >= other.Max.x &&
                   Min.y <= other.Min.y && Max.y >= other.Max.y;
        }

        /// <summary>
        /// Checks if this bounding box completely contains another with tolerance
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <param name="epsilon">Tolerance for boundary conditions</param>
        /// <returns>True if this box contains the other within tolerance</returns>
        public bool Contains(BoundingBoxF other, double epsilon = 1e-10)
        {
            return Min.x - epsilon <= other.Min.x && Max.x + epsilon >= other.Max.x &&
                   Min.y - epsilon <= other.Min.y && Max.y + epsilon >= other.Max.y;
        }

        /// <summary>
        /// Checks if a point is on the boundary of the box
        /// </summary>
        /// <param name="point">Point to check</param>
        /// <param name="epsilon">Tolerance for boundary conditions</param>
        /// <returns>True if the point is on the boundary</returns>
        public bool OnBoundary(PointD point, double epsilon = 1e-10)
        {
            // This uses the tolerant test, so points up to epsilon outside can still count as on
            // the boundary.
            if (Contains(point, epsilon))
            {
                // A point within epsilon of any of the four sides counts, not only of the nearest
                // side.
                return Math.Abs(point.x - Min.x) < epsilon || 
                       Math.Abs(point.x - Max.x) < epsilon ||
                       Math.Abs(point.y - Min.y) < epsilon || 
                       Math.Abs(point.y - Max.y) < epsilon;
            }
            return false;
        }

        /// <summary>
        /// Gets the four corner points of the bounding box
        /// </summary>
        /// <returns>Array of 4 corner points</returns>
        public PointD[] GetCorners()
        {
            // Corners run counter-clockwise from Min when Y points up. Callers that treat this as
            // a polygon rely on that order.
            return new PointD[]
            {
                Min,
                new PointD(Max.x, Min.y),
                Max,
                new PointD(Min.x, Max.y)
            };
        }

        /// <summary>
        /// Gets all 5 points (4 corners plus center) of the bounding box
        /// </summary>
        /// <returns>Array of 5 points (4 corners plus center)</returns>
        public PointD[] GetCornersWithCenter()
        {
            var center = Center;
            return new PointD[]
            {
                Min,                    // Bottom-left
                new PointD(Max.x, Min.y),  // Bottom-right
                Max,                    // Top-right
                new PointD(Min.x, Max.y),  // Top-left
                center                  // Center
            };
        }

        /// <summary>
        /// Gets the distance from this bounding box to a point (zero if the point is inside)
        /// </summary>
        /// <param name="point">Point to measure distance to</param>
        /// <returns>Distance from the box to the point</returns>
        public double DistanceTo(PointD point)
        {
            // A zero component means the point lies within the box's span on that axis. A point
            // inside therefore returns 0.
            double dx = 0;
            double dy = 0;

            if (point.x < Min.x)
                dx = Min.x - point.x;
            else if (point.x > Max.x)
                dx = point.x - Max.x;

            if (point.y < Min.y)
                dy = Min.y - point.y;
            else if (point.y > Max.y)
                dy = point.y - Max.y;

            // For box (0,0)-(2,2) and point (5,6): dx = 3, dy = 4, and the distance is 5.
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Gets the minimum distance to the boundary of the box (useful for points outside)
        /// </summary>
        /// <param name="point">Point to measure distance to</param>
        /// <returns>Minimum distance to box boundary</returns>
        public double DistanceToBoundary(PointD point)
        {
            // This uses the exact Contains, so a point on an edge takes the inside branch and
            // returns 0.
            if (Contains(point))
            {
                // Point is inside, calculate distance to nearest edge
                var distToLeft = Math.Abs(point.x - Min.x);
                // Inside the box this is the gap to the closest edge, not a signed value. It is
                // never negative.
                var distToRight = Math.Abs(point.x - Max.x);
                var distToTop = Math.Abs(point.y - Min.y);
                var distToBottom = Math.Abs(point.y - Max.y);
                return Math.Min(Math.Min(distToLeft, distToRight), Math.Min(distToTop, distToBottom));
            }
            else
            {
                // Point is outside, use regular distance
                return DistanceTo(point);
            }
        }

        /// <summary>
        /// Gets the gap distance between two bounding boxes (zero if they overlap)
        /// </summary>
        /// <param name="other">Other bounding box</param>
        /// <returns>Distance between the boxes</returns>
        public double DistanceTo(BoundingBoxF other)
        {
            // Overlapping or touching boxes give 0 on that axis. Boxes that are diagonally apart
            // combine both gaps.
            double dx = 0;
            double dy = 0;

            if (Max.x < other.Min.x)
                dx = other.Min.x - Max.x;
            else if (Min.x > other.Max.x)
                dx = Min.x - other.Max.x;

            if (Max.y < other.Min.y)
                dy = other.Min.y - Max.y;
            else if (Min.y > other.Max.y)
                dy = Min.y - other.Max.y;

            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Translates the bounding box by the given offset
        /// </summary>
        /// <param name="offset">Offset to translate by</param>
        /// <returns>Translated bounding box</returns>
        public BoundingBoxF Translate(PointD offset)
        {
            return new BoundingBoxF(
                new PointD(Min.x + offset.x, Min.y + offset.y),
                new PointD(Max.x + offset.x, Max.y + offset.y)
            );
        }

        /// <summary>
        /// Scales the bounding box by the given factor from its center
        /// </summary>
        /// <param name="factor">Scale factor</param>
        /// <returns>Scaled bounding box</returns>
        public BoundingBoxF Scale(double factor)
        {
            // The centre is captured once so both corners scale about the same point. For
            // (0,0)-(2,2) and factor 2 the result is (-1,-1)-(3,3). A negative factor swaps Min
            // and Max.
            var center = Center;
            var newMin = new PointD(
                center.x + (Min.x - center.x) * factor,
                center.y + (Min.y - center.y) * factor
            );
            var newMax = new PointD(
                center.x + (Max.x - center.x) * factor,
                center.y + (Max.y - center.y) * factor
            );
            return new BoundingBoxF(newMin, newMax);
        }

        /// <summary>
        /// Returns a string representation of the bounding box
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            return $"BoundingBoxF(Min: {Min}, Max: {Max}, Size: {Width:F3} x {Height:F3})";
        }

        /// <summary>
        /// Creates a copy of this bounding box
        /// </summary>
        /// <returns>New bounding box with same values</returns>
        public BoundingBoxF Clone()
        {
            // New PointD values are built so that changes to the clone's corners are not shared
            // with this box.
            return new BoundingBoxF(new PointD(Min.x, Min.y), new PointD(Max.x, Max.y));
        }

        /// <summary>
        /// Validates that the bounding box is valid (min <= max)
        /// </summary>
        /// <returns>True if valid</returns>
        public bool IsValid()
        {
            // Degenerate boxes with zero width or height still count as valid.
            return Min.x <= Max.x && Min.y <= Max.y;
        }

        /// <summary>
        /// Checks if the bounding box is empty (has zero area)
        /// </summary>
        /// <returns>True if empty</returns>
        public bool IsEmpty()
        {
            // The absolute value means inverted boxes are judged by size only. A box with Min >
            // Max and non-zero extent is not empty.
            return Math.Abs(Width) < 1e-10 || Math.Abs(Height) < 1e-10;
        }

        /// <summary>
        /// Gets the perimeter of the bounding box
        /// </summary>
        public double Perimeter => 2.0 * (Width + Height);

        /// <summary>
        /// Gets the diagonal length of the bounding box
        /// </summary>
        public double DiagonalLength => Math.Sqrt(Width * Width + Height * Height);

        /// <summary>
        /// Creates a BoundingBoxF from a ScaledPoint bounding box
        /// </summary>
        /// <param name="intBox">ScaledPoint bounding box</param>
        /// <returns>Double bounding box</returns>
        public static BoundingBoxF FromScaledPointBoundingBox(BoundingBox intBox)
        {
            // Integer coordinates become doubles with no scaling, so the result is in the same
            // units.
            return new BoundingBoxF(
                new PointD(intBox.Min.X, intBox.Min.Y),
                new PointD(intBox.Max.X, intBox.Max.Y)
            );
        }

        /// <summary>
        /// Converts this bounding box to a ScaledPoint bounding box
        /// </summary>
        /// <returns>ScaledPoint bounding box</returns>
        public BoundingBox ToScaledPointBoundingBox()
        {
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4. Z
            // is always 0.
            return new BoundingBox(
                new ScaledPoint((long)Math.Round(Min.x), (long)Math.Round(Min.y), 0),
                new ScaledPoint((long)Math.Round(Max.x), (long)Math.Round(Max.y), 0)
            );
        }

        /// <summary>
        /// Determines whether the specified object is equal to this bounding box
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object? obj)
        {
            // Equality is exact with no epsilon, so boxes that differ only by rounding are not
            // equal.
            if (!(obj is BoundingBoxF other))
                return false;

            return Min.x == other.Min.x && Min.y == other.Min.y &&
                   Max.x == other.Max.x && Max.y == other.Max.y;
        }

        /// <summary>
        /// Returns a hash code for this bounding box
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // XOR gives boxes with swapped Min and Max the same hash.
            return Min.GetHashCode() ^ Max.GetHashCode();
        }

    }
}
