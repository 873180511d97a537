/*
 * Holds one fiber preparation block as a settable main Segment and a settable Tail segment.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.LayersStruct.PrintLayerFirst
{
    public interface IFiberPreparation : IGenerateBlocks
    {
        Segment Segment { get; set; }
        Segment Tail { get; set; }
    }
}
