/*
 * Holds brim loops as settable nested segment lists and returns island areas as nested ScaledPoint
 * lists.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PrintLayerFirst
{
    public interface IModelBrim : IGenerateBlocks
    {
        List<List<List<Segment>>> BrimLoops { get; set; }

        List<List<List<ScaledPoint>>> GetIslandList();
    }
}
