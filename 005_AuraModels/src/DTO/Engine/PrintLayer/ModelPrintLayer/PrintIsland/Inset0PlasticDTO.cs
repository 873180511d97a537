/*
 * Holds one layer's Inset0 plastic paths, split into Outers and Inners, each three nested levels
 * of segments, plus ABsoluteZUM and LayerIndex, all fixed at construction.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class Inset0PlasticDTO
{
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Outers { get; }
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Inners { get; }
    /// <summary>
    /// Named ABsoluteZUM here while sibling DTOs use AbsoluteZUM, so name-based serialization or
    /// reflection treats them differently.
    /// </summary>
    public long ABsoluteZUM { get; }
    public int LayerIndex { get; }


    public Inset0PlasticDTO(IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> outers,
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> inners, long aBsoluteZUM, int layerIndex)
    {
        Outers = outers;
        Inners = inners;
        ABsoluteZUM = aBsoluteZUM;
        LayerIndex = layerIndex;
    }
}
