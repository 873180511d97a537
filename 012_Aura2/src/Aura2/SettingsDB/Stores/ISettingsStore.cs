namespace Aura2.SettingsDB.Stores;

public interface ISettingsStore<T>
{
}
