namespace Aura2.Settings.Session;

public interface ISessionHelperWrapper
{
}
