/*
 * Holds two segment sequences, Polygon and Tail, for one fiber path, stored unchecked and never
 * changed after construction.
 */
namespace Aura.Models.DTO.Engine;

public class PolygonFiberDTO
{
    public IEnumerable<SegmentDTO> Polygon { get; }
    public IEnumerable<SegmentDTO> Tail { get; }

    public PolygonFiberDTO(IEnumerable<SegmentDTO> polygon, IEnumerable<SegmentDTO> tail)
    {
        Polygon = polygon;
        Tail = tail;
    }
}
