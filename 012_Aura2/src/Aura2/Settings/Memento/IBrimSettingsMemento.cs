namespace Aura2.Settings.Memento;

public interface IBrimSettingsMemento
{
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    int? Loops { get; }
}
