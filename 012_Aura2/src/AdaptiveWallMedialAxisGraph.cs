/*
 * Defines the plain data objects that wall track planning passes between its steps. Tracks
 * (WallTrack2) and cells (WallCell) point at each other through Cell and Start/End. Cells chain
 * through Previous, Next and Twin, and carry optional width, offset and sample lists.
 * TrackPlanContext owns the shared lists of tracks, cells and edge records together with the
 * planning counters, and TrackLookupBuilder keeps a reference to that context. None of these types
 * contain logic beyond construction defaults, so any rule linking their fields must be kept by the
 * code that fills them.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;

/// <summary>
/// A track whose Id, LayerIndex and Anchor are fixed by an object initializer, while its ordering,
/// side, weight, layout, pin flag and cell can change later.
/// </summary>
internal sealed class WallTrack2
{
    private readonly long _id;
    private readonly int _layerIndex;
    private readonly ScaledPoint _anchor;
    /// <summary>
    /// The constructor sets _sortKey and _sideIndex to -1 rather than the default 0, so an
    /// unassigned track reads as -1 until a caller sets these fields.
    /// </summary>
    private long _sortKey;
    private int _sideIndex;
    private double _weight;
    /// <summary>
    /// Stays null until a layout is assigned, so readers must check for null before using it.
    /// </summary>
    private LayoutResult? _layout;
    private bool _isPinned;
    /// <summary>
    /// The back-reference to the owning cell is a plain setter, and WallCell.Start/End are set
    /// separately, so changing one side does not update the other.
    /// </summary>
    private WallCell? _cell;

    internal long Id
    {
        get => _id;
        init => _id = value;
    }

    public int LayerIndex
    {
        get => _layerIndex;
        init => _layerIndex = value;
    }

    public ScaledPoint Anchor
    {
        get => _anchor;
        init => _anchor = value;
    }

    public long SortKey
    {
        get => _sortKey;
        set => _sortKey = value;
    }

    public int SideIndex
    {
        get => _sideIndex;
        set => _sideIndex = value;
    }

    public double Weight
    {
        get => _weight;
        set => _weight = value;
    }

    public LayoutResult? Layout
    {
        get => _layout;
        set => _layout = value;
    }

    public bool IsPinned
    {
        get => _isPinned;
        set => _isPinned = value;
    }

    public WallCell? Cell
    {
        get => _cell;
        set => _cell = value;
    }

    public WallTrack2()
    {
        // The constructor runs before any init accessor, so an Id given in an object initializer
        // replaces this value.
        _id = ConstantProvider.GetConstant(0);
        _sortKey = -1L;
        _sideIndex = -1;
        // Pinned starts true only when the provider returns a nonzero value for key 0.
        _isPinned = ConstantProvider.GetConstant(0) != 0;
    }
}

/// <summary>
/// Pairs a track layout, fixed at creation, with start and end offsets and a closed flag that can
/// still be changed afterwards.
/// </summary>
internal sealed class LayoutResult
{
    private readonly AdaptiveWallTrackLayout? _trackLayout;
    private long _startOffset;
    private long _endOffset;
    private bool _isClosed;

    public AdaptiveWallTrackLayout? TrackLayout
    {
        get => _trackLayout;
        init => _trackLayout = value;
    }

    public long StartOffset
    {
        get => _startOffset;
        set => _startOffset = value;
    }

    public long EndOffset
    {
        get => _endOffset;
        set => _endOffset = value;
    }

    public bool IsClosed
    {
        get => _isClosed;
        set => _isClosed = value;
    }
}

/// <summary>
/// A width entry that cannot change after its object initializer finishes.
/// </summary>
internal sealed class WidthRecord
{
    private readonly long _width;
    private readonly int _count;
    private readonly long _offset;

    public long Width
    {
        get => _width;
        init => _width = value;
    }

    public int Count
    {
        get => _count;
        init => _count = value;
    }

    public long Offset
    {
        get => _offset;
        init => _offset = value;
    }
}

/// <summary>
/// A length entry with an index and an outer or inner flag, immutable after initialization.
/// </summary>
internal sealed class OffsetRecord
{
    private readonly long _lengthUM;
    private readonly int _index;
    private readonly bool _isOuter;

    public long LengthUM
    {
        get => _lengthUM;
        init => _lengthUM = value;
    }

    public int Index
    {
        get => _index;
        init => _index = value;
    }

    public bool IsOuter
    {
        get => _isOuter;
        init => _isOuter = value;
    }
}

internal sealed class VariableWidthSample
{
    /// <summary>
    /// This field initializer runs before init accessors, so a Timestamp set in an object
    /// initializer overrides it.
    /// </summary>
    private readonly long _timestamp = ConstantProvider.GetConstant(0);
    private readonly int _order;
    private readonly AdaptiveWallVariableWidthPoint _point;
    private readonly int _rank;

    internal long Timestamp
    {
        get => _timestamp;
        init => _timestamp = value;
    }

    public int Order
    {
        get => _order;
        init => _order = value;
    }

    public AdaptiveWallVariableWidthPoint Point
    {
        get => _point;
        init => _point = value;
    }

    public int Rank
    {
        get => _rank;
        init => _rank = value;
    }
}

/// <summary>
/// A cell with a fixed vertex, source edge and boundary site, linked to neighbours through
/// Previous, Next and Twin. These links are plain setters, so a caller must set both directions
/// itself to keep the chain consistent.
/// </summary>
internal sealed class WallCell
{
    private readonly int _degree;
    private WallTrack2? _start;
    private WallTrack2? _end;
    private WallCell? _previous;
    private WallCell? _next;
    private WallCell? _twin;
    private readonly Vertex _vertex;
    private readonly Edge _sourceEdge;
    private readonly AdaptiveWallBoundarySite _boundarySite;
    /// <summary>
    /// Nullable so that "not yet decided" (null) stays distinct from a definite false.
    /// </summary>
    private bool? _isInterior;
    /// <summary>
    /// The three per-cell lists stay null until assigned, so code that iterates them must handle
    /// null as well as empty.
    /// </summary>
    private List<WidthRecord>? _widths;
    private List<OffsetRecord>? _offsets;
    private List<VariableWidthSample>? _samples;
    private bool _isMarked;

    public int Degree
    {
        get => _degree;
        init => _degree = value;
    }

    public WallTrack2? Start
    {
        get => _start;
        set => _start = value;
    }

    public WallTrack2? End
    {
        get => _end;
        set => _end = value;
    }

    public WallCell? Previous
    {
        get => _previous;
        set => _previous = value;
    }

    public WallCell? Next
    {
        get => _next;
        set => _next = value;
    }

    public WallCell? Twin
    {
        get => _twin;
        set => _twin = value;
    }

    public Vertex Vertex
    {
        get => _vertex;
        init => _vertex = value;
    }

    public Edge SourceEdge
    {
        get => _sourceEdge;
        init => _sourceEdge = value;
    }

    public AdaptiveWallBoundarySite BoundarySite
    {
        get => _boundarySite;
        init => _boundarySite = value;
    }

    public bool? IsInterior
    {
        get => _isInterior;
        set => _isInterior = value;
    }

    public List<WidthRecord>? Widths
    {
        get => _widths;
        set => _widths = value;
    }

    public List<OffsetRecord>? Offsets
    {
        get => _offsets;
        set => _offsets = value;
    }

    public List<VariableWidthSample>? Samples
    {
        get => _samples;
        set => _samples = value;
    }

    public bool IsMarked
    {
        get => _isMarked;
        set => _isMarked = value;
    }

    public WallCell()
    {
        // Marked starts true only when the provider returns nonzero for key 0, following the same
        // pattern as WallTrack2.IsPinned.
        _isMarked = ConstantProvider.GetConstant(0) != 0;
    }
}

/// <summary>
/// A fixed edge record with two endpoints, size, orientation and left/right boundary sites.
/// </summary>
internal sealed class WallEdgeRecord
{
    private readonly ScaledPoint _startPoint;
    private readonly ScaledPoint _endPoint;
    private readonly long _widthUM;
    private readonly long _heightUM;
    private readonly bool _isHorizontal;
    private readonly AdaptiveWallBoundarySite _leftSite;
    private readonly AdaptiveWallBoundarySite _rightSite;
    /// <summary>
    /// The four index fields default to -1 through field initializers, so any index left out of the
    /// object initializer reads as -1, not 0.
    /// </summary>
    private readonly int _leftIndex = -1;
    private readonly int _rightIndex = -1;
    private readonly int _startIndex = -1;
    private readonly int _endIndex = -1;

    public ScaledPoint StartPoint
    {
        get => _startPoint;
        init => _startPoint = value;
    }

    public ScaledPoint EndPoint
    {
        get => _endPoint;
        init => _endPoint = value;
    }

    public long WidthUM
    {
        get => _widthUM;
        init => _widthUM = value;
    }

    public long HeightUM
    {
        get => _heightUM;
        init => _heightUM = value;
    }

    public bool IsHorizontal
    {
        get => _isHorizontal;
        init => _isHorizontal = value;
    }

    public AdaptiveWallBoundarySite LeftSite
    {
        get => _leftSite;
        init => _leftSite = value;
    }

    public AdaptiveWallBoundarySite RightSite
    {
        get => _rightSite;
        init => _rightSite = value;
    }

    public int LeftIndex
    {
        get => _leftIndex;
        init => _leftIndex = value;
    }

    public int RightIndex
    {
        get => _rightIndex;
        init => _rightIndex = value;
    }

    public int StartIndex
    {
        get => _startIndex;
        init => _startIndex = value;
    }

    public int EndIndex
    {
        get => _endIndex;
        init => _endIndex = value;
    }
}

/// <summary>
/// Shared state for one planning pass. The three list properties are get-only and return the same
/// instance every time, so steps add to and read from one shared list that can never be swapped
/// out.
/// </summary>
internal sealed class TrackPlanContext
{
    /// <summary>
    /// Like VariableWidthSample.Timestamp, this default from the provider is overridden when
    /// TotalThickness is given in an object initializer.
    /// </summary>
    private readonly long _totalThickness = ConstantProvider.GetConstant(0);
    private AdaptiveWallTrackLayoutStrategy _strategy;
    private long _widthBudget;
    private readonly List<WallTrack2> _tracks = new List<WallTrack2>();
    private readonly List<WallCell> _cells = new List<WallCell>();
    private readonly List<WallEdgeRecord> _edges = new List<WallEdgeRecord>();
    /// <summary>
    /// These counters are settable only inside the assembly and begin at 0 until a planning step
    /// writes them.
    /// </summary>
    private int _trackCount;
    private int _phaseCount;
    private int _minTrackCount;
    private int _maxTrackCount;
    private int _stepCount;
    private int _firstIndex;
    private int _lastIndex;

    internal long TotalThickness
    {
        get => _totalThickness;
        init => _totalThickness = value;
    }

    internal AdaptiveWallTrackLayoutStrategy Strategy
    {
        get => _strategy;
        set => _strategy = value;
    }

    internal long WidthBudget
    {
        get => _widthBudget;
        set => _widthBudget = value;
    }

    public List<WallTrack2> Tracks => _tracks;

    public List<WallCell> Cells => _cells;

    public List<WallEdgeRecord> Edges => _edges;

    public int TrackCount
    {
        get => _trackCount;
        internal set => _trackCount = value;
    }

    public int PhaseCount
    {
        get => _phaseCount;
        internal set => _phaseCount = value;
    }

    public int MinTrackCount
    {
        get => _minTrackCount;
        internal set => _minTrackCount = value;
    }

    public int MaxTrackCount
    {
        get => _maxTrackCount;
        internal set => _maxTrackCount = value;
    }

    public int StepCount
    {
        get => _stepCount;
        internal set => _stepCount = value;
    }

    public int FirstIndex
    {
        get => _firstIndex;
        internal set => _firstIndex = value;
    }

    public int LastIndex
    {
        get => _lastIndex;
        internal set => _lastIndex = value;
    }
}

internal sealed class LayoutParameters
{
    private readonly int _count;
    private readonly double _ratio;
    /// <summary>
    /// A null Limit is distinct from a limit of 0.
    /// </summary>
    private readonly long? _limit;
    private readonly int _margin;
    private readonly double _scale;

    public int Count
    {
        get => _count;
        init => _count = value;
    }

    public double Ratio
    {
        get => _ratio;
        init => _ratio = value;
    }

    public long? Limit
    {
        get => _limit;
        init => _limit = value;
    }

    public int Margin
    {
        get => _margin;
        init => _margin = value;
    }

    public double Scale
    {
        get => _scale;
        init => _scale = value;
    }
}

internal static class WallGeometryHelpers
{
    /// <summary>
    /// Compile-time constants, so any change requires rebuilding everything that uses them.
    /// </summary>
    private const long ExtraDiscretizationDisToIgnoreJunctionEnd = 20L;
    private const long MinJunctionEndLocalWidthUM = 5L;

    /// <summary>
    /// Keeps the context by reference rather than copying its lists, so tracks added to the context
    /// later are visible through _context. The index dictionary starts empty.
    /// </summary>
    internal sealed class TrackLookupBuilder
    {
        private readonly TrackPlanContext _context;
        private readonly Dictionary<int, WallTrack2> _tracksByIndex = new();

        public TrackLookupBuilder(TrackPlanContext context)
        {
            _context = context;
        }
    }
}
