using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public interface ISSMemento
{
    int? AirGapToBottom { get; }
    int? AirGapToUp { get; }
    int? BottomInterfaceLayerCount { get; }
    SupportInfillType? CellularType { get; }
    bool? DoAirGap { get; }
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    bool? GenerateBottomInterface { get; }
    bool? GenerateInternalSupport { get; }
    bool? GenerateTopInterface { get; }
    int? InfillPercent { get; }
    int? InfillStartingAngle { get; }
    TreeInterfaceSupportInfillType? InterfaceCellularType { get; }
    double? InterfaceEWCoeff { get; }
    double? InterfaceExtrusionMultiplierP { get; }
    int? InterfaceInfillPercent { get; }
    int? InterfaceShellLoopsCount { get; }
    int? InterfaceSpeed { get; }
    double? SelfSupportDistanceCoeff { get; }
    int? ShellLoopsCount { get; }
    int? Speed { get; }
    int? TopInterfaceLayerCount { get; }
    double? XYDistanceFromObject { get; }
}
