/*
 * Holds the result of laying out tracks across a wall: per-track widths, center offsets and
 * contour marker offsets, plus the overall thickness and flags. TrackCount and TotalWidthUM are
 * derived from WidthsUM on every read. Only AppliedPhases can change after initialization, and
 * only from inside the assembly.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed class AdaptiveWallTrackLayout
{
    private readonly List<long> _widthsUM = new List<long>();
    private readonly List<double> _centerOffsetsUM = new List<double>();
    private readonly List<double> _wallContourMarkerOffsetsUM = new List<double>();
    private readonly long _totalThicknessUM;
    private readonly int _topologyTrackCount;
    private readonly long _uncoveredInteriorWidthUM;
    private readonly bool _isLimited;
    private readonly bool _isWidenedSingleTrack;
    private AdaptiveWallTrackLayoutPhases _appliedPhases;

    /// <summary>
    /// Counts only WidthsUM, so it matches the other two lists only if the producer keeps them the
    /// same length.
    /// </summary>
    public int TrackCount => WidthsUM.Count;

    public long TotalThicknessUM
    {
        get => _totalThicknessUM;
        init => _totalThicknessUM = value;
    }

    public int TopologyTrackCount
    {
        get => _topologyTrackCount;
        init => _topologyTrackCount = value;
    }

    /// <summary>
    /// An init assignment replaces the default empty list, and the list stays mutable, so later Add
    /// calls change TrackCount and TotalWidthUM.
    /// </summary>
    public List<long> WidthsUM
    {
        get => _widthsUM;
        init => _widthsUM = value;
    }

    public List<double> CenterOffsetsUM
    {
        get => _centerOffsetsUM;
        init => _centerOffsetsUM = value;
    }

    public List<double> WallContourMarkerOffsetsUM
    {
        get => _wallContourMarkerOffsetsUM;
        init => _wallContourMarkerOffsetsUM = value;
    }

    public long UncoveredInteriorWidthUM
    {
        get => _uncoveredInteriorWidthUM;
        init => _uncoveredInteriorWidthUM = value;
    }

    public bool IsLimited
    {
        get => _isLimited;
        init => _isLimited = value;
    }

    public bool IsWidenedSingleTrack
    {
        get => _isWidenedSingleTrack;
        init => _isWidenedSingleTrack = value;
    }

    public AdaptiveWallTrackLayoutPhases AppliedPhases
    {
        get => _appliedPhases;
        internal set => _appliedPhases = value;
    }

    /// <summary>
    /// Recomputed on each read: widths 400, 450 and 400 give 1250, and an empty list gives 0. LINQ
    /// Sum over long is checked and throws OverflowException on overflow.
    /// </summary>
    public long TotalWidthUM => WidthsUM.Sum();
}
