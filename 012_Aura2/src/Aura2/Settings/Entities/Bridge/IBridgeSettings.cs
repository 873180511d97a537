namespace Aura2.Settings.Entities.Bridge;

public interface IBridgeSettings
{
}
