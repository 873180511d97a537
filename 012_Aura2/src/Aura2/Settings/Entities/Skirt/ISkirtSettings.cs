namespace Aura2.Settings.Entities.Skirt;

public interface ISkirtSettings
{
}
