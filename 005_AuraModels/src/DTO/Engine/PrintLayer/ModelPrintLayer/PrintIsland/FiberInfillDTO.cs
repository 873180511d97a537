/*
 * Carries one layer's fiber infill as PolygonFiberDTO entries, each a polygon with its tail,
 * tagged with AbsoluteZUM and LayerIndex.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class FiberInfillDTO
{
    public IEnumerable<PolygonFiberDTO> Polygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }

    public FiberInfillDTO(IEnumerable<PolygonFiberDTO> polygons, long absoluteZUM, int layerIndex)
    {
        Polygons = polygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
