/*
 * Holds one process-wide Unity dependency-injection container, created when the class is first
 * used.
 */
using Unity;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Aura.Engine.Util;

[ExcludeFromCodeCoverage]
public static class UnityCore
{
    public static IUnityContainer Container;

    static UnityCore()
    {
        Container = new UnityContainer();
    }
}
