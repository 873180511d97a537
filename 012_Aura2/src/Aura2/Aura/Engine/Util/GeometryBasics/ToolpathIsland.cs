using System.Text;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics{
    /// <summary>
    /// Represents an island in the toolpath with its convex hull and slicing information
    /// Immutable record type that encapsulates all the data needed to describe a single island
    /// </summary>
    /// <param name="Index">Sequential index of this island within its layer</param>
    /// <param name="LayerIndex">Index of the parent layer containing this island</param>
    /// <param name="AbsoluteZUM">Absolute Z position in microns where this island is sliced</param>
    /// <param name="ConvexHull">List of scaled points representing the convex hull outline</param>
    /// <param name="Lines">List of original toolpath lines that form this island</param>
    /// <param name="HullSegments">List of convex hull segments from Convex Hull processor</param> 
    /// <param name="Steps">Dictionary mapping scaled points to step indices for progressive slicing</param>
    public record ToolpathIsland(int Index, int LayerIndex, int AbsoluteZUM, List<ScaledPoint> ConvexHull, List<ToolpathLine> Lines, List<Segment> HullSegments, Dictionary<ScaledPoint, int> Steps)
    {
        /// <summary>
        /// Returns a string representation of this island including all properties
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // GetType() is used instead of a fixed name so that a derived record prints its own
            // type name.
            sb.Append(GetType().Name);
            sb.Append(" { ");
            // PrintMembers returns true only after writing at least one member, giving
            // "ToolpathIsland { Index = 0, LayerIndex = 3, ... }". With no members the result
            // stays "ToolpathIsland { }". List and dictionary members print as their type names,
            // not their contents.
            if (PrintMembers(sb))
                sb.Append(" ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
