namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// Default value is TopMost. The declared order gives each role its underlying value.
    /// </summary>
    public enum FillSurfaceRole
    {
        TopMost,
        TopIntermediate,
        Bridge,
        BottomMost,
        BottomIntermediate,
        Overhang,
        FiberInfill,
        UnifiedOrdinary,
        Sparse,

        // The same roles under the names the skin and infill pieces use.
        TopMostSkin = TopMost,
        TopIntermediateSkin = TopIntermediate,
        BottomMostSkin = BottomMost,
        BottomIntermediateSkin = BottomIntermediate,
        OverhangInfill = Overhang,
        BridgeSolidInfill = Bridge
    }
}
