namespace Aura2.Settings.Memento;

public interface IExtruderPMemento
{
}
