/// <summary>
/// Conversion between double and scaled integer coordinates.
/// </summary>
internal static class PathConversion
{
    /// <summary>
    /// 1000 scaled units per millimetre, matching the 0.001 mm step of ScaledPoint.
    /// </summary>
    private const double ScaleFactor = 1000d;
    private const int Precision = 8;
}
