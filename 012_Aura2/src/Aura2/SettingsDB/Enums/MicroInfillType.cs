namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Pattern of the micro infill. Any value other than Sparse is filled with bridge lines.
    /// </summary>
    public enum MicroInfillType
    {
        Sparse
    }
}
