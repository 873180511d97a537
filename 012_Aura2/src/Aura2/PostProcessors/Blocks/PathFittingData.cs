
namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// One fitted run of points, given as an inclusive index range plus how it is driven.
/// </summary>
public class PathFittingData
{
    public int StartPointIndex { get; set; }
    public int EndPointIndex { get; set; }
    public EMovePathType PathType { get; set; }
    /// <summary>
    /// Holds a default ArcSegment for Line runs.
    /// </summary>
    public ArcSegment ArcData { get; set; }

    // The names the arc emission planner reads the fitted range and arc under.
    public int SegmentsStart => StartPointIndex;
    public int SegmentsEnd => EndPointIndex;
    public ArcSegment ArcSegment => ArcData;

    public PathFittingData(int start, int end, EMovePathType type, ArcSegment arc)
    {
        StartPointIndex = start;
        EndPointIndex = end;
        PathType = type;
        ArcData = arc;
    }
}
