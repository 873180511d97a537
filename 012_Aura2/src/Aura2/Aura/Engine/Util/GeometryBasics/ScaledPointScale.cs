using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The scale between millimetres and scaled points, read as ScaledPoint.Slope and
/// ScaledPoint.Multiplier by the conversion of model points back to scaled points.
/// </summary>
public static class ScaledPointScale
{
    extension(ScaledPoint)
    {
        /// <summary>Scaled-point units per millimetre (a scaled point counts microns).</summary>
        public static double Slope => ScaledPoint.MicronsPerMillimetre;

        /// <summary>One scaled-point unit; half of it added before flooring rounds to the nearest unit.</summary>
        public static double Multiplier => 1.0;
    }
}
