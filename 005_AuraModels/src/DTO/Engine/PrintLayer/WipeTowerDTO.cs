/*
 * Holds the wipe tower's print polygons and its own brim, both stored as sequences of segment
 * sequences and set once.
 */
namespace Aura.Models.DTO.Engine.PrintLayer;

public class WipeTowerDTO
{
    public IEnumerable<IEnumerable<SegmentDTO>> PrintPolygon { get; }
    public IEnumerable<IEnumerable<SegmentDTO>> Brim { get; }

    public WipeTowerDTO(IEnumerable<IEnumerable<SegmentDTO>> printPolygon, IEnumerable<IEnumerable<SegmentDTO>> brim)
    {
        PrintPolygon = printPolygon;
        Brim = brim;
    }
}
