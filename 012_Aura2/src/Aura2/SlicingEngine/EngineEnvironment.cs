using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NLog;
using NLog.Targets;

namespace Aura2.SlicingEngine
{
    /// <summary>
    /// The engine's recent log lines and the time stamp the G-code header carries.
    /// </summary>
    internal static class MentoLog
    {
        /// <summary>
        /// The lines NLog keeps in memory (a MemoryTarget in the logging configuration), oldest
        /// first; empty when the configuration keeps none.
        /// </summary>
        public static string GetRecentLogs()
        {
            var memoryTargets = LogManager.Configuration?.AllTargets.OfType<MemoryTarget>() ?? Enumerable.Empty<MemoryTarget>();
            return string.Join(Environment.NewLine, memoryTargets.SelectMany(t => t.Logs));
        }

        /// <summary>
        /// Local time of the generation, as the header line writes it.
        /// </summary>
        public static string GetTime() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What the G-code header names as the slicer: the engine's own assembly.
    /// </summary>
    internal static class MetaInfoSection
    {
        public static string Slicer3d => typeof(ApplicationConfiguration).Assembly.GetName().Name;
    }

    /// <summary>
    /// The engine build the G-code header names: its version and the id of this build of the
    /// module (the id the GUI's slicing handler logs too).
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static string ApplicationVersion =>
            typeof(ApplicationConfiguration).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
            ?? typeof(ApplicationConfiguration).Assembly.GetName().Version?.ToString()
            ?? string.Empty;

        public static Guid ApplicationVersionId => typeof(ApplicationConfiguration).Assembly.ManifestModule.ModuleVersionId;
    }
}
