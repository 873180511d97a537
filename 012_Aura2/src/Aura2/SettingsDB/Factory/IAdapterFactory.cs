using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Factory;

public interface IAdapterFactory
{
    IDataBaseAdapter<T> GetAdapter<T>() where T : class, IBaseSettings;
    IDataBaseAdapter<T> GetAdapter<T>(string path) where T : class, IBaseSettings;
}
