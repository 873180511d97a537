namespace Aura2.Settings.Memento;

public interface IInset0PlasticSettingsMemento
{
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    int? Speed { get; }
    double? OuterContourExpansion { get; }
    double? HolesExpansion { get; }
}
