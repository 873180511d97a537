namespace Aura2.SettingsDB.Settings;

public interface IBaseSettingsWithName : IBaseSettings
{
}
