/*
 * Settings folder kinds as bit flags. For example, USER | PLASTIC gives 6, and HasFlag tests each
 * bit.
 */
using System;

namespace Aura2.Settings
{
    [Flags]
    public enum Folders
    {
        DEFAULT = 1,
        USER = 2,
        PLASTIC = 4,
        FIBERS = 8,
        MATERIALS = 16,
        PRINTERS = 32,
        PROFILES = 64,
        SESSIONS = 128,
    }
}
