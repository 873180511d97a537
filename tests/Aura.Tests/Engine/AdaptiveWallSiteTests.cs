using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class AdaptiveWallSiteTests
{
    private static ScaledPoint P(long x, long y) => new ScaledPoint(x, y, 0L);

    private static readonly List<(int, int, int, int)> Sources = new() { (0, 0, 0, 1), (0, 1, 1, 2) };

    private static Cell VoronoiCell(long site, CellSourceCategory category, bool isSegment) =>
        new Cell(Tuple.Create(0L, site, (short)category, Tuple.Create(!isSegment, isSegment, false, false), new List<long>(), new List<long>()));

    [Fact]
    public void Segment_site_takes_its_boundary_source_and_its_closest_point_stays_on_the_segment()
    {
        var cell = VoronoiCell(1, CellSourceCategory.Initial_Segment, isSegment: true);
        cell.InputSegment = new Segment(P(0, 0), P(10, 0));

        var site = AdaptiveWallBoundarySite.FromCell(cell, Sources);

        Assert.Equal((0, 1, null), (site.BoundaryContourIndex, site.BoundarySegmentIndex, site.Point));
        Assert.Equal(P(5, 0), site.GetClosestPoint(P(5, 4)));
        Assert.Equal(P(10, 0), site.GetClosestPoint(P(15, 3)));
    }

    [Fact]
    public void Point_site_of_a_segment_end_takes_the_end_vertex_and_a_site_outside_the_table_takes_none()
    {
        var cell = VoronoiCell(1, CellSourceCategory.Segment_End_Point, isSegment: false);
        cell.InputPoint = P(3, 4);
        var outside = VoronoiCell(5, CellSourceCategory.Segment_End_Point, isSegment: false);
        outside.InputPoint = P(3, 4);

        var site = AdaptiveWallBoundarySite.FromCell(cell, Sources);
        var unknown = AdaptiveWallBoundarySite.FromCell(outside, Sources);

        Assert.Equal(2, site.SecondaryBoundarySegmentIndex);
        Assert.Equal(P(3, 4), site.GetClosestPoint(P(100, 100)));
        Assert.Equal((-1, -1, -1), (unknown.BoundaryContourIndex, unknown.BoundarySegmentIndex, unknown.SecondaryBoundarySegmentIndex));
    }
}
