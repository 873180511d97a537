using Aura2.Aura.Models.Enums;
using Aura2.EntityFiller;

namespace Aura.Tests.Engine;

public class TreeSupportConfigTests
{
    [Fact]
    public void Wall_count_and_body_density_are_held_to_their_ranges()
    {
        Assert.Equal(5, SupportHelper.TreeSupportConfig.ValidateTreeSupportWallCount(5));
        Assert.Throws<InvalidOperationException>(() => SupportHelper.TreeSupportConfig.ValidateTreeSupportWallCount(6));
        Assert.Throws<InvalidOperationException>(() => SupportHelper.TreeSupportConfig.ValidateTreeSupportWallCount(-1));

        Assert.Equal(100, SupportHelper.TreeSupportConfig.ValidateTreeSupportBodyFillDensityPercent(100));
        Assert.Throws<InvalidOperationException>(() => SupportHelper.TreeSupportConfig.ValidateTreeSupportBodyFillDensityPercent(0));
    }

    [Fact]
    public void Fill_types_outside_the_enums_are_refused()
    {
        Assert.Equal(TreeSupportBodyInfillType.GRID, SupportHelper.TreeSupportConfig.ValidateTreeSupportBodyFillType(TreeSupportBodyInfillType.GRID));
        Assert.Throws<InvalidOperationException>(() => SupportHelper.TreeSupportConfig.ValidateTreeSupportBodyFillType((TreeSupportBodyInfillType)99));
        Assert.Throws<InvalidOperationException>(() => SupportHelper.TreeSupportConfig.ValidateTreeSupportInterfaceFillType((TreeInterfaceSupportInfillType)99));
    }
}
