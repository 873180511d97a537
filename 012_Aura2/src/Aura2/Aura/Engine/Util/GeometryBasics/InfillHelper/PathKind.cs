namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Whether a path or path set of the infill geometry is open (a polyline) or closed (a polygon).
    /// </summary>
    public enum PathKind
    {
        Open,
        Closed,
        /// <summary>The names the infill helpers give the same two kinds: lines to clip are open, clip outlines closed.</summary>
        Subject = Open,
        Line = Open,
        Clip = Closed,
        Polygon = Closed,
    }
}
