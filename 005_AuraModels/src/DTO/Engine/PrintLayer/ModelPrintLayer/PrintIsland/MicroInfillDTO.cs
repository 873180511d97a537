/*
 * Carries one layer's micro infill as segment polygons with AbsoluteZUM and LayerIndex. Its shape
 * matches CellularInfillDTO, but as a separate type it stays distinct at compile time.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class MicroInfillDTO
{
    public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public MicroInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, long absoluteZUM, int layerIndex)
    {
        SegmentPolygons = segmentPolygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
