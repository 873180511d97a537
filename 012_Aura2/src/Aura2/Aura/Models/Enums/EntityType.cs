using System;

namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Bit flags, so a path may carry several kinds, e.g. INSET0 | SEAM = 0x10001.
    /// </summary>
    [Flags]
    public enum EntityType
    {
        NONE = 0,
        INSET0 = 1 << 0,     // 0x0001
        MICRO_INFILL_P = 1 << 1,     // 0x0002
        INSET_XP = 1 << 2,     // 0x0004
        INFILL_SOLID_P = 1 << 3,     // 0x0008
        INFILL_CELLULAR_P = 1 << 4,     // 0x0010
        INSET_XF = 1 << 5,     // 0x0020
        INFILL_FIBER = 1 << 6,     // 0x0040
        SUPPORT_THIN = 1 << 7,     // 0x0080
        SUPPORT_THICK = 1 << 8,     // 0x0100
        SUPPORT_INTERFACE = 1 << 9,     // 0x0200
        SKIRT = 1 << 10,    // 0x0400
        BRIM = 1 << 11,    // 0x0800
        WIPE_TOWER = 1 << 12,    // 0x1000
        OVERHANG_MICRO_INFILL = 1 << 13,    // 0x2000
        OVERHANG_SOLID_INFILL = 1 << 14,    // 0x4000
        FIBER_PREPARATION = 1 << 15,    // 0x8000

        // Расширенная маркировка для солидных слоёв
        SEAM = 1 << 16,    // 0x10000

        // Основные типы сплошных слоёв (направления)
        INFILL_SOLID_P_TOP = 1 << 17,    // 0x20000
        INFILL_SOLID_P_TOP_MOST = 1 << 18,    // 0x40000
        INFILL_SOLID_P_TOP_INTERMEDIATE = 1 << 19,    // 0x80000
        INFILL_SOLID_P_BOTTOM = 1 << 20,    // 0x100000
        INFILL_SOLID_P_BOTTOM_MOST = 1 << 21,    // 0x200000
        INFILL_SOLID_P_BOTTOM_INTERMEDIATE = 1 << 22,    // 0x400000
        BRIDGE_SOLID_INFILL = 1 << 23,    // 0x800000
        OVERHANG_INFILL = 1 << 24,    // 0x1000000
        GAP_INFILL = 1 << 25,    // 0x2000000
        /// <summary>
        /// Bit 30 is the highest used; the next bit would be the sign bit of the int.
        /// </summary>
        SUPPORT_TRANSITION = 1 << 26,   // 0x4000000
        Inset0PSolid = 1 << 27,
        Inset0PCellular = 1 << 28,
        Inset0PSupport = 1 << 29,
        SupportP = 1 << 30,

        // The names the consumption accounting (EntityConsumption) uses for the same flags.
        External0 = INSET0,
        Internal0 = INSET_XP,
        Gap = GAP_INFILL,
        InfillXP = MICRO_INFILL_P,
        Infill = INFILL_SOLID_P,
        TopSolid = INFILL_SOLID_P_TOP,
        TopMostSolid = INFILL_SOLID_P_TOP_MOST,
        TopIntermediateSolid = INFILL_SOLID_P_TOP_INTERMEDIATE,
        BottomSolid = INFILL_SOLID_P_BOTTOM,
        BottomMostSolid = INFILL_SOLID_P_BOTTOM_MOST,
        BottomIntermediateSolid = INFILL_SOLID_P_BOTTOM_INTERMEDIATE,
        BridgeSkin = BRIDGE_SOLID_INFILL,
        OverhangInfill = OVERHANG_INFILL,
        InfillComposite = INFILL_FIBER,
        InfillXF = INFILL_CELLULAR_P,
        InternalXF0 = INSET_XF,
        SupportThin = SUPPORT_THIN,
        SupportThick = SUPPORT_THICK,
        SupportInterface = SUPPORT_INTERFACE,
        SupportTransition = SUPPORT_TRANSITION,
        Skirt = SKIRT,
        Brim = BRIM,
        WipeTower = WIPE_TOWER,
        OverhangInfillFibers = OVERHANG_MICRO_INFILL,
        OverhangInfillFibersSolid = OVERHANG_SOLID_INFILL,
        FiberPreparation = FIBER_PREPARATION,

        // The section kinds PostProcessorMarlin writes markers for. Nothing in the engine makes them;
        // they sit above every flag (bit 31 set) and are told apart by the low bits.
        PREMELT_MODEL = unchecked((int)0x80000000) | 1,
        OUTPUT_MODEL = unchecked((int)0x80000000) | 2,
        SUPPORT = unchecked((int)0x80000000) | 3,
        TOUCH = unchecked((int)0x80000000) | 4,
        BRIM_RAFT = unchecked((int)0x80000000) | 5,
        FILL_PAH = unchecked((int)0x80000000) | 6,
        CLAMPING_PAH = unchecked((int)0x80000000) | 7,
        PATCH_PAH = unchecked((int)0x80000000) | 8,
        HALF_PATCH_PAH = unchecked((int)0x80000000) | 9,
        AFTER_FILL_PAH = unchecked((int)0x80000000) | 10,
        FINE_PAH = unchecked((int)0x80000000) | 11,
        ARCMOVE_PAH = unchecked((int)0x80000000) | 12,
        DETACH_PAH = unchecked((int)0x80000000) | 13,
        CLEAR_TRANSPARENT = unchecked((int)0x80000000) | 14,
        MIDDLE_TRANSPARENT = unchecked((int)0x80000000) | 15,
        FULL_FILL_PAH = unchecked((int)0x80000000) | 16,
        FILL_CIP = unchecked((int)0x80000000) | 17,
        CLAMPING_CIP = unchecked((int)0x80000000) | 18,
        PATCH_CIP = unchecked((int)0x80000000) | 19,
        HALF_PATCH_CIP = unchecked((int)0x80000000) | 20,
        AFTER_FILL_CIP = unchecked((int)0x80000000) | 21,
        FINE_CIP = unchecked((int)0x80000000) | 22,
        ARCMOVE_CIP = unchecked((int)0x80000000) | 23,
        DETACH_CIP = unchecked((int)0x80000000) | 24,
        CLEAR_TRANSPARENT_CIP = unchecked((int)0x80000000) | 25,
        MIDDLE_TRANSPARENT_CIP = unchecked((int)0x80000000) | 26,

        // The names PostProcessorProm writes section markers for: those with an engine flag share it,
        // the others sit with the Marlin kinds above every flag.
        Shell = INSET0,
        Boundary = INSET_XP,
        HorizontalSolid = INFILL_SOLID_P_TOP,
        AdhesionBrim = BRIM,
        AdhesionSkirt = SKIRT,
        Support = SupportP,
        PrimeTower = WIPE_TOWER,
        Composite = INSET_XF,
        CompositeInfill = INFILL_FIBER,
        Seam = SEAM,
        Overhang = OVERHANG_INFILL,
        Bridge = BRIDGE_SOLID_INFILL,
        Undefined = NONE,
        VerticalTravel = unchecked((int)0x80000000) | 27,
        Collide = unchecked((int)0x80000000) | 28,
        AdhesionLayer = unchecked((int)0x80000000) | 29,
        Raft = unchecked((int)0x80000000) | 30,
        Travel = unchecked((int)0x80000000) | 31,
        Ironing = unchecked((int)0x80000000) | 32,
        Wipe = unchecked((int)0x80000000) | 33,
        Retraction = unchecked((int)0x80000000) | 34,
        Perimeter = unchecked((int)0x80000000) | 35,
        Marker = unchecked((int)0x80000000) | 36,
        ExtrudeSpot = unchecked((int)0x80000000) | 37
    }


}
