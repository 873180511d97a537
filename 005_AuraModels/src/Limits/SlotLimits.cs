/*
 * Slot defaults and bounds: Index defaults to 0 within 0 to 256, and Type defaults to
 * SlotType.None, each tagged with an Edition.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
    public class SlotLimits
    {
        public ValueInfoLimit<int> Index { get; set; } = new(Edition.AP4845, 0, 0, 256);
        public ValueInfo<SlotType> Type { get; set; } = new(Edition.HF50, SlotType.None);
    }
}
