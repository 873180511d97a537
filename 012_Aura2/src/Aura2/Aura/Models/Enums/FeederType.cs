namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Order gives the stored values, PLASTIC 0 and FIBER 1.
    /// </summary>
    public enum FeederType
    {
        PLASTIC,    // 0 - стандартный экструдер
        FIBER,       // 1 - экструдер для непрерывного волокна
        // The names SlotData uses for the same feeders.
        Plastic = PLASTIC,
        Fiber = FIBER,
        // The names the post-processors use: the first and second feeder of a slot.
        FEEDER_TYPE_FIRST = PLASTIC,
        FEEDER_TYPE_SECOND = FIBER,
        Bowden = PLASTIC,
        Direct = FIBER
    }
}
