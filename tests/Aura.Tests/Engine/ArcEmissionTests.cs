using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;

namespace Aura.Tests.Engine;

public class ArcEmissionTests
{
    [Fact]
    public void Only_usable_segments_in_each_fitted_range_are_emitted_with_their_corrections()
    {
        ScaledPoint[] points = [new(0, 0), new(1000, 0), new(1000, 0), new(2000, 0), new(3000, 0)];
        Segment[] segments =
        [
            new(points[0], points[1], 1.5) { Speed = 30 },
            new(points[1], points[2], 1.0),
            new(points[2], points[3], 0.0),
            new(points[3], points[4], 1.0) { CorrectedSpeed = 12.5 },
        ];
        PathFittingData[] fitted = [new(0, 4, EMovePathType.Linear_move, null), new(3, 9, EMovePathType.Linear_move, null)];

        var emitted = VariableWidthArcEmissionPlanner.Create(segments, points, fitted, 50);

        Assert.Equal([(points[0], 30.0, 1.5 * segments[0].Length), (points[3], 12.5, segments[3].Length)],
            emitted.Select(e => (e.StartPoint, e.Speed, e.CorrectedLengthMM)));
    }

    [Fact]
    public void An_arc_quarter_turn_counterclockwise_from_its_start_is_long_clockwise_and_short_counterclockwise()
    {
        ModelPathPointD start = new(10, 0, 0), end = new(0, 10, 0), centre = new(0, 0, 0);

        var cw = new ModelArcMoveD(start, end, centre, ArcMoveType.G2_Clockwise, 30, 1.0, 0);
        var ccw = new ModelArcMoveD(start, end, centre, ArcMoveType.G3_CounterClockwise, 30, 1.0, 0);

        Assert.Equal(15 * Math.PI, cw.GetBlockLength(), 9);
        Assert.Equal(5 * Math.PI, ccw.GetBlockLength(), 9);
    }

    [Fact]
    public void Fitting_at_zero_tolerance_into_a_reused_list_gives_one_line_over_the_new_points()
    {
        List<ModelPathPointD> points = [new(0, 0, 0), new(1, 0, 0), new(2, 1, 0)];
        List<ModelPathFittingDataD> result = [new(0, 9, EMovePathType.Linear_move, null)];

        ModelArcFitterD.DoArcFittingAndSimplify(ref points, result, 0);

        Assert.Equal([(0, points.Count - 1, EMovePathType.Linear_move)], result.Select(r => (r.FirstIndex, r.LastIndex, r.PathType)));
    }
}
