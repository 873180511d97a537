/*
 * Carries one layer's InsetsX fiber paths as PolygonFiberDTO entries, each a polygon plus tail,
 * with AbsoluteZUM and LayerIndex.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

public class InsetsXFiberDTO
{
    public IEnumerable<PolygonFiberDTO> Polygons { get; }
    public long AbsoluteZUM { get; }
    public int LayerIndex { get; }


    public InsetsXFiberDTO(IEnumerable<PolygonFiberDTO> polygons, long absoluteZUM, int layerIndex)
    {
        Polygons = polygons;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
    }
}
