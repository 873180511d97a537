/*
 * Bundles fiber infill settings with a density and an orientation angle in one read-only value.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct IsogridFiberInfillData
{
    private readonly FiberInfillData _fiberInfillData;
    public FiberInfillData FiberInfillData => _fiberInfillData;
    private readonly int _density;
    public int Density => _density;
    private readonly int _orientationAngle;
    public int OrientationAngle => _orientationAngle;

    /// <summary>
    /// fiberInfillData is passed with in, as a read-only reference.
    /// </summary>
    public IsogridFiberInfillData(in FiberInfillData fiberInfillData, int density, int orientationAngle)
    {
        _fiberInfillData = fiberInfillData;
        _density = density;
        _orientationAngle = orientationAngle;
    }
}
