namespace Aura2.Settings.Memento;

public interface IInsetXFiberSettingsMemento
{
    double? ExtrusionWidth { get; }
    double? ExtrusionFiberRegularPercent { get; }
    double? SpeedCoefficient { get; }
}
