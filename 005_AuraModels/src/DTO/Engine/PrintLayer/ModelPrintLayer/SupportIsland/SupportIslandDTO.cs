/*
 * Holds one support island as perimeter polygons and infill polygons, each an outer sequence of
 * segment sequences, fixed at construction.
 */
namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.SupportIsland;

public class SupportIslandDTO
{
    public IEnumerable<IEnumerable<SegmentDTO>> Perimeters { get; }
    public IEnumerable<IEnumerable<SegmentDTO>> Infill { get; }

    public SupportIslandDTO(IEnumerable<IEnumerable<SegmentDTO>> perimeters, IEnumerable<IEnumerable<SegmentDTO>> infill)
    {
        Perimeters = perimeters;
        Infill = infill;
    }
}
