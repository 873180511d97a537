using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class PolygonRulesTests
{
    private static ScaledPoint P(long x, long y) => new ScaledPoint(x, y, 0L);

    [Fact]
    public void Path_length_adds_the_closing_edge_only_when_closed()
    {
        var path = new List<ScaledPoint> { P(0, 0), P(300, 0), P(300, 400) };

        Assert.Equal(700, path.GetLength(false));
        Assert.Equal(1200, path.GetLength(true));
    }

    [Fact]
    public void Flipping_if_open_reverses_the_order_and_flips_only_open_paths()
    {
        var closed = new List<Segment> { new(P(0, 0), P(10, 0)), new(P(10, 0), P(0, 0)) };
        var open = new List<Segment> { new(P(0, 0), P(10, 0)), new(P(10, 0), P(10, 10)) };

        var result = new List<List<Segment>> { closed, open }.GetFlippedIfOpen();

        Assert.Equal(P(10, 10), result[0][0].Start);
        Assert.Equal(P(0, 0), result[0][1].End);
        Assert.Same(closed, result[1]);
    }

    [Fact]
    public void Infill_area_needs_enough_area_and_size()
    {
        var square = new List<List<ScaledPoint>> { new() { P(0, 0), P(100, 0), P(100, 100), P(0, 100) } };

        Assert.True(PolygonHelper.ShouldKeepAreaForInfill(square, 10000, 100, 100));
        Assert.False(PolygonHelper.ShouldKeepAreaForInfill(square, 10001, 100, 100));
        Assert.False(PolygonHelper.ShouldKeepAreaForInfill(square, 100, 101, 100));
    }

    [Fact]
    public void New_slot_takes_the_declared_type_default()
    {
        var printerId = Guid.NewGuid();

        var slot = Slot.Create(printerId, 2);

        Assert.Equal((printerId, 2, SlotType.Plastic), (slot.PrinterId, slot.Index, slot.Type));
    }

    [Fact]
    public void Merging_overlapping_lines_keeps_the_midline_of_two_facing_lines()
    {
        var strip = new List<ScaledPoint> { P(0, 0), P(4000, 0), P(4000, 300), P(0, 300) };

        var islands = strip.MergeOverlappingLines(400, 200, 10);

        var midline = Assert.Single(islands, island => island.All(s => s.Start.Y == 150 && s.End.Y == 150));
        Assert.Equal(4000, midline.Sum(s => s.Length));
        Assert.All(midline, s => Assert.Equal(32, s.ExtrusionWidthCorrection));
    }
}
