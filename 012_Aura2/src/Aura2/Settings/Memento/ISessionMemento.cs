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
    IGlobalSettingsGroupMemento GlobalSettingsMemento { get; }
}

/// <summary>
/// The global settings as GlobalSettings reads them: the machine values and the print values.
/// </summary>
public interface IGlobalSettingsGroupMemento
{
    IGlobalMachineMemento Machine { get; }
    IGlobalPrintMemento Print { get; }
}

public interface IGlobalMachineMemento
{
    double FLEWCoeffToNormal { get; }
    double FLThickness { get; }
    int FLSpeed { get; }
    double FiberFLEWCoeffToNormal { get; }
    double FiberFLThickness { get; }
    double FiberFLSpeedCoeff { get; }
    double MacroLayerHeight { get; }
    double TrimGapRatio { get; }
    bool DoRetractOnlyWhenCrossingPerimeters { get; }
    bool DoRetractOnLayerChange { get; }
    bool DoCoastBeforeRetract { get; }
    bool DoWipeNozzle { get; }
}

public interface IGlobalPrintMemento
{
    int MinLayerTimeForSlowing { get; }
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
