/*
 * Holds tetragrid infill settings as one immutable value: a FiberInfillData plus four integer
 * parameters, all set once by the constructor and read back through get-only properties.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct TetragridFiberInfillData
{
    private readonly FiberInfillData _fiberInfillData;

    private readonly int _density;

    private readonly int _orientationAngle;

    private readonly int _angleBetweenMainRibs;

    private readonly int _sideAngle;

    public FiberInfillData FiberInfillData => _fiberInfillData;

    public int Density => _density;

    public int OrientationAngle => _orientationAngle;

    public int AngleBetweenMainRibs => _angleBetweenMainRibs;

    public int SideAngle => _sideAngle;

    /// <summary>
    /// Each argument is stored as given, with no scaling or range checks, so the properties return
    /// exactly what the caller passed.
    /// </summary>
    public TetragridFiberInfillData(in FiberInfillData fiberInfillData, int density, int orientationAngle, int angleBetweenMainRibs, int sideAngle)
    {
        _fiberInfillData = fiberInfillData;
        _density = density;
        _orientationAngle = orientationAngle;
        _angleBetweenMainRibs = angleBetweenMainRibs;
        _sideAngle = sideAngle;
    }
}
