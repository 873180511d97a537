using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public interface IFiberPrintingSettingsMemento
{
    bool? DoZHopAfterCut { get; }
    double? ExtrusionMultiplierP { get; }
    FiberPrintOrder? FiberPrintOrder { get; }
    int? FinishMaxSpeed { get; }
    int? FinishMinLimitSpeed { get; }
    int? FinishMinSpeed { get; }
    double? MaxArcSegmentLength { get; }
    double? MinRadius { get; }
    int? NormalMaxSpeed { get; }
    int? NormalMinLimitSpeed { get; }
    int? NormalMinSpeed { get; }
    double? PlasticAfterCutCoeff { get; }
    double? SlowLength { get; }
    double? StartLength { get; }
    int? StartMaxSpeed { get; }
    int? StartMinLimitSpeed { get; }
    int? StartMinSpeed { get; }
    double? TensionLength { get; }
}
