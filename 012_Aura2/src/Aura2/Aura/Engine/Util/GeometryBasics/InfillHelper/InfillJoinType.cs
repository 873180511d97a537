namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Corner join of the infill offsets.
    /// </summary>
    public enum InfillJoinType
    {
        Square,
        Round,
        Miter,
    }
}
