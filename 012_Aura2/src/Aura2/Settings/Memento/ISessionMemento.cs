using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

/// <summary>
/// The session's stored print settings, grouped as the settings entities read them.
/// </summary>
public interface ISessionMemento
{
    IOverhangSupportsMemento OverhangSupports { get; }
    IFibersInfillMemento FibersInfill { get; }
    IAnisogridSettingsMemento AnisogridSettings { get; }
    IModePMemento ModeP { get; }
}

/// <summary>
/// Overhang detection for perimeters (OverhangInset) and for infill (OverhangInfill).
/// </summary>
public interface IOverhangSupportsMemento
{
    IOverhangInsetMemento OverhangInset { get; }
    IOverhangInfillMemento OverhangInfill { get; }
}

public interface IOverhangInsetMemento
{
    bool UseOverhangDetection { get; }
    double PerimetersFlowMultiplier { get; }
    int PerimetersPrintSpeed { get; }
}

public interface IOverhangInfillMemento
{
    bool UseOverhangDetection { get; }
    double InfillFlowMultiplier { get; }
    int InfillPrintSpeed { get; }
    int InfillFanSpeed { get; }
    bool OverrideFanSpeed { get; }
}

public interface IFibersInfillMemento
{
    FiberInfillType FiberInfillType { get; }
    bool FibersInfillMode { get; }
}

public interface IAnisogridSettingsMemento
{
    AnisogridRibPlacement RibPlacement { get; }
}

public interface IModePMemento
{
    double MicroLayerHeight { get; }
    int MicroLayerPerLayerCount { get; }
}
