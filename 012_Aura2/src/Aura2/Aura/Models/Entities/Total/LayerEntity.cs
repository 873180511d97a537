/*
 * Bit flags for the entities a layer holds. Each member is one bit, so values combine with bitwise
 * OR and NONE means empty.
 */
using System;

namespace Aura2.Aura.Models.Entities.Total
{
    [Flags]
    public enum LayerEntity
    {
        NONE = 0,
        INSET0 = 1 << 0,     // 0x0001 = 1
        INSET_XP = 1 << 1,     // 0x0002 = 2
        FIBER = 1 << 2,     // 0x0004 = 4
        INFILL_P = 1 << 3,     // 0x0008 = 8
        SUPPORT_THICK = 1 << 4,     // 0x0010 = 16
        MACRO = 1 << 5     // 0x0020 = 32
    }
}
