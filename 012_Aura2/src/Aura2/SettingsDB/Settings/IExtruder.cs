namespace Aura2.SettingsDB.Settings;

public interface IExtruder : IBaseSettingsWithName
{
    bool IsTempExtruderSettings => IsTemp;
}
