namespace Aura2.Settings.Printer;

public interface IHolder
{
}
