/*
 * Adds no fields or behaviour to PPBlock, so a Parking block is told apart only by its type.
 */
namespace Aura2.PostProcessors.Blocks
{
    public class Parking : PPBlock
    {
        #region Public constructors

        public Parking()
        {
        }

        #endregion
    }
}
