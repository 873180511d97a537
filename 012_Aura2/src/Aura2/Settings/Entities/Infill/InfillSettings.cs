using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Settings.Entities.Infill
{
    /// <summary>
    /// Represents the settings for calculating and extruding infill.
    /// </summary>
    public class InfillSettings : IInfillSettings
    {
        /// <summary>
        /// Parameter to calculate a point if we want to generate infill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool Generate { get; set; } = false;
        /// <summary>
        /// The height of one micro layer in micrometres, after integer division.
        /// </summary>
        public int MicroLayerHeightUM { get; private set; }

        public InfillSettings(ISessionMemento session)
        {
            // The layer height is first truncated to micrometres and then divided as an integer.
            // 0.25 mm over 3 micro layers gives 250 / 3 = 83. A MicroLayerPerLayerCount of zero
            // throws DivideByZeroException.
            this.MicroLayerHeightUM = (int)(session.ModeP.MicroLayerHeight * 1000) / session.ModeP.MicroLayerPerLayerCount;
        }
    }
}
