using Aura2.Geometry;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;

namespace Aura.Tests.Engine;

public class BlockSplitTests
{
    [Fact]
    public void A_move_splits_at_the_ratio_and_its_pieces_share_the_extrusion()
    {
        var move = new Move(new ScaledPoint(0, 0, 200), new ScaledPoint(4000, 0, 200), 30, 2.0, 0.5);

        var pieces = BlockHelper.SplitBlock(move, 0.25).Cast<Move>().ToList();

        Assert.Equal(new ScaledPoint(1000, 0, 200), pieces[0].Segment.End);
        Assert.Equal(new ScaledPoint(1000, 0, 200), pieces[1].Segment.Start);
        Assert.Equal((0.5, 1.5), (pieces[0].ExtrusionDeltaPlastic, pieces[1].ExtrusionDeltaPlastic));
        Assert.Equal(0.5, pieces[0].ExtrusionDeltaFiber + pieces[1].ExtrusionDeltaFiber, 9);
        Assert.Single(BlockHelper.SplitBlock(move, 1.5));
    }

    [Fact]
    public void An_arc_splits_on_the_circle_keeping_its_centre()
    {
        var arc = new ArcMove(new ScaledPoint(1000, 0), new ScaledPoint(-1000, 0), new ScaledPoint(0, 0),
            ArcMoveType.G3_CounterClockwise, 30, 1.0, 0);

        var pieces = BlockHelper.SplitBlock(arc, 0.5).Cast<ArcMove>().ToList();

        Assert.Equal(2, pieces.Count);
        Assert.All(pieces, p => Assert.Equal(new ScaledPoint(0, 0), p.CenterPoint));
        Assert.Equal(pieces[0].EndPoint, pieces[1].StartPoint);
        Assert.Equal(1000, Math.Abs(pieces[0].EndPoint.Y), 1.0);
    }

    [Fact]
    public void A_quarter_arc_splits_on_the_side_its_direction_turns_through()
    {
        ScaledPoint start = new(1000, 0), end = new(0, 1000), centre = new(0, 0);

        var ccw = BlockHelper.SplitBlock(new ArcMove(start, end, centre, ArcMoveType.G3_CounterClockwise, 30, 1.0, 0), 0.5).Cast<ArcMove>().First();
        var cw = BlockHelper.SplitBlock(new ArcMove(start, end, centre, ArcMoveType.G2_Clockwise, 30, 1.0, 0), 0.5).Cast<ArcMove>().First();

        Assert.True(ccw.EndPoint.X > 0 && ccw.EndPoint.Y > 0, ccw.EndPoint.ToString());
        Assert.True(cw.EndPoint.X < 0 && cw.EndPoint.Y < 0, cw.EndPoint.ToString());
    }
}
