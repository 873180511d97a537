/*
 * Carries one layer's overhang solid infill as segment polygons with AbsoluteZUM and LayerIndex.
 * The constructor stores all three values unchecked, and they cannot be changed afterwards.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class OverhangSolidInfillDTO
{
    public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public OverhangSolidInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, long absoluteZUM, int layerIndex)
    {
        SegmentPolygons = segmentPolygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
