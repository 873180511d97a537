namespace Aura2.Settings.Entities.Infill;

public interface IInfillSettings
{
}
