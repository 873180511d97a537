namespace Aura2.Settings.Entities.Overhang;

public interface IOverhangInsetSettings
{
}
