/*
 * Wraps brim loops as three nested levels of segments, stored as passed with no checks.
 */
namespace Aura.Models.DTO.Engine.PrintLayer;

public class BrimDTO
{
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> BrimLoops { get; }

    public BrimDTO(IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> brimLoops)
    {
        BrimLoops = brimLoops;
    }
}
