namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// The line patterns GenerateNonCrossingSparseMultiLine draws (the cellular producers pick
    /// one each).
    /// </summary>
    public enum SparseMultiLinePattern
    {
        Grid,
        Triangles,
        TriHexagon,
        ConcentricGrid,
        ConcentricInside
    }
}
