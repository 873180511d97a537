using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public interface IInfillXFiberCellularSettingsMemento
{
    double? EW { get; }
    double? ExtrusionFiberRegularPercent { get; }
    double? SpeedCoefficient { get; }
    double? MinSegmentLength { get; }
    double? ExtendIntoPerimeters { get; }
    AnisogridRibPlacement? AnisogridRibPlacement { get; }
}
