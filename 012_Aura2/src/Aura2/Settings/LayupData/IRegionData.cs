using Aura2.Settings.Memento;

namespace Aura2.Settings.LayupData;

public interface IRegionData
{
    double StartHeightMM { get; }
    double EndHeightMM { get; }
    ILayupRule LayupRule { get; }
    int? Priority { get; }
}
