namespace Aura2.Settings.Memento;

public interface IInsetSettingsMemento
{
    bool? ExpandThinWalls { get; }
}
