using Aura2.Settings.Material;

namespace Aura2.Settings.Printer;

/// <summary>
/// A plastic-and-fiber extruder as the slicer reads it.
/// </summary>
public interface IExtruderPF
{
    string CutCode { get; }
    double CutDistance { get; }
    double ExtraLengthF { get; }
    int ExtruderIndex { get; }
    int FanIndex { get; }
    double FiberDelay { get; }
    bool HasFan { get; }
    double HeatupSpeed { get; }
    IMaterialF MaterialF { get; }
    IMaterialP MaterialP { get; }
    double NozzleContactRadius { get; }
    double NozzleContactRadiusExtended { get; }
    double OffsetX { get; }
    double OffsetY { get; }
    double OffsetZ { get; }
}
