using Aura2.Geometry;
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Represents a 2D axis-aligned bounding box defined by min and max points.
    /// </summary>
    public class BoundingBox
    {
        /// <summary>
        /// The minimum corner of the bounding box (bottom-left in 2D plane).
        /// </summary>
        public ScaledPoint Min { get; set; }

        /// <summary>
        /// The maximum corner of the bounding box (top-right in 2D plane).
        /// </summary>
        public ScaledPoint Max { get; set; }

        /// <summary>
        /// No check that min lies below max; an inverted box gives negative Width or Height.
        /// </summary>
        public BoundingBox(ScaledPoint min, ScaledPoint max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Gets the width (X dimension) of the bounding box.
        /// </summary>
        public long Width => Max.X - Min.X;

        /// <summary>
        /// Gets the height (Y dimension) of the bounding box.
        /// </summary>
        public long Height => Max.Y - Min.Y;

        /// <summary>
        /// Gets the center point of the bounding box.
        /// </summary>
        public ScaledPoint Center()
        {
            // Width / 2 is integer division and truncates toward zero, so an odd width puts the
            // centre half a unit toward Min: Min.X 0, Max.X 5 gives X 2. Z is always 0.
            return new ScaledPoint(
                Min.X + Width / 2,
                Min.Y + Height / 2,
                0L
            );
        }

        /// <summary>
        /// Gets the size vector of the bounding box (width, height).
        /// </summary>
        public ScaledPoint Size()
        {
            return new ScaledPoint(Width, Height, 0L);
        }

        /// <summary>
        /// Calculates the radius (distance from center to corner).
        /// </summary>
        public double Radius()
        {
            // Uses floating-point halves so odd sizes keep the half unit: a 3 by 4 box gives
            // sqrt(1.5² + 2²) = 2.5 rather than the truncated sqrt(1 + 4).
            return Math.Sqrt(Math.Pow(Width / 2.0, 2) + Math.Pow(Height / 2.0, 2));
        }

        /// <summary>
        /// Checks if a point is contained within this bounding box (inclusive).
        /// </summary>
        public bool Contains(ScaledPoint point)
        {
            return point.X >= Min.X && point.X <= Max.X &&
                   point.Y >= Min.Y && point.Y <= Max.Y;
        }

        /// <summary>
        /// Gets the area of the bounding box.
        /// </summary>
        public long Area()
        {
            // Long multiplication with no overflow check; very large boxes can wrap.
            return Width * Height;
        }

        /// <summary>
        /// Expands the bounding box by a given offset in all directions.
        /// </summary>
        public BoundingBox Expand(long offset)
        {
            // Returns a new box and leaves this one unchanged. A negative offset shrinks the box
            // and can leave Min above Max. Z of both corners is set to 0.
            return new BoundingBox(
                new ScaledPoint(Min.X - offset, Min.Y - offset, 0L),
                new ScaledPoint(Max.X + offset, Max.Y + offset, 0L)
            );
        }

        /// <summary>
        /// Checks if this bounding box intersects with another.
        /// </summary>
        public bool Intersects(BoundingBox other)
        {
            // Boxes that only share an edge or a corner count as intersecting, matching the
            // inclusive Contains.
            return Max.X >= other.Min.X && Min.X <= other.Max.X &&
                   Max.Y >= other.Min.Y && Min.Y <= other.Max.Y;
        }
    }
}
