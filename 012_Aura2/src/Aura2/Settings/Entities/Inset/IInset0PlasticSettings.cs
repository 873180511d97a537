namespace Aura2.Settings.Entities.Inset;

public interface IInset0PlasticSettings
{
}
