using System;

namespace Aura2.LM.Enums
{
    /// <summary>
    /// Same bit values as Edition, so conversions by value line up.
    /// </summary>
    [Flags]
    public enum EditionPackage
    {
        NONE = 0,
        NEAT = 1,
        EXT = 2,
        OPEN = 4,
        // Licence names of the same packages, as the licence manager sets them.
        None = NONE,
        Basic = NEAT,
        Workplace = EXT,
        MachineBased = OPEN,
        MachineAndWorkplace = Workplace | MachineBased,
        FormForging = 8
    }
}
