/*
 * Combinable bit flags for kinds of layer content; NONE means no kind.
 */
using System;

namespace Aura2.Slicer
{
    [Flags]
    public enum LayerEntity
    {
        NONE = 0,
        INSET0 = 1 << 0,
        INSET_XP = 1 << 1,
        FIBER = 1 << 2,
        INFILL_P = 1 << 3,
        SUPPORT_THICK = 1 << 4,
        MACRO = 1 << 5,
    }
}
