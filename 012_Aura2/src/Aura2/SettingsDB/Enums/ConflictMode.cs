namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// How an imported setting that conflicts with a stored one is resolved.
    /// </summary>
    public enum ConflictMode
    {
        UseDb,
        Overwrite,
        Override,
        Branch,
        Clone
    }
}
