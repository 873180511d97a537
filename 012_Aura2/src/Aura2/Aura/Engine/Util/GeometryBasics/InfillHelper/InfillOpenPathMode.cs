namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// How open paths are clipped: along each source path in its own order, or in the order the
    /// clipper's open solution gives.
    /// </summary>
    public enum InfillOpenPathMode
    {
        PreserveSourceTraversal,
        ClipperOpenSolution,
        /// <summary>Open lines clipped by closed outlines, each kept in its own order.</summary>
        OpenForClosed = PreserveSourceTraversal,
        Keep = PreserveSourceTraversal,
    }
}
