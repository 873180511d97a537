using Aura2.SettingsDB.Models;

namespace Aura2.Aura.Engine.Util.Services
{
    /// <summary>
    /// What the slicing engine keeps on the service between runs (SlicingEngine.GenerateToAsync and
    /// RegenerateBlocksToAsync).
    /// </summary>
    public partial class GenerationService
    {
        /// <summary>
        /// The service a generation reports to when its caller passes none.
        /// </summary>
        public static GenerationService Default { get; } = new GenerationService();

        /// <summary>
        /// The session set of the run; block regeneration reuses it.
        /// </summary>
        public SessionSet SessionSet { get; set; }

        /// <summary>
        /// Set per run from the runtime options: true only when they ask for adaptive points.
        /// </summary>
        public bool EnableAdaptivePoints { get; set; }
    }
}
