using System.Data;

namespace Aura2.SettingsDB.Factory;

public interface ISettingsFactory<T>
{
    T CreateSettings(bool isTemp);
    T CreateSettings(Guid parentGuid, bool isTemp);
    T CreateSettings(DataRow row);
    T CreateSettings(T settings);
    T CreateSettings(T settings, Guid newParentGuid);
}
