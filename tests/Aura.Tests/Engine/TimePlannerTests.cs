using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;

namespace Aura.Tests.Engine;

public class TimePlannerTests
{
    private static Move Along(long fromUm, long toUm, double speed) => new(new ScaledPoint(fromUm, 0L), new ScaledPoint(toUm, 0L), speed, 1, 0);

    [Fact]
    public void Moves_are_timed_rest_to_rest_capped_at_the_machine_speed_and_booked_to_their_entity()
    {
        var blocks = new List<PPBlock>
        {
            new CurrentEntityType(EntityType.INSET0),
            Along(0, 30_000, 50),        // reaches 50 mm/s: 30/50 + 50/1000 s
            new CurrentEntityType(EntityType.GAP_INFILL),
            Along(30_000, 31_000, 50),   // too short to reach it: 2·√(1/1000) s
            Along(31_000, 61_000, 200),  // capped at 100 mm/s: 30/100 + 100/1000 s
        };

        var time = new TimePlanner(6000, 1000).Calculate(blocks, CancellationToken.None);

        Assert.Equal(0.65, time.Inset0Consumption, 9);
        Assert.Equal(2 * Math.Sqrt(0.001) + 0.4, time.GapInfillConsumption, 9);
        Assert.Equal(time.Inset0Consumption + time.GapInfillConsumption, time.TotalAmountTime, 9);
    }
}
