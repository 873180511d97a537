/*
 * Holds skirt loops as settable nested segment lists and returns island areas as nested
 * ScaledPoint lists.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PrintLayerFirst
{
    public interface IModelSkirt : IGenerateBlocks
    {
        List<List<List<Segment>>> SkirtLoops { get; set; }
        List<List<List<ScaledPoint>>> GetIslandList();
    }
}
