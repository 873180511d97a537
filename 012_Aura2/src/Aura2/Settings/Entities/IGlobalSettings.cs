namespace Aura2.Settings.Entities;

public interface IGlobalSettings
{
}
