/*
 * Flattens a list of regions into one contour collection, region by region, with each outer clone
 * followed by clones of its holes; nothing in the result marks where one region ends and the next
 * starts.
 */
using System.Collections.Generic;

namespace Aura2.EntityFiller.TreeGeometry
{
    public sealed class ClosedRegionsD : List<ClosedRegionD>
    {
        public ClosedRegionsD() { }

        public ClosedRegionsD(IEnumerable<ClosedRegionD> regions) : base(regions) { }

        public PathsD ToPaths()
        {
            // An empty list gives an empty contour collection.
            var paths = new PathsD(PathKind.Contour);
            foreach (var region in this)
            {
                paths.Add(region.Outer.Clone());
                foreach (var hole in region.Holes)
                {
                    paths.Add(hole.Clone());
                }
            }

            return paths;
        }
    }
}
