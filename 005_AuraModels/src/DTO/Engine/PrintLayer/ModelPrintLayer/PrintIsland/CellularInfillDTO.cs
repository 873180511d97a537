/*
 * Carries one layer's cellular infill as segment polygons, tagged with AbsoluteZUM and LayerIndex.
 * All three values are set once by the constructor and are read-only.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class CellularInfillDTO
{
    /// <summary>
    /// Outer sequence holds the polygons; each inner sequence holds one polygon's segments.
    /// </summary>
    public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public CellularInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, long absoluteZUM, int layerIndex)
    {
        SegmentPolygons = segmentPolygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
