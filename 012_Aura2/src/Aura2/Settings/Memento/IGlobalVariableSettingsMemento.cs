namespace Aura2.Settings.Memento;

public interface IGlobalVariableSettingsMemento
{
    bool? GenerateBrim { get; }
    bool? GenerateSkirt { get; }
    bool? GenerateSupport { get; }
    bool? GenerateWipeTower { get; }
    int? InfillSBottomLayerCount { get; }
    int? InfillSTopLayerCount { get; }
    int? WTBrimLoopsCount { get; }
    int? WTLoopsCount { get; }
    double? WipeTowerLength { get; }
    double? WipeTowerPosX { get; }
    double? WipeTowerPosY { get; }
    double? WipeTowerWidth { get; }
    int WipeTowerPrintSpeed { get; }
}
