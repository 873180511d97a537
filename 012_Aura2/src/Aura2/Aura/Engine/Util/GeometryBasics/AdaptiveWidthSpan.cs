using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Adaptive-width routing span. The adaptive router emits per-edge
    /// contact endpoints; it does not own extrusion widths. The
    /// width assignment module supplies and refines per-edge widths,
    /// then the existing linear-interpolation extruder consumes this
    /// projected representation unchanged. Keep this file behaviorally
    /// independent from the adaptive router so future width sources can
    /// produce the exact same adjacent-edge contract.
    /// </summary>
    public readonly record struct AdaptiveWidthSpan(
        ScaledPoint StartPoint,
        ScaledPoint EndPoint,
        double StartWidthUM,
        double EndWidthUM);

}
