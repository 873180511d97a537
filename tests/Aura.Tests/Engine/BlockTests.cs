using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

namespace Aura.Tests.Engine;

public class BlockTests
{
    [Fact]
    public void Travel_takes_its_absolute_points_and_times_the_move_in_millimetres()
    {
        var travel = new Travel(new ScaledPoint(1000L, 2000L, 300L), new ScaledPoint(31000L, 42000L, 300L), 100);

        Assert.Equal((30d, 40d, 0d), travel.GetMoveDelta());
        Assert.Equal(50, travel.GetBlockLength(), 9);
        Assert.Equal(0.5, travel.GetSeconds());
    }

    [Fact]
    public void Model_move_times_its_segment_and_reports_its_extrusion()
    {
        var segment = new ModelPathSegmentD(new ModelPathPointD(1, 1, 0.2), new ModelPathPointD(4, 5, 0.2));
        var move = new ModelMoveD(segment, 10, 2.0, 0.5, 0.4, 0.2);

        Assert.Equal(5, move.GetBlockLength(), 9);
        Assert.Equal(0.5, move.GetSeconds(), 9);
        Assert.Equal((3d, 4d, 0d), move.GetMoveDelta());
        Assert.Equal((2.0, 0.5), move.GetExtrusionDelta());
    }
}
