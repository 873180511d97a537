using System.Diagnostics.CodeAnalysis;

namespace Aura2.Settings.Entities.Inset
{
    /// <summary>
    /// Holds only a flag, with nothing derived.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InsetSettings : IInsetSettings
    {
        public bool ExpandThinWalls { get; set; }

        /// <summary>
        /// The inset memento's default: a new memento, whose flag is unset.
        /// </summary>
        public static Memento.InsetSettingsMemento GetDefault() => new();
    }
}
