namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Whether a path or path set of the infill geometry is open (a polyline) or closed (a polygon).
    /// </summary>
    public enum PathKind
    {
        Open,
        Closed,
    }
}
