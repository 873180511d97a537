namespace Aura2.Settings.Entities.Brim;

public interface IBrimSettings
{
}
