namespace Aura2.SettingsDB.ValueGeneric;

public interface IValueDB
{
}
