namespace Aura2.Settings.Entities.Inset;

public interface IInsetSettings
{
}
