namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// End treatment of open paths in the infill offsets; Polygon treats the path as closed.
    /// </summary>
    public enum InfillEndType
    {
        Polygon,
        Joined,
        Butt,
        Square,
        Round,
    }
}
