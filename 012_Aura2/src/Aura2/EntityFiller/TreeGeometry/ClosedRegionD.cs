/*
 * Holds one closed region as an outer contour plus any number of hole contours. The constructor
 * throws on a null or non-contour outer path, and the holes go through PathsD, which throws on a
 * null or non-contour hole. ToPaths flattens the region into one contour collection made of clones
 * of its paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller.TreeGeometry
{
    public sealed class ClosedRegionD
    {
        private readonly PathD _outer;
        private readonly PathsD _holes;

        public ClosedRegionD(PathD outer, IEnumerable<PathD>? holes = null)
        {
            ArgumentNullException.ThrowIfNull(outer);
            if (outer.Kind != PathKind.Contour)
            {
                throw new ArgumentException("Outer boundary must be a contour", nameof(outer));
            }

            _outer = outer;
            // A null holes argument becomes an empty hole collection, so Holes is never null.
            _holes = new PathsD((holes ?? Enumerable.Empty<PathD>()), PathKind.Contour);
        }

        public PathD Outer => _outer;
        public PathsD Holes => _holes;

        public PathsD ToPaths()
        {
            // The capacity is one outer path plus one per hole: the outer path goes first, then
            // the holes in stored order.
            var paths = new PathsD(PathKind.Contour, 1 + _holes.Count);
            paths.Add(_outer.Clone());
            foreach (var hole in _holes)
            {
                paths.Add(hole.Clone());
            }
            return paths;
        }
    }
}
