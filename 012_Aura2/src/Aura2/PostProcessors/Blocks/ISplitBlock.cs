/*
 * Lets a block report its length as a double through GetBlockLength.
 */
namespace Aura2.PostProcessors.Blocks
{
    public interface ISplitBlock
    {
        double GetBlockLength();
    }
}
