namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Pattern of the solid infill and skins. The skin pattern settings are limited to 0 to 4,
    /// Line through Trihoneycomb. RowFillVolumetric and the three members after it are selected by
    /// their offset from RowFillVolumetric, so their order is kept.
    /// </summary>
    public enum SolidInfillType
    {
        Line,
        Rectilinear,
        Concentric,
        TriangularVertInterleaved,
        Trihoneycomb,
        None,
        Default,
        InfGA,
        InfAnglesLinear,
        ConcentricRings,
        ConcentricGeometry,
        Extrude,
        LINE,
        ZIGZAG,
        CONCENTRIC,
        RowFillVolumetric,
        HILBERTCURVE,
        ARCHIMEDEANCHORDS,
        OCTAGRAMSPIRAL
    }
}
