namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Any is used where either extruder slot may be used.
    /// </summary>
    public enum SlotType
    {
        Plastic,    // 0 - стандартный экструдер
        Composite,       // 1 - экструдер для непрерывного волокна
        Any,       // 2 - любой экструдер
        None,
        // The standard (plastic) extruder slot, as SlotLimits names it.
        CLASSIC = Plastic
    }
}
