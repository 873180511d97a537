using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class InfillRulesTests
{
    private static ScaledPoint P(long x, long y) => new(x, y);

    [Fact]
    public void Solid_spacing_spreads_lines_over_the_width_up_to_a_fifth_more()
    {
        Assert.Equal(333, InfillHelperUtil.AdjustSolidSpacing(1001, 300));
        Assert.Equal(360, InfillHelperUtil.AdjustSolidSpacing(500, 300));
        Assert.Equal(300, InfillHelperUtil.AdjustSolidSpacing(200, 300));
        Assert.Throws<ArgumentException>(() => InfillHelperUtil.AdjustSolidSpacing(-1, 300));
    }

    [Fact]
    public void Lines_are_oriented_alike_and_grouped_by_their_spacing()
    {
        var util = new InfillHelperUtil();
        var lines = new List<Segment> { new(P(0, 1000), P(0, 0)), new(P(410, 0), P(410, 1000)), new(P(10, 0), P(10, 1000)) };

        util.OrientLines(lines);
        var groups = util.SortLines(lines, 400);

        Assert.All(lines, l => Assert.True(l.Start.Y >= l.End.Y));
        Assert.Equal(new[] { 0L, 10L }, groups[0].Select(l => l.Start.X));
        Assert.Equal(new[] { 410L }, groups[1].Select(l => l.Start.X));
    }

    [Fact]
    public void Transition_walks_the_contour_forward_or_back_to_the_next_line()
    {
        var square = new List<List<Segment>> { new() { new(P(0, 0), P(1000, 0)), new(P(1000, 0), P(1000, 1000)), new(P(1000, 1000), P(0, 1000)), new(P(0, 1000), P(0, 0)) } };
        var one = new Segment(P(0, 0), P(0, 1000));
        var two = new Segment(P(1000, 0), P(1000, 1000));

        var (firstFound, first, secondFound, second) = new InfillHelperUtil().GetTransitionBetweenSegments(one, two, square, 5000);

        Assert.True(firstFound);
        Assert.Equal((P(0, 0), P(1000, 0)), (first![0].Start, first[0].End));
        Assert.True(secondFound);
        Assert.Equal((P(0, 1000), P(1000, 1000)), (second![0].Start, second[0].End));
        Assert.False(new InfillHelperUtil().GetTransitionBetweenSegments(one, two, square, 500).Item1);
    }

    [Fact]
    public void Holes_narrower_than_the_fibre_allows_are_dropped_from_the_island()
    {
        List<ScaledPoint> Box(long x, long y, long size) => new() { P(x, y), P(x + size, y), P(x + size, y + size), P(x, y + size) };
        var island = new List<List<ScaledPoint>> { Box(0, 0, 10000), Box(100, 100, 100), Box(5000, 5000, 2000) };

        var kept = InfillHelperUtil.FilterSmallHoles(island, 400, 2, false);

        Assert.Equal(2, kept.Count);
        Assert.Equal(P(5000, 5000), kept[1][0]);
        Assert.Empty(InfillHelperUtil.FilterSmallHoles(new() { Box(0, 0, 500) }, 400, 2, true));
    }

    [Fact]
    public void Solid_fibre_infill_of_an_island_without_a_contour_gives_nothing()
    {
        var data = new SolidFiberInfillData(new FiberInfillData(400, 400, 100, 2400, 0), new List<int> { 0, 90 });
        var fiber = new InfillHelperFiber(new InfillHelperUtil());

        var (polygons, segments) = fiber.GetSolidInfill(new List<List<ScaledPoint>> { new() { P(0, 0), P(1000, 0) } }, new BoundingBox(P(0, 0), P(1000, 1000)), in data, 1);

        Assert.Null(polygons);
        Assert.Null(segments);
    }

    [Fact]
    public void A_lone_segment_runs_backwards_only_when_allowed_and_its_end_is_nearer_the_start_point()
    {
        var starts = new[] { new Clipper2Lib.Point64(0, 0) };
        var ends = new[] { new Clipper2Lib.Point64(100, 0) };
        var near = new Clipper2Lib.Point64(90, 0);

        Assert.Equal((0, true), ModelReferencePointChain.OrderSegments(starts, ends, new[] { true }, near).Single());
        Assert.Equal((0, false), ModelReferencePointChain.OrderSegments(starts, ends, new[] { false }, near).Single());
        Assert.Equal((0, false), ModelReferencePointChain.OrderSegments(starts, ends, new[] { true }, null).Single());
        Assert.Empty(ModelReferencePointChain.OrderSegments(Array.Empty<Clipper2Lib.Point64>(), Array.Empty<Clipper2Lib.Point64>(), Array.Empty<bool>(), null));
    }

    [Fact]
    public void Top_and_bottom_waves_grow_in_steps_that_add_up_to_the_expansion()
    {
        var parameters = TopBottomSurfaceWaveExpansion.BuildParameters(400);

        Assert.Equal(3, parameters.NumberOfOtherSteps);
        Assert.Equal(400, parameters.TinyExpansion + parameters.InitialStep + parameters.NumberOfOtherSteps * parameters.OtherStep, 6);
    }
}
