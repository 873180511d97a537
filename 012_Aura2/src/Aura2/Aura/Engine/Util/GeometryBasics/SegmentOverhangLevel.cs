namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// How much of a path segment is carried by the layer below it.
    /// </summary>
    public enum SegmentOverhangLevel : byte
    {
        None,
        Supported,
        Top
    }
}
