using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

namespace Aura.Tests.Engine;

public class PathOrderTests
{
    private static List<Segment> Path(params (long X, long Y)[] points)
        => points.Zip(points.Skip(1), (a, b) => new Segment(new ScaledPoint(a.X, a.Y), new ScaledPoint(b.X, b.Y))).ToList();

    [Fact]
    public void Paths_are_ordered_nearest_first_reversing_open_ones_and_rotating_loops()
    {
        var line = Path((10_000, 0), (20_000, 0));
        var square = Path((30_000, 0), (40_000, 0), (40_000, 10_000), (30_000, 10_000), (30_000, 0));
        var last = new ScaledPoint(21_000L, 0L);

        var ordered = new PolygonOptimizer().Optimize(new List<List<Segment>> { square, line }, PolygonOptimizer.GetPointBySeamHiding, ref last, 0);

        Assert.Equal(new ScaledPoint(20_000L, 0L), ordered[0][0].Start);
        Assert.Equal(new ScaledPoint(30_000L, 0L), ordered[1][0].Start);
        Assert.Equal(ordered[1][0].Start, ordered[1][^1].End);
        Assert.Equal(new ScaledPoint(30_000L, 0L), last);
    }

    [Fact]
    public void Trimming_a_loop_leaves_a_seam_gap_of_width_times_offset()
    {
        var square = Path((0, 0), (10_000, 0), (10_000, 10_000), (0, 10_000), (0, 0));

        new PolygonOptimizer().TrimPolygon(ref square, 400, 0.5);

        Assert.Equal(new ScaledPoint(0L, 200L), square[^1].End);
        Assert.Equal(40_000 - 200, square.Sum(s => s.Length), 6);
    }

    [Fact]
    public void Points_on_a_circle_fit_one_arc_and_points_on_a_line_stay_linear()
    {
        var arc = Enumerable.Range(0, 10).Select(i => i * Math.PI / 18)
            .Select(a => new ModelPathPointD(10 * Math.Cos(a), 10 * Math.Sin(a), 0.2)).ToList();
        var line = Enumerable.Range(0, 10).Select(i => new ModelPathPointD(i, 2 * i, 0.2)).ToList();
        var arcResult = new List<ModelPathFittingDataD>();
        var lineResult = new List<ModelPathFittingDataD>();

        ModelArcFitterD.DoArcFitting(arc, arcResult, 0.05);
        ModelArcFitterD.DoArcFitting(line, lineResult, 0.05);

        var fitted = Assert.Single(arcResult);
        Assert.Equal(EMovePathType.Arc_move_ccw, fitted.PathType);
        Assert.InRange(fitted.ArcData.Radius, 9.9, 10.2);
        Assert.All(lineResult, r => Assert.Equal(EMovePathType.Linear_move, r.PathType));
    }
}
