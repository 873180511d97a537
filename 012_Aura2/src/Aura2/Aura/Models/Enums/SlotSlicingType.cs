namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Order gives the stored values, PLASTIC 0 and COMPOSITE 1.
    /// </summary>
    public enum SlotSlicingType
    {
        PLASTIC,    // 0 - стандартный экструдер
        COMPOSITE,       // 1 - экструдер для непрерывного волокна
        // The names SlotData and its callers use for the same slot kinds.
        Plastic = PLASTIC,
        Composite = COMPOSITE,
        // The names the post-processors use: one feeder or two.
        SINGLE = PLASTIC,
        DUAL = COMPOSITE
    }
}
