using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class SupportGeometryTests
{
    [Fact]
    public void A_line_through_a_region_keeps_only_the_pieces_outside_its_hole()
    {
        var outer = new List<ScaledPoint> { new(0L, 0L), new(1000L, 0L), new(1000L, 1000L), new(0L, 1000L) };
        var holes = new Polygons { new List<ScaledPoint> { new(400L, 400L), new(600L, 400L), new(600L, 600L), new(400L, 600L) } };

        var pieces = SupportHelper.GeometryUtils.ClipLineSegmentToPolygonComplete(new ScaledPoint(-500L, 500L), new ScaledPoint(1500L, 500L), outer, holes);

        Assert.Equal(new[] { (0L, 400L), (600L, 1000L) }, pieces.Select(p => (p[0].X, p[1].X)).OrderBy(p => p.Item1));
    }

    [Fact]
    public void Two_crossing_bars_overlap_though_neither_first_corner_lies_in_the_other()
    {
        var across = new ExPolygons { new ExPolygon(new List<ScaledPoint> { new(0L, 0L), new(3000L, 0L), new(3000L, 1000L), new(0L, 1000L) }) };
        var upright = new ExPolygons { new ExPolygon(new List<ScaledPoint> { new(1000L, -1000L), new(2000L, -1000L), new(2000L, 2000L), new(1000L, 2000L) }) };

        Assert.True(SupportHelper.GeometryUtils.Overlaps(across, upright));
    }

    [Fact]
    public void A_contour_far_from_every_layer_contour_does_not_overlap_the_layer()
    {
        var contour = new List<List<ScaledPoint>> { new() { new(0L, 0L), new(1000L, 0L), new(1000L, 1000L), new(0L, 1000L) } };
        var layer = new List<List<List<ScaledPoint>>> { new() { new() { new(50000L, 0L), new(51000L, 0L), new(51000L, 1000L), new(50000L, 1000L) } } };

        Assert.False(SupportHelper.GeometryUtils.HasOverlapWithLayer(contour, layer, 1.0));
    }

    [Fact]
    public void A_two_point_polyline_becomes_one_segment()
    {
        var segments = SupportHelper.GeometryUtils.ConvertPolylineToSegmentPath(new List<ScaledPoint> { new(0L, 0L), new(1000L, 0L) });

        Assert.Equal(new[] { (0L, 1000L) }, segments!.Select(s => (s.Start.X, s.End.X)));
    }

    [Fact]
    public void An_overhang_region_measures_its_shape_less_its_holes_in_square_millimetres()
    {
        var shape = new List<List<ScaledPoint>> { new() { new(0L, 0L), new(10000L, 0L), new(10000L, 10000L), new(0L, 10000L) } };
        var hole = new List<List<ScaledPoint>> { new() { new(2000L, 2000L), new(4000L, 2000L), new(4000L, 4000L), new(2000L, 4000L) } };

        var region = new OverhangRegion(3, shape, new List<List<List<ScaledPoint>>> { hole });

        Assert.Equal(96.0, region.AreaMM2, 6);
        Assert.Equal((0L, 0L, 10000L, 10000L), (region.Bounds.Min.X, region.Bounds.Min.Y, region.Bounds.Max.X, region.Bounds.Max.Y));
    }

    [Fact]
    public void A_support_polygon_needs_four_square_units_and_no_repeated_point()
    {
        List<ScaledPoint> Square(long side) => new() { new(0L, 0L), new(side, 0L), new(side, side), new(0L, side) };

        Assert.True(SupportHelper.GeometryUtils.IsValidPolygon(Square(2L)));
        Assert.False(SupportHelper.GeometryUtils.IsValidPolygon(Square(1L)));
        Assert.False(SupportHelper.GeometryUtils.IsValidPolygon(Square(10L).Append(new ScaledPoint(0L, 0L)).ToList()));
    }

    [Fact]
    public void Three_separate_islands_all_survive_the_safe_union()
    {
        List<ScaledPoint> Square(long x) => new() { new(x, 0L), new(x + 1000L, 0L), new(x + 1000L, 1000L), new(x, 1000L) };

        var merged = SupportHelper.GeometryUtils.UnionPolygonsSafe(new List<List<ScaledPoint>> { Square(0L), Square(2000L), Square(4000L) });

        Assert.Equal(new[] { 0L, 2000L, 4000L }, merged.Select(c => c.Min(p => p.X)).OrderBy(x => x));
    }

    [Fact]
    public void A_clockwise_overhang_has_its_centroid_inside_it_and_is_as_stable_as_counter_clockwise()
    {
        var counterClockwise = new List<ScaledPoint> { new(0L, 0L), new(1000L, 0L), new(1000L, 1000L), new(0L, 1000L) };
        var clockwise = Enumerable.Reverse(counterClockwise).ToList();

        var properties = StabilityChecker.ComputeSecondMoment(new List<List<ScaledPoint>> { clockwise }, out _, out _);

        Assert.Equal((500L, 500L), (properties.Centroid.X, properties.Centroid.Y));
        Assert.True(StabilityChecker.IsStable(1, new List<List<ScaledPoint>> { counterClockwise }));
        Assert.True(StabilityChecker.IsStable(1, new List<List<ScaledPoint>> { clockwise }));
    }

    [Fact]
    public void A_zero_area_polygon_leaves_the_centroid_of_the_others_unchanged()
    {
        var polygons = new List<List<ScaledPoint>>
        {
            new() { new(0L, 0L), new(1000L, 0L), new(1000L, 1000L), new(0L, 1000L) },
            new() { new(0L, 2000L), new(1000L, 2000L), new(2000L, 2000L) },
        };

        var properties = StabilityChecker.ComputeSecondMoment(polygons, out _, out _);

        Assert.Equal((500L, 500L), (properties.Centroid.X, properties.Centroid.Y));
    }
}
