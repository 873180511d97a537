namespace Aura2.Settings.Memento;

/// <summary>
/// The stored values of a plastic extruder. The True members give the stored fields; the plain
/// names are what the extruder is built from, the same stored values.
/// </summary>
public interface IExtruderPMemento
{
    int Temperature { get; }
    int TrueExtruderIndex { get; }
    int TrueFanIndex { get; }
    bool TrueHasFan { get; }
    double TrueHeatupSpeed { get; }
    double TrueNozzleDiameter { get; }
    double TrueOffsetX { get; }
    double TrueOffsetY { get; }
    double TrueOffsetZ { get; }

    int FanIndex => TrueFanIndex;
    bool HasFan => TrueHasFan;
    double HeatupSpeed => TrueHeatupSpeed;
    double NozzleDiameter => TrueNozzleDiameter;
    double OffsetX => TrueOffsetX;
    double OffsetY => TrueOffsetY;
    double OffsetZ => TrueOffsetZ;
}
