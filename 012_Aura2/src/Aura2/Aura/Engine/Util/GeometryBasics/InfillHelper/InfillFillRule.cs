namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Fill rule of the infill clipping operations (the same four rules as the clipping kernel).
    /// </summary>
    public enum InfillFillRule
    {
        EvenOdd,
        NonZero,
        Positive,
        Negative,
    }
}
