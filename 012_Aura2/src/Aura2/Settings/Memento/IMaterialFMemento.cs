namespace Aura2.Settings.Memento;

/// <summary>
/// The stored values of one fiber material that MaterialF is built from.
/// </summary>
public interface IMaterialFMemento
{
    string Name { get; }
    string FiberType { get; }
    double FiberDiameter { get; }
    int ExtraSpeedF { get; }
    double ZHopF { get; }
    double ZHopFPauseAdhesion { get; }
    double EndPolygonEmptyDistanceMM { get; }
    bool DoPlasticRetract { get; }
    int FanSpeed { get; }
    double LinearDensity { get; }
    double CostPerSpool { get; }
    double LengthPerSpool { get; }
    string Description { get; }
    int Version { get; }
    bool IsBelmetoApproved { get; }
}
