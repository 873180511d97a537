namespace Aura2.Settings.Memento;

public interface IInfillXFiberSolidSettingsMemento
{
    double? EW { get; }
    double? ExtrusionFiberRegularPercent { get; }
    double? SpeedCoefficient { get; }
    double? MinSegmentLength { get; }
    double? ExtendIntoPerimeters { get; }
}
