namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Empty values of the wall-planning double geometry.
    /// </summary>
    public static class GeometryDModel
    {
        /// <summary>A new, empty island collection.</summary>
        public static ExPolygonsD CreateEmptyPolygons() => new ExPolygonsD();
    }
}
