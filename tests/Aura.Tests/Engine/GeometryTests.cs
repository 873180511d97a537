using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Models.Entities;
using Aura2.Geometry;
using g3;

namespace Aura.Tests.Engine;

public class GeometryTests
{
    private static ScaledPoint P(long x, long y) => new ScaledPoint(x, y, 0L);

    private static List<Segment> Loop(params ScaledPoint[] corners) =>
        corners.Select((c, i) => new Segment(c, corners[(i + 1) % corners.Length])).ToList();

    [Fact]
    public void Convex_hull_keeps_the_corners_around_the_lowest_point()
    {
        var points = new List<ScaledPoint> { P(5, 5), P(10, 10), P(0, 10), P(10, 0), P(5, 0), P(0, 0) };

        var hull = GrahamScan.GetConvexHull(points);

        Assert.Equal(new[] { P(0, 0), P(0, 10), P(10, 10), P(10, 0), P(0, 0) }, hull);
    }

    [Fact]
    public void Orientation_follows_the_signed_area()
    {
        var square = new List<ScaledPoint> { P(0, 0), P(10, 0), P(10, 10), P(0, 10) };

        Assert.Equal(PolygonHelper.ClockWise.CCW, PolygonHelper.GetOrientation(square));
        square.Reverse();
        Assert.Equal(PolygonHelper.ClockWise.CW, PolygonHelper.GetOrientation(square));
    }

    [Fact]
    public void Same_poly_ignores_the_start_corner_but_not_a_moved_corner()
    {
        var loop = Loop(P(0, 0), P(10, 0), P(10, 10), P(0, 10));

        Assert.True(loop.IsTheSamePoly(Loop(P(10, 10), P(0, 10), P(0, 0), P(10, 0))));
        Assert.False(loop.IsTheSamePoly(Loop(P(0, 0), P(10, 0), P(10, 12), P(0, 10))));
    }

    [Fact]
    public void Closed_path_is_rotated_to_start_at_the_picked_point()
    {
        var square = Loop(P(0, 0), P(1000, 0), P(1000, 1000), P(0, 1000));

        var rotated = ClosedGapPathStart.Rotate(square, P(500, 0));

        Assert.Equal(5, rotated.Count);
        Assert.Equal(P(500, 0), rotated[0].Start);
        Assert.Equal(P(500, 0), rotated[^1].End);
        Assert.Equal(4000, rotated.Sum(s => s.Length));
    }

    [Fact]
    public void Mirroring_on_two_axes_keeps_the_triangle_winding()
    {
        var mesh = new DMesh3();
        mesh.AppendVertex(0, 0, 0);
        mesh.AppendVertex(10, 0, 0);
        mesh.AppendVertex(0, 10, 0);
        mesh.AppendTriangle(0, 1, 2);

        MeshService.TransformMeshes(new[] { mesh }, new ModelTransformation { Mirror = new Mirror { X = true, Y = true } });

        Assert.Equal(new[] { 0, 1, 2 }, mesh.GetTriangle(0).array);
    }
}
