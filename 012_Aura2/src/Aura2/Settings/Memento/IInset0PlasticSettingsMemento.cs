namespace Aura2.Settings.Memento;

public interface IInset0PlasticSettingsMemento
{
}
