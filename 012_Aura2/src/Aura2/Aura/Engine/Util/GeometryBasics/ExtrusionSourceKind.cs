namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// What kind of outline an extruded path was generated from.
    /// </summary>
    public enum ExtrusionSourceKind : byte
    {
        Unknown,
        Wall,
        OpenWall,
        ClosedLoop,
        Gap,
        Infill,
        Boundary
    }
}
