namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Kind of slot print data: a plastic slot or a fiber and plastic slot.
    /// </summary>
    public enum SlotDataType
    {
        Plastic,
        FiberPlastic
    }
}
