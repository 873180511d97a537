using Aura2.Geometry;
using Aura2.LayersStruct;

namespace Aura.Tests.Engine;

public class ExtrusionPathTests
{
    [Fact]
    public void A_sloped_path_is_clipped_along_its_length_and_ramps_between_its_slopes()
    {
        var path = new ExtrusionPathSloped(0.4f, 0.2f, startRatio: 0.25f, endRatio: 1f, startSpeed: 0, endSpeed: 40)
        {
            Geometry = [new ScaledPoint(0, 0, 0), new ScaledPoint(1000, 0, 0), new ScaledPoint(1000, 1000, 0)]
        };

        path.ClipEnd(500);

        Assert.Equal([new ScaledPoint(0, 0, 0), new ScaledPoint(1000, 0, 0), new ScaledPoint(1000, 500, 0)], path.Geometry);
        Assert.Equal((0.375, 0.375, 20.0), path.Interpolate(0.5));
    }

    [Fact]
    public void An_oriented_path_never_reverses_and_its_clone_copies_the_points()
    {
        var path = new ExtrusionPathOriented(ExtrusionRole.Perimeter, 0.1, 0.4f, 0.2f, 1, 0, 200)
        {
            Geometry = [new ScaledPoint(0, 0, 0), new ScaledPoint(10, 0, 0)]
        };

        var clone = (ExtrusionPathOriented)path.Clone();

        Assert.False(clone.CanReverse);
        Assert.Equal(path.Geometry, clone.Geometry);
        Assert.NotSame(path.Geometry, clone.Geometry);
    }
}
