using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class AdaptiveWidthTests
{
    private static readonly AdaptiveWidthSegmentOptions Options = new()
    {
        NominalWidthUM = 400, MinimumWidthUM = 100, MaximumWidthUM = 2000, SamplingStepUM = 1000,
        WidthTransitionToleranceUM = 50, MinimumSegmentLengthUM = 0, LayerHeightUM = 200,
    };

    [Fact]
    public void A_strip_is_filled_along_its_centre_line_with_flow_for_its_width()
    {
        var strip = new List<List<ScaledPoint>> { new() { new(0, 0, 0), new(10000, 0, 0), new(10000, 800, 0), new(0, 800, 0) } };

        var segments = AdaptiveWidthSegmentHelper.Generate(strip, Options);

        Assert.NotEmpty(segments);
        Assert.All(segments, s => Assert.Equal(400, s.Start.Y));
        Assert.All(segments, s => Assert.Equal(2.0, s.ExtrusionWidthCorrection, 3));
        Assert.All(segments, s => Assert.Equal(0.2, s.NominalLineHeightMM!.Value, 6));
    }

    [Fact]
    public void A_strip_narrower_than_the_minimum_width_gets_no_path()
    {
        var strip = new List<List<ScaledPoint>> { new() { new(0, 0, 0), new(10000, 0, 0), new(10000, 50, 0), new(0, 50, 0) } };

        Assert.Empty(AdaptiveWidthSegmentHelper.Generate(strip, Options));
    }

    [Fact]
    public void A_slice_through_a_notch_tip_fills_both_sides_of_the_notch()
    {
        var notched = new List<List<ScaledPoint>> { new() { new(0, 0, 0), new(10000, 0, 0), new(10000, 700, 0), new(5500, 800, 0), new(10000, 900, 0), new(10000, 1600, 0), new(0, 1600, 0), new(0, 800, 0) } };

        var segments = AdaptiveWidthSegmentHelper.Generate(notched, Options);

        Assert.Contains(segments, s => s.Start.X == 5500 && s.Start.Y == 1200);
    }
}
