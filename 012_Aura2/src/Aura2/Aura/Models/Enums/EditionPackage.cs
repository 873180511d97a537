/*
 * Package bits NEAT, EXT and OPEN combine as flags; NONE is zero.
 */
using System;

namespace Aura2.Aura.Models.Enums
{
    [Flags]
    public enum EditionPackage
    {
        NONE = 0,
        NEAT = 1 << 0,
        EXT = 1 << 1,
        OPEN = 1 << 2
    }
}
