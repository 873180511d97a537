/// <summary>
/// Holds one private constant: three degrees in radians, which is π/60.
/// </summary>
internal static class ArcSmoothing
{
    private const double ThreeDegreesRad = 0.05235987755982988;
}
