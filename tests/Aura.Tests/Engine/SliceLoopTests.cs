using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class SliceLoopTests
{
    private static readonly ScaledPoint[] Corners =
        { new(0, 0, 0), new(1000, 0, 0), new(1000, 1000, 0), new(0, 1000, 0) };

    // Side i runs from corner i to corner i + 1; with ids, both ends name the mesh vertex they lie on.
    private static SlicePerimeterSegment Side(int i, bool withIds) => new()
    {
        Start = Corners[i], End = Corners[(i + 1) % 4],
        StartVertexId = withIds ? i : -1, EndVertexId = withIds ? (i + 1) % 4 : -1,
    };

    [Fact]
    public void Segments_sharing_mesh_vertices_link_into_one_closed_loop_in_walking_order()
    {
        var polygons = new List<List<ScaledPoint>>();
        var builder = new SegmentChainBuilder(new List<SlicePerimeterSegment> { Side(2, true), Side(0, true), Side(3, true), Side(1, true) });

        builder.ChainSegments(polygons);

        Assert.Equal(new[] { Corners[2], Corners[3], Corners[0], Corners[1] }, Assert.Single(polygons));
    }

    [Fact]
    public void Open_chains_are_joined_end_to_nearest_start_and_closed()
    {
        var polygons = new List<List<ScaledPoint>>();
        var builder = new SegmentChainBuilder(new List<SlicePerimeterSegment> { Side(0, false), Side(2, false), Side(1, false), Side(3, false) });

        builder.ChainSegments(polygons);
        Assert.Empty(polygons);
        builder.GetPolygons(polygons);

        Assert.Equal(Corners, Assert.Single(polygons));
    }

    [Fact]
    public void Stacked_islands_put_outer_contours_before_holes()
    {
        var ring = SurfaceGeometryD.FromMicrons(new[] { new[] {
            (IEnumerable<ScaledPoint>)Corners,
            new ScaledPoint[] { new(250, 250, 0), new(250, 750, 0), new(750, 750, 0), new(750, 250, 0) } } });
        var islands = ring.SplitComponents();

        var stacked = SurfaceGeometryD.StackPosThenHoles(new[] { islands[0], islands[0] });

        Assert.Equal(new[] { true, true, false, false }, stacked.Paths.Select(Clipper2Lib.Clipper.IsPositive));
    }
}
