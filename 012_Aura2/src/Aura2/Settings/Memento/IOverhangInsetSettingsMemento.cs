namespace Aura2.Settings.Memento;

public interface IOverhangInsetSettingsMemento
{
    bool? GenerateOverhangPerimeters { get; }
    double? PerimetersFlowMultiplier { get; }
    int? PerimetersPrintSpeed { get; }
}
