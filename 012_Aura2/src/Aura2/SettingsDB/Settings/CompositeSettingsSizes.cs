using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Settings;

/// <summary>
/// The size readings that the engine takes from a composite material. They are extension
/// properties so that the settings' reflection over their own properties never meets them.
/// </summary>
public static class CompositeSettingsSizes
{
    extension(CompositeSettings composite)
    {
        /// <summary>
        /// The height of the first layers, stored as FirstLayersHeight.
        /// </summary>
        public ValueMaxMin<double> FirstLayerHeight => composite.FirstLayersHeight;

        /// <summary>
        /// The cell size of the combined infill; no caller shows which setting it comes from.
        /// </summary>
        public ValueMaxMin<double> NewCellSize => throw HiddenMember.Of("CompositeSettings.NewCellSize");
    }
}
