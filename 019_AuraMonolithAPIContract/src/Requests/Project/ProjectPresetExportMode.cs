namespace Aura.Monolith.API.Contract.Requests.Project
{
    /// <summary>
    /// Režimy exportu dat presetu projektu.
    /// </summary>
    public enum ProjectPresetExportMode
    {
        /// <summary>
        /// Přepsání původního .ap souboru.
        /// </summary>
        OverwriteOriginalAp,

        /// <summary>
        /// Přepsání specifického souboru.
        /// </summary>
        OverwriteSpecifiedAp,

        /// <summary>
        /// Export preset dat do nového souboru.
        /// </summary>
        AddNewAp,
    }
}
