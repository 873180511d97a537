namespace Aura2.Settings;

public interface ISettingsFactory
{
}
