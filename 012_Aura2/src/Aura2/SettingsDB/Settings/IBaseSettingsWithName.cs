using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Settings;

public interface IBaseSettingsWithName : IBaseSettings
{
    ValueSimple<string> Name { get; }
}
