namespace Aura2.Settings.Memento;

public interface IInfillPlasticSolidSettingsMemento
{
    double? EWCoeff { get; }
    double? ExtrusionMultiplierP { get; }
    int? Speed { get; }
    double? ExtendIntoPerimeter { get; }
    double? StartingAngle { get; }
    double? AngleStep { get; }
    bool? DoThinSolidOnEdges { get; }
}
