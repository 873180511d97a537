namespace Aura2.Settings.Memento;

public interface IInsetXPlasticSettingsMemento
{
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    int? Speed { get; }
}
