using System;

namespace Aura2.Aura.Models.Enums
{
    // Flags
    [Flags]
    public enum Edition
    {
        NONE = 0,
        NEAT = 1 << 0,
        EXT = 1 << 1,
        OPEN = 1 << 2
    }
}
