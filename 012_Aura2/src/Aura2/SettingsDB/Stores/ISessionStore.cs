using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Stores;

public interface ISessionStore
{
    SessionSettings Session { get; }
    void Update();
}
