using Aura2.Settings.Material;

namespace Aura2.Settings.Printer;

/// <summary>
/// A plastic extruder as the slicer reads it.
/// </summary>
public interface IExtruderP
{
    int ExtruderIndex { get; }
    int FanIndex { get; }
    bool HasFan { get; }
    IMaterialP Material { get; }
    double NozzleDiameter { get; }
    double OffsetX { get; }
    double OffsetY { get; }
    double OffsetZ { get; }
}
