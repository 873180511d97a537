namespace Aura2.Localization
{
    /// <summary>
    /// The localized strings the engine's limits read as defaults (PlasticLimits); the resource
    /// file itself is not in this repository, so each entry holds the text its key names.
    /// </summary>
    public static class Resources
    {
        public static string New_Plastic => "New Plastic";

        public static string type => "type";

        public static string none => "none";
    }
}
