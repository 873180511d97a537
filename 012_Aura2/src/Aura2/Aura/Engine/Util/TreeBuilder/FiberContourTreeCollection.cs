/*
 * Builds one FiberContourTree per area in the first level, then passes each later level's areas
 * one level at a time to TreeCollectionHelper.AddToBestNode, with a parent id that grows by one
 * per level.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

public class FiberContourTreeCollection
{
    public List<FiberContourTree> Trees { get; private set; }

    public FiberContourTreeCollection(List<List<InsetFArea>> polygons)
    {
        Trees = new List<FiberContourTree>();
        // Null or empty input leaves Trees as an empty list.
        if (polygons == null || !polygons.Any())
        {
            return;
        }

        foreach (var polygon in polygons.First())
        {
            var tree = new FiberContourTree(polygon);
            Trees.Add(tree);
        }

        BuildUntilEnd(polygons);
    }

    private void BuildUntilEnd(List<List<InsetFArea>> polygons)
    {
        int parentId = 1;
        while (true)
        {
            if (polygons.Count == 1)
            {
                return;
            }

            var nextPolygons = polygons.Skip(1).ToList();
            foreach (var polygon in nextPolygons.First())
            {
                var tempTrees = Trees;
                // A property can't be passed by ref, so Trees goes through a local and is written
                // back afterwards.
                TreeCollectionHelper.AddToBestNode(polygon, parentId, ref tempTrees);
                Trees = tempTrees;
            }

            // For example, the second level's areas get parentId 1 and the third level's get 2.
            parentId = parentId + 1;
            polygons = nextPolygons;
        }
    }
}
