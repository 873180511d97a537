namespace Aura2.SettingsDB
{
    /// <summary>
    /// The print roles that the settings side sizes and counts (SessionSet.EntitySizes, SlotData,
    /// the block builders). A role that has a counterpart in Aura2.Aura.Models.Enums.EntityType keeps
    /// that member's value, because callers cast one enum to the other by underlying value; roles
    /// with no counterpart take bits above the 32 that the other enum uses.
    /// </summary>
    public enum EntityType : long
    {
        Inset0 = 1L << 0,
        MicroInfill = 1L << 1,
        Inset = 1L << 2,
        InsetX = Inset,
        InfillSolid = 1L << 3,
        Solid = InfillSolid,
        InfillCellular = 1L << 4,
        InsetFiber = 1L << 5,
        FiberX = InsetFiber,
        InfillFiber = 1L << 6,
        Fiber = InfillFiber,
        SupportThin = 1L << 7,
        SupportThick = 1L << 8,
        SupportInterface = 1L << 9,
        Skirt = 1L << 10,
        Brim = 1L << 11,
        WipeTower = 1L << 12,
        OverhangMicroInfill = 1L << 13,
        OverhangSolid = 1L << 14,
        FiberPreparation = 1L << 15,
        Seam = 1L << 16,
        Top = 1L << 17,
        TopMost = 1L << 18,
        TopIntermediate = 1L << 19,
        Bottom = 1L << 20,
        BottomMost = 1L << 21,
        BottomIntermediate = 1L << 22,
        Bridge = 1L << 23,
        Overhang = 1L << 24,
        Gap = 1L << 25,
        SupportTransition = 1L << 26,
        Support = 1L << 30,

        Infill = 1L << 32,
        Raft = 1L << 33,
        Ironing = 1L << 34,
        InfillFiberCellular = 1L << 35,
        SupportBase = 1L << 36,
        Travel = 1L << 37,
        Retract = 1L << 38,
        InfillTransition = 1L << 39,
        Wipe = 1L << 40,
        InfillCombinationSpecial = 1L << 41,
        Combing = 1L << 42,
        Body = 1L << 43,
        Gyroid = 1L << 44,
        InfillNarrow = 1L << 45,
        InfillWide = 1L << 46,
        LineWide = 1L << 47,

        // The names the time accounting (TimeConsumption) gives the same roles.
        InsetXP = Inset,
        InsetXF = InsetFiber,
        InfillSolidPlastic = InfillSolid,
        InfillCellularPlastic = InfillCellular,
        InfillComposite = InfillFiber,
        OverhangSolidInfill = OverhangSolid,
        TopSolidInfillPlastic = Top,
        TopSolidInfillPlasticTopMost = TopMost,
        TopSolidInfillPlasticIntermediate = TopIntermediate,
        BottomSolidInfillPlastic = Bottom,
        BottomSolidInfillPlasticBottomMost = BottomMost,
        BottomSolidInfillPlasticIntermediate = BottomIntermediate,
        BridgeSolidInfillPlastic = Bridge,
        OverhangInfillPlastic = Overhang,
        GapInfill = Gap
    }
}
