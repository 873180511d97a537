/*
 * Each value is a distinct power of two, so several combine by bitwise OR; None and Trial alias
 * NONE and TRIAL.
 */
namespace Aura2.LM.Enums
{
    public enum EditionFlag
    {
        NONE = 0,
        OPEN_FREE = 1,
        DEVELOPER = 2,
        DISTRIBUTOR = 4,
        LEGACY = 8,
        TRIAL = 16,
        None = NONE,
        Trial = TRIAL,
        PrintPreview = 32,
        NoWatermark = 64,
        SmokeRings = 128,
        Xhwm = 256
    }
}
