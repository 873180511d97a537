using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public interface IInfillPlasticCellularSettingsMemento
{
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    int? Speed { get; }
    InfillType? InfillCType { get; }
    double? StartingAngle { get; }
    double? AngleStep { get; }
}
