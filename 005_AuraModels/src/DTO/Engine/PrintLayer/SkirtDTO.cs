/*
 * Wraps skirt loops as three nested levels of segments, the same shape as BrimDTO, stored
 * unchecked.
 */
namespace Aura.Models.DTO.Engine.PrintLayer;

public class SkirtDTO
{
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> SkirtLoops { get; }

    public SkirtDTO(IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> skirtLoops)
    {
        SkirtLoops = skirtLoops;
    }
}
