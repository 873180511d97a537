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
        OPEN = 1 << 2,
        Universal = 1 << 3,
        Diagnostic = 1 << 4,
        All = 1 << 5,
        Common = 1 << 6,
        Advanced = 1 << 7,
        P = 1 << 8,
        C = 1 << 9,
        F = 1 << 10,
        Experimental = 1 << 11,
        MultiMaterial = 1 << 12,
        Professional = 1 << 13,
        AP4845 = 1 << 14,
        HF50 = 1 << 15,
        // The edition a printer record carries (Printer.Create).
        Printer = 1 << 16,
        // The tier names the material and slot limits gate their values on (PlasticLimits,
        // SlotLimits); the tiers that have no member above get bits of their own.
        PROFESSIONAL = Professional,
        Essential = 1 << 17,
        Industrial = 1 << 18,
        ENTERPRISE = 1 << 19
    }
}
