namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// The setting is limited to RANDOM through SPECIFIED and defaults to RANDOM.
    /// </summary>
    public enum SeamDistributionPositionType
    {
        RANDOM,
        SPECIFIED,
        Random,
        Fixed
    }
}
