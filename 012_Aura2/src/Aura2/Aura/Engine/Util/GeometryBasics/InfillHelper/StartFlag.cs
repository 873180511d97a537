namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Which end of a segment a connection or path enters or leaves by; F0_0 and F0_1 name the same
    /// two ends (GetOppositeEndFlag swaps them).
    /// </summary>
    public enum StartFlag
    {
        Start,
        End,
        F0_0 = Start,
        F0_1 = End,
    }
}
