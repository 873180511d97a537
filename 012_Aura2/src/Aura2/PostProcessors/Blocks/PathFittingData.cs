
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

    public PathFittingData(int start, int end, EMovePathType type, ArcSegment arc)
    {
        StartPointIndex = start;
        EndPointIndex = end;
        PathType = type;
        ArcData = arc;
    }
}
