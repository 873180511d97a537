using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class SegmentTests
{
    [Fact]
    public void Length_is_planar_and_points_are_measured_along_the_segment()
    {
        var segment = new Segment(new ScaledPoint(0L, 0L, 0L), new ScaledPoint(3000L, 4000L, 700L));

        Assert.Equal(5000, segment.Length);
        Assert.Equal(new ScaledPoint(600L, 800L), segment.GetPointFrom(1000));
        Assert.Equal(new ScaledPoint(2400L, 3200L), segment.GetPointFromEnd(1000));
        Assert.Equal(new ScaledPoint(-600L, -800L), segment.GetPointFrom(-1000));
    }

    [Fact]
    public void Split_halves_keep_width_correction_and_density()
    {
        var segment = new Segment(new ScaledPoint(0L, 0L), new ScaledPoint(1000L, 0L), 1.25, 0.5);

        var (first, second) = segment.Split(new ScaledPoint(400L, 0L));

        Assert.Equal((400d, 600d), (first.Length, second.Length));
        Assert.Equal(segment.End, second.End);
        Assert.All(new[] { first, second }, s => Assert.Equal((1.25, 0.5), (s.ExtrusionWidthCorrection, s.Density)));
    }
}
