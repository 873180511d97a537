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
        Sparse
    }
}
