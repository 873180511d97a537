namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Fill of the normal support part of a hybrid tree support.
    /// </summary>
    public enum TreeSupportHybridNormalInfillType
    {
        LINE
    }
}
