namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// The setting is limited to RANDOM through SPECIFIED and defaults to RANDOM.
    /// </summary>
    public enum SeamStartPositionType
    {
        RANDOM,
        SPECIFIED,
        Random,
        Fixed
    }
}
