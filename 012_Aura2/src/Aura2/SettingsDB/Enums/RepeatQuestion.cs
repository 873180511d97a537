namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Whether the question is asked again.
    /// </summary>
    public enum RepeatQuestion
    {
        Not
    }
}
