namespace Aura2.Settings.Memento;

public interface ISkirtSettingsMemento
{
    double? Distance { get; }
    int? Loops { get; }
    double? ExtrusionMultiplierP { get; }
}
