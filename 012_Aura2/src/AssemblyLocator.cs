/*
 * Builds, once in its static constructor, private references to the assemblies holding this class,
 * string and Debug.
 */
using System.Diagnostics;
using System.Reflection;

internal static class AssemblyLocator
{
	private static readonly Assembly ownAssembly;

	private static readonly Assembly coreAssembly;

	private static readonly Assembly diagnosticsAssembly;

	static AssemblyLocator()
	{
		ownAssembly = typeof(AssemblyLocator).Assembly;
		coreAssembly = typeof(string).Assembly;
		diagnosticsAssembly = typeof(Debug).Assembly;
	}
}
