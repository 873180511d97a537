using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors;

namespace Aura.Tests.Engine;

public class PrinterStateTests
{
    [Fact]
    public void Finish_moves_each_slots_extrusion_into_its_totals_booked_per_entity()
    {
        var slot = new SlotData(0, SlotSlicingType.Composite, 0, 0, 0);
        var state = new PrinterState(new List<SlotData> { slot }, new List<FanData>());

        slot.UpdatePlasticExtrusion(30, EntityType.External0);
        slot.UpdatePlasticExtrusion(10, EntityType.SKIRT);
        slot.UpdatePlasticExtrusion(-2, EntityType.INSET0);
        slot.UpdateFiberExtrusion(5, EntityType.FIBER_PREPARATION);
        slot.UpdateFiberExtrusion(7, EntityType.INSET_XF);
        state.Finish();

        var consumption = Assert.Single(state.OutputMaterial).Consumption;
        Assert.Equal((38d, 0d, 12d, 0d), (consumption.TotalAmountPlastic, consumption.ExtrusionAmountPlastic,
            consumption.TotalAmountFiber, consumption.ExtrusionAmountFiber));
        Assert.Equal(30, consumption.GetPlasticConsumptionByEntity(EntityType.INSET0));
        Assert.Equal(28, consumption.GetComsumptionPlasticWithoutHelpers());
        Assert.Equal(7, consumption.GetFiberConsumptionByEntity(EntityType.InternalXF0));
        Assert.Equal(7, consumption.GetComsumptionFiberWithoutHelpers());
    }
}
