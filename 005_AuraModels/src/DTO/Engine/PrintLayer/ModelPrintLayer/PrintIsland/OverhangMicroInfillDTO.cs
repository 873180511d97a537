/*
 * Carries one layer's overhang micro infill as segment polygons with AbsoluteZUM and LayerIndex.
 * Its shape matches MicroInfillDTO, but a separate type keeps the two kinds apart.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class OverhangMicroInfillDTO
{
    public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public OverhangMicroInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, long absoluteZUM, int layerIndex)
    {
        SegmentPolygons = segmentPolygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
