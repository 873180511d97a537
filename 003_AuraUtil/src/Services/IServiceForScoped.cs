/*
 * Resolves a T from a given service provider.
 */
namespace Aura.Util.Services;

public interface IServiceForScoped
{
    T GetInstance<T>(IServiceProvider serviceProvider);
}
