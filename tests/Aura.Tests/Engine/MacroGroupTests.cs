using Aura2.EntityFiller;
using Aura2.Slicer;

namespace Aura.Tests.Engine;

public class MacroGroupTests
{
    private sealed record Layer(LayerEntity LayerEntity) : ILayerEntity;

    [Fact]
    public void Layers_group_up_to_each_macro_layer_and_a_trailing_layer_is_refused()
    {
        var micro = new Layer(LayerEntity.INFILL_P);
        var macro = new Layer(LayerEntity.MACRO);
        Func<Layer, bool> closesGroup = layer => layer.LayerEntity.HasFlag(LayerEntity.MACRO);

        var groups = new[] { micro, micro, macro, micro, macro }.GetMacroGroups(closesGroup);

        Assert.Equal([3, 2], groups.Select(group => group.Count));
        Assert.Same(macro, groups[0][2]);
        Assert.Throws<Exception>(() => new[] { macro, micro }.GetMacroGroups(closesGroup));
    }
}
