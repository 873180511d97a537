namespace Aura2.SettingsDB.Settings;

public interface IMaterial : IBaseSettingsWithName
{
    bool IsTempMatlSettings => IsTemp;
}
