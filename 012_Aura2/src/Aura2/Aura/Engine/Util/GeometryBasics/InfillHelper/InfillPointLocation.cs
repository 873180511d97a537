namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Where a point lies against a polygon.
    /// </summary>
    public enum InfillPointLocation
    {
        Outside,
        Inside,
        OnBoundary,
    }
}
