namespace Aura2.SettingsDB.Models;

public interface ISessionPP
{
}
