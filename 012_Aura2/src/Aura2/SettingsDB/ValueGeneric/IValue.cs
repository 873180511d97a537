namespace Aura2.SettingsDB.ValueGeneric;

public interface IValue
{
}
