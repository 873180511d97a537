/*
 * Defines the records of a skeletal graph built from Voronoi output: nodes, edges split into twin
 * half-edges, ribs tied to a node and a boundary point, node sectors, quad sides and faces,
 * boundary sites and track-count transitions. The records refer to one another by integer ids, not
 * by object references, so each id is only meaningful against the collection it was assigned in.
 * Many link ids start at -1 and topology flags start at false, and both are filled in later
 * through internal setters. Boundary sites can only be made from a Voronoi cell by FromCell, or
 * copied with scaled coordinates by Translate.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

#pragma warning disable SA1649 // File name should match first type name
public sealed class AdaptiveWallSkeletalNode
{
    public int Id { get; init; }
    public ScaledPoint Point { get; init; }
    public long LocalThicknessUM { get; set; }
    public int TopologyTrackCount { get; internal set; }
    public int TrackCount { get; internal set; }
    public double TransitionRatio { get; internal set; }

    public List<int> EdgeIds { get; } = [];
    public List<int> SourceVertexIds { get; } = [];
    public List<int> IncidentHalfEdgeIds { get; } = [];
    public List<int> SectorIds { get; } = [];

    /// <summary>
    /// Stays -1 until some internal code assigns the node to a component.
    /// </summary>
    public int ComponentId { get; internal set; } = -1;

    public bool IsTopologyValid { get; internal set; } = false;
}

public sealed class AdaptiveWallSkeletalEdge
{
    /// <summary>
    /// SourceBoundarySites hands out this same list, so callers add to the edge's own sources
    /// rather than to a copy.
    /// </summary>
    private readonly List<AdaptiveWallBoundarySite> sourceBoundarySites = [];

    public int Id { get; init; }
    public int StartNodeId { get; init; }
    public int EndNodeId { get; init; }
    public long StartThicknessUM { get; init; }
    public long EndThicknessUM { get; init; }
    public bool IsLinear { get; init; }
    public AdaptiveWallBoundarySite LeftBoundarySite { get; init; }
    public AdaptiveWallBoundarySite RightBoundarySite { get; init; }
    public List<AdaptiveWallBoundarySite> SourceBoundarySites => sourceBoundarySites;
    public bool ReverseBoundaryTracks { get; internal set; } = false;
    /// <summary>
    /// Left and right half-edge ids stay -1 until half-edges are created and linked for this edge.
    /// </summary>
    public int LeftHalfEdgeId { get; internal set; } = -1;
    public int RightHalfEdgeId { get; internal set; } = -1;
    internal int StartRibId { get; init; } = -1;
    internal int EndRibId { get; init; } = -1;
}

public sealed class AdaptiveWallSkeletalHalfEdge
{
    public int Id { get; init; }
    public int SkeletalEdgeId { get; init; }
    public int FromNodeId { get; init; }
    public int ToNodeId { get; init; }
    /// <summary>
    /// The twin is fixed at construction, while the next, previous and around-node links are wired
    /// afterwards and read -1 until then.
    /// </summary>
    public int TwinHalfEdgeId { get; init; }
    public int NextHalfEdgeId { get; internal set; } = -1;
    public int PreviousHalfEdgeId { get; internal set; } = -1;
    public int NextAroundNodeHalfEdgeId { get; internal set; } = -1;
    public int PreviousAroundNodeHalfEdgeId { get; internal set; } = -1;
    public int FromRibId { get; internal set; } = -1;
    public int ToRibId { get; internal set; } = -1;
    public AdaptiveWallBoundarySite BoundarySite { get; init; }
    internal int RibIndex { get; init; } = -1;
}

public sealed class AdaptiveWallSkeletalRib
{
    public int Id { get; init; }
    public int NodeId { get; init; }
    public long SourceSiteId { get; init; }
    public CellSourceCategory SourceCategory { get; init; }
    public ScaledPoint BoundaryPoint { get; init; }
    internal int SourceIndex { get; init; } = -1;
}

public sealed class AdaptiveWallSkeletalQuadSide
{
    public int Id { get; init; }
    public int HalfEdgeId { get; init; }
    public int FromRibId { get; init; }
    public int ToRibId { get; init; }
}

public sealed class AdaptiveWallSkeletalNodeSector
{
    public int Id { get; init; }
    public int NodeId { get; init; }
    public int ClockwiseHalfEdgeId { get; init; }
    public int CounterClockwiseHalfEdgeId { get; init; }
    public int ClockwiseRibId { get; init; }
    public int CounterClockwiseRibId { get; init; }
    public bool IsTerminal { get; init; }
    public bool IsTopologyValid { get; internal set; } = false;
}

public sealed class AdaptiveWallSkeletalQuadFace
{
    public int Id { get; init; }
    public int HalfEdgeId { get; init; }
    public int TwinFaceId { get; init; }
    public int SkeletalEdgeId { get; init; }
    public int FromRibId { get; init; }
    public int ToRibId { get; init; }
    /// <summary>
    /// The sector ids and BoundaryContourIndex default to -1 when an initializer leaves them out.
    /// </summary>
    public int FromNodeSectorId { get; init; } = -1;
    public int ToNodeSectorId { get; init; } = -1;
    public int BoundaryContourIndex { get; init; } = -1;
    public bool IsTopologyValid { get; internal set; } = false;
}

public sealed class AdaptiveWallBoundarySite
{
    /// <summary>
    /// The private constructor leaves FromCell and Translate as the only ways to make a site, and
    /// each sets exactly one of Point or Segment.
    /// </summary>
    private AdaptiveWallBoundarySite() { }

    public ScaledPoint? Point { get; private init; }
    public Segment? Segment { get; private init; }
    public long SourceSiteId { get; private init; }
    public CellSourceCategory SourceCategory { get; private init; }
    public int BoundaryContourIndex { get; private init; } = -1;
    public int BoundarySegmentIndex { get; private init; } = -1;
    public int SecondaryBoundarySegmentIndex { get; private init; } = -1;

    public static AdaptiveWallBoundarySite FromCell(
        Cell cell,
        IReadOnlyList<(int ContourIndex, int SegmentIndex, int StartVertexIndex, int EndVertexIndex)> boundarySources)
    {
        // Boundary indices are looked up only when cell.Site is a valid position in
        // boundarySources, which also keeps the checked cast in range; for example Site 5 with
        // three sources gives -1 for the contour, segment and vertex indices.
        int sourceIndex = cell.Site >= 0 && cell.Site < boundarySources.Count
            ? checked((int)cell.Site)
            : -1;
        (int contourIndex, int segmentIndex, int startIndex, int endIndex) = sourceIndex >= 0
            ? boundarySources[sourceIndex]
            : (-1, -1, -1, -1);

        // The segment case is tested first, so a cell that passes both tests becomes a segment
        // site.
        if (cell.ContainsSegment && cell.InputSegment is { } segment)
        {
            return new AdaptiveWallBoundarySite
            {
                SourceSiteId = cell.Site,
                SourceCategory = cell.SourceCategory,
                BoundaryContourIndex = contourIndex,
                BoundarySegmentIndex = segmentIndex,
                Segment = new Segment(segment.From, segment.To),
            };
        }

        if (cell.ContainsPoint && cell.InputPoint is ScaledPoint point)
        {
            return new AdaptiveWallBoundarySite
            {
                SourceSiteId = cell.Site,
                SourceCategory = cell.SourceCategory,
                BoundaryContourIndex = contourIndex,
                BoundarySegmentIndex = segmentIndex,
                SecondaryBoundarySegmentIndex = cell.SourceCategory switch
                {
                    CellSourceCategory.Segment_Start_Point => startIndex,
                    CellSourceCategory.Segment_End_Point => endIndex,
                    _ => -1,
                },
                Point = point,
            };
        }

        // A cell that holds neither a usable segment nor a point is rejected rather than turned
        // into an empty site.
        throw new ArgumentException("Cell is not a valid Voronoi boundary site.", nameof(cell));
    }

    /// <summary>
    /// Returns a new site whose point or segment endpoint coordinates are each multiplied by
    /// scaleFactor, for example (2, 3) with a factor of 1000 becomes (2000, 3000). The source id,
    /// category and all boundary indices are copied unchanged.
    /// </summary>
    internal AdaptiveWallBoundarySite Translate(long scaleFactor)
    {
        return new AdaptiveWallBoundarySite
        {
            Point = Point is null
                ? null
                : new ScaledPoint(Point.Value.X * scaleFactor, Point.Value.Y * scaleFactor),
            Segment = Segment is null
                ? null
                : new Segment(
                    new ScaledPoint(Segment.From.X * scaleFactor, Segment.From.Y * scaleFactor),
                    new ScaledPoint(Segment.To.X * scaleFactor, Segment.To.Y * scaleFactor)),
            SourceSiteId = SourceSiteId,
            SourceCategory = SourceCategory,
            BoundaryContourIndex = BoundaryContourIndex,
            BoundarySegmentIndex = BoundarySegmentIndex,
            SecondaryBoundarySegmentIndex = SecondaryBoundarySegmentIndex,
        };
    }

    public ScaledPoint GetClosestPoint(ScaledPoint point)
    {
        // A point site returns its own point whatever the query is. A segment site returns the
        // first item of the bounded closest-point helper for the segment's endpoints. The
        // null-forgiving Point access relies on every site holding either a point or a segment.
        return Segment is null
            ? Point!.Value
            : ScaledPointHelper.GetClosestPointBounded(point, Segment.From, Segment.To).Item1;
    }
}

public sealed class AdaptiveWallTrackCountTransition
{
    public int EdgeId { get; init; }
    public int LowerTrackCount { get; init; }
    public double EdgeParameter { get; init; }
    public ScaledPoint Point { get; init; }
}
#pragma warning restore SA1649 // File name should match first type name
