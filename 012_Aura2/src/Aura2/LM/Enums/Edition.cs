using System;

namespace Aura2.LM.Enums
{
    /// <summary>
    /// Bit values allow editions to be combined. NONE is 0, the empty set.
    /// </summary>
    [Flags]
    public enum Edition
    {
        NONE = 0,
        NEAT = 1,
        EXT = 2,
        OPEN = 4
    }
}
