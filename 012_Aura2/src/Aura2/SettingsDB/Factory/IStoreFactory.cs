namespace Aura2.SettingsDB.Factory;

public interface IStoreFactory
{
}
