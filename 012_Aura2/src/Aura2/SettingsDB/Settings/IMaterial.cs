namespace Aura2.SettingsDB.Settings;

public interface IMaterial : IBaseSettingsWithName
{
    Guid Guid => GUID;
    bool IsTempMatlSettings => IsTemp;
}
