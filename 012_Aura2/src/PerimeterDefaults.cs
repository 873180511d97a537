/*
 * Private constant tuning values for perimeter work; PowerValue is computed once, when the type is
 * initialized.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

internal static class PerimeterDefaults
{
    const int AngleLimit = 6;
    const double SmallRatio = 0.049;
    const double RadiusFactor = 3.0;
    const double Epsilon = 0.005;
    const long StepCount = 10;
    static readonly double PowerValue = System.Math.Pow(100, 2.0 / 3.0);
}
