using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.TreeBuilder;
using Aura2.Geometry;

namespace Aura.Tests.Engine;

public class GeomInsetTests
{
    private static ScaledPoint P(long x, long y) => new ScaledPoint(x, y, 0L);

    private static List<ScaledPoint> Square(long x0, long y0, long size) =>
        new() { P(x0, y0), P(x0 + size, y0), P(x0 + size, y0 + size), P(x0, y0 + size) };

    [Fact]
    public void Wall_offset_grows_a_square_by_the_distance_in_microns()
    {
        var grown = WallClipperD.OffsetLegacy(new List<List<ScaledPoint>> { Square(0, 0, 1000) }, 250);

        Assert.Single(grown);
        Assert.Equal(1500.0 * 1500.0, WallClipperD.Area(grown[0][0]), 0);
    }

    [Fact]
    public void Single_loop_offset_keeps_its_winding_and_shrinks_with_a_negative_distance()
    {
        var clockwise = Square(0, 0, 1000);
        clockwise.Reverse();

        var shrunk = clockwise.CorrectOffsetDistance4OuterAmide(-100);

        Assert.Single(shrunk);
        Assert.True(shrunk[0].IsClockWise());
        Assert.Equal(800L * 800L, shrunk[0].CalcSize(true));
        Assert.Empty(Square(0, 0, 100).CorrectOffsetDistance4OuterAmide(-60));
    }

    [Fact]
    public void Containment_tells_lying_within_from_touching()
    {
        var outer = Square(0, 0, 1000);

        Assert.True(Square(100, 100, 200).InPath(outer));
        Assert.False(Square(100, 100, 200).PointInPath(outer));
        Assert.True(Square(0, 0, 200).PointInPath(outer));
        Assert.False(Square(900, 900, 200).InPath(outer));
    }

    [Fact]
    public void Subtracting_an_inner_loop_leaves_an_island_with_a_hole()
    {
        var islands = new List<List<ScaledPoint>> { Square(0, 0, 1000) }
            .BoolListToTopPoint(new List<List<ScaledPoint>> { Square(250, 250, 500) }, 10, false, true);

        Assert.Single(islands);
        Assert.Equal(2, islands[0].Count);
        Assert.Equal(1000L * 1000 - 500L * 500, Math.Abs(islands[0].CalcSize()));
    }

    [Fact]
    public void Winding_number_and_island_holes_decide_inside()
    {
        var island = new List<List<ScaledPoint>> { Square(0, 0, 1000), Square(400, 400, 200) };
        var clockwise = Square(0, 0, 1000);
        clockwise.Reverse();

        Assert.Equal(1, PolygonHelper.SurveyorArea(P(10, 10), Square(0, 0, 1000)));
        Assert.Equal(-1, PolygonHelper.SurveyorArea(P(10, 10), clockwise));
        Assert.True(P(100, 100).IsInside(island));
        Assert.False(P(500, 500).IsInside(island));
        Assert.False(P(2000, 500).IsInside(island));
    }

    [Fact]
    public void Loop_cleaning_drops_crowded_and_straight_points()
    {
        var loop = new List<ScaledPoint> { P(0, 0), P(2, 0), P(500, 1), P(1000, 0), P(1000, 1000), P(0, 1000) };

        var cleaned = GenericPathCleanerClass.CleanLoop_TwoStep_BottleneckAndSpikeV5(loop, 5, true);

        Assert.Equal(new[] { P(0, 0), P(1000, 0), P(1000, 1000), P(0, 1000) }, cleaned);
    }

    [Fact]
    public void Gap_paths_are_ordered_from_the_nearer_end()
    {
        var near = new ModelPathSegmentD(new ModelPathPointD(0, 0, 0), new ModelPathPointD(1, 0, 0));
        var far = new ModelPathSegmentD(new ModelPathPointD(10, 0, 0), new ModelPathPointD(3, 0, 0));

        var ordered = ClassicGapGcodeWriter.OrderPaths(new() { new() { far }, new() { near } }, new ModelPathPointD(0, 0, 0));

        Assert.Equal(new ModelPathPointD(1, 0, 0), ordered[0][0].EndPoint);
        Assert.Equal(new ModelPathPointD(3, 0, 0), ordered[1][0].StartPoint);
        Assert.Equal(new ModelPathPointD(10, 0, 0), ordered[1][0].EndPoint);
    }

    [Fact]
    public void Inset_levels_become_trees_with_each_area_under_the_one_containing_it()
    {
        InsetFArea Area(long x0, long size, bool withInner)
        {
            var area = new InsetFArea();
            area.SetOuter(Square(x0, x0, size));
            area.SetInners(withInner ? new List<List<ScaledPoint>> { Square(x0 + 10, x0 + 10, size - 20) } : new());
            area.Polygon = Square(x0 + 5, x0 + 5, size - 10).PolygonConvertToPath(true, 0);
            return area;
        }

        var trees = InsetFiberHelper.InsetFor_Result_Exclude_InnerLessFiber(new()
        {
            new() { Area(0, 1000, true), Area(5000, 1000, false) },
            new() { Area(100, 800, true) },
        });

        var tree = Assert.Single(trees.Trees);
        Assert.Equal(2, tree.Nodes.Count);
        var child = Assert.Single(tree.Nodes[1]);
        Assert.Same(tree.Nodes[0][0], child.Parent);
        Assert.Equal(2, child.Depth);
    }

    [Fact]
    public void A_fibre_tree_of_the_root_alone_gives_the_root_a_path()
    {
        var root = new InsetFArea();
        root.Polygon = Square(0, 0, 1000).PolygonConvertToPath(true, 0);

        var (paths, leaves) = new FiberContourTree(root).GetBestPaths(100, 0);

        Assert.Single(Assert.Single(paths).Nodes);
        Assert.Empty(leaves);
    }
}
