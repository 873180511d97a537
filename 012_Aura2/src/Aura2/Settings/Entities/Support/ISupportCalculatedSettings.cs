namespace Aura2.Settings.Entities.Support;

public interface ISupportCalculatedSettings
{
}
