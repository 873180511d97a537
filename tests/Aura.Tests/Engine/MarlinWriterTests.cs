using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;

namespace Aura.Tests.Engine;

public class MarlinWriterTests
{
    private static (string Code, SlotData Slot) Write(params PPBlock[] blocks) => WriteOn(SlotSlicingType.Plastic, blocks);

    private static (string Code, SlotData Slot) WriteOn(SlotSlicingType slicing, params PPBlock[] blocks)
    {
        var slot = new SlotData(0, slicing, 0, 0, 0);
        var state = new PrinterState(new List<SlotData> { slot }, new List<FanData> { new FanData(0) });
        var (code, _, _) = new PostProcessorMarlin().GetCode(blocks.ToList(), state, 0);
        return (code, slot);
    }

    [Fact]
    public void A_move_writes_the_changed_axes_the_absolute_length_and_the_feed_rate_once()
    {
        var (code, slot) = Write(
            new Move(new ScaledPoint(0, 0, 0), new ScaledPoint(10000, 5000, 200), 30, 0.5, 0),
            new Move(new ScaledPoint(10000, 5000, 200), new ScaledPoint(20000, 5000, 200), 30, 0.25, 0));

        Assert.Contains("G1 X10.000 Y5.000 Z0.200 E0.500 F1800.000 ", code);
        Assert.Contains("G1 X20.000 E0.750 ", code);
        Assert.Equal(0.75, slot.Consumption.TotalAmountPlastic, 6);
    }

    [Fact]
    public void An_arc_on_a_two_feeder_slot_writes_both_feeder_lengths()
    {
        var (code, _) = WriteOn(SlotSlicingType.Composite,
            new ArcMove(new ScaledPoint(0, 0, 0), new ScaledPoint(10000, 10000, 0), new ScaledPoint(0, 10000, 0), ArcMoveType.G2_Clockwise, 30, 0.5, 0.2),
            new Move(new ScaledPoint(10000, 10000, 0), new ScaledPoint(20000, 10000, 0), 30, 0.25, 0));

        Assert.Contains("G2 X10.000 Y10.000 R0.000 T10.000 E0.500 b0.200 ", code);
        Assert.Contains("G1 X20.000 Y10.000 E0.750 ", code);
    }

    [Fact]
    public void A_move_of_a_new_width_is_preceded_by_a_width_and_a_height_marker()
    {
        var (code, _) = Write(new Move(new ScaledPoint(0, 0, 0), new ScaledPoint(10000, 0, 0), 30, 0.5, 0, 1.0, 1.0, 0.45, 0.2));

        Assert.StartsWith(";WIDTH:0.45\n;HEIGHT:0.2\nG1 X10.000 ", code);
    }

    [Fact]
    public void A_retract_writes_a_negative_length_and_a_short_one_nothing()
    {
        var (code, _) = Write(new SetExtruderMode(CoordinateMode.RELATIVE), new Retract(0, 1.5, 40), new Retract(0, 0.0001, 40));

        Assert.Contains("G0 F2400.000 E-1.500 \nG92 E0", code);
        Assert.Equal(2, code.Split("G92").Length);
    }

    [Fact]
    public void A_fan_on_block_turns_the_fan_on_at_the_scaled_speed()
    {
        var (code, _) = Write(new FanOn(0, 50));

        Assert.Contains("M106 P0 S127 ", code);
        Assert.DoesNotContain("M107", code);
    }

    [Fact]
    public void Synchronizing_motions_waits_for_moves_and_keeps_absolute_positioning()
    {
        var (code, _) = Write(new SynchronizeMotions());

        Assert.Contains("M400", code);
        Assert.DoesNotContain("G91", code);
    }
}
