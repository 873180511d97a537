namespace Aura2.SettingsDB.Interfaces;

public interface ISEMPP
{
}
