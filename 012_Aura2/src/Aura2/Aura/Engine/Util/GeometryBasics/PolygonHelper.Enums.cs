/*
 * Enums nested in PolygonHelper.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    /// <summary>
    /// Each orientation has two names: Counterclockwise equals CCW (0) and Clockwise equals CW (1).
    /// </summary>
    public enum ClockWise { CCW, CW, Counterclockwise = CCW, Clockwise = CW }

    /// <summary>
    /// Private, so it is usable only inside PolygonHelper.
    /// </summary>
    private enum OverlapFlag
    {
        None,
        Overlapping,
        First,
        Second
    }

    internal enum GridCell
    {
        First,
        Second,
        Third,
        Fourth
    }

    internal enum EdgeBucket
    {
        Alpha,
        Beta,
        Gamma,
        Delta
    }

    internal enum CellSide
    {
        Up,
        Bottom,
        Left,
        Right
    }
}
