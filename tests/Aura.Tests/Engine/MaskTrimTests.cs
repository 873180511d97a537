using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.Slicer;

namespace Aura.Tests.Engine;

public class MaskTrimTests
{
    private static List<List<List<ScaledPoint>>> Square(long x0, long x1) =>
        [[[new(x0, 0L), new(x1, 0L), new(x1, 1000L), new(x0, 1000L)]]];

    private static (long Min, long Max) XRange(BaseMask mask) =>
        (mask.AllArea.SelectMany(i => i).SelectMany(c => c).Min(p => p.X), mask.AllArea.SelectMany(i => i).SelectMany(c => c).Max(p => p.X));

    [Fact]
    public void The_mask_with_the_lower_priority_value_keeps_the_overlap_and_equal_priorities_cut_the_other()
    {
        var low = new FullMask(1, Square(0, 1000), null, default(LayerEntity));
        var high = new FullMask(2, Square(500, 1500), null, default(LayerEntity));
        high.TrimByOtherMask(low);
        Assert.Equal((0L, 1000L), XRange(low));
        Assert.Equal((1000L, 1500L), XRange(high));

        var first = new FullMask(3, Square(0, 1000), null, default(LayerEntity));
        var second = new FullMask(3, Square(500, 1500), null, default(LayerEntity));
        first.TrimByOtherMask(second);
        Assert.Equal((0L, 1000L), XRange(first));
        Assert.Equal((1000L, 1500L), XRange(second));

        first.TrimByLayerArea(Square(200, 800));
        Assert.Equal((200L, 800L), XRange(first));
    }
}
