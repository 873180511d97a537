/*
 * Holds one layer's InsetX plastic paths as Outers and Inners, each three nested levels of
 * segments, with AbsoluteZUM and LayerIndex. Its shape matches Inset0PlasticDTO apart from the
 * AbsoluteZUM spelling, and no value is checked.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class InsetXPlasticDTO
{
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Outers { get; }
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Inners { get; }

    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public InsetXPlasticDTO(IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> outers,
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> inners, long absoluteZUM, int layerIndex)
    {
        Outers = outers;
        Inners = inners;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
