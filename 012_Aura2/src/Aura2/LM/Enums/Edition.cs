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
        OPEN = 4,
        // Licence names of the same editions, as the licence manager sets them.
        None = NONE,
        Basic = NEAT,
        WorkplaceBased = EXT,
        MachineBased = OPEN,
        MachineAndWorkplace = WorkplaceBased | MachineBased,
        FormForging = 8,
        // The desktop application's own edition: a bit of its own, so it passes no check made
        // for another edition.
        AURAONE = 16
    }
}
