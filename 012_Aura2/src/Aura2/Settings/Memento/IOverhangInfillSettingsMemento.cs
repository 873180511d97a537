namespace Aura2.Settings.Memento;

public interface IOverhangInfillSettingsMemento
{
    bool? GenerateOverhangInfill { get; }
    double? InfillFlowMultiplier { get; }
    int? InfillPrintSpeed { get; }
    int? InfillFanSpeed { get; }
    bool TrueNeedOverrideFanSpeed { get; }
}
