namespace Aura2.SettingsDB.Settings;

public interface IBaseSettings
{
}
