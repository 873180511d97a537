namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// The layout a producer names for its non-crossing multi-line sparse infill
    /// (GenerateNonCrossingSparseMultiLine builds the grid, triangle and tri-hexagon layouts).
    /// </summary>
    public enum SparseMultiLinePattern
    {
        Grid,
        Triangles,
        TriHexagon,
        ConcentricGrid,
        ConcentricInside,
    }
}
