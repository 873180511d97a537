using System.Collections.Generic;
using Aura2.PostProcessors.Blocks;

namespace Aura2.PostProcessors
{
    public static partial class BlockHelper
    {
        /// <summary>
        /// Model-path moves and travels split themselves, sharing the extrusion by the ratio.
        /// </summary>
        private static List<PPBlock> SplitBlock(ModelMoveD block, double ratio) => block.SplitAt(ratio);

        private static List<PPBlock> SplitBlock(ModelTravelD block, double ratio) => block.SplitAt(ratio);
    }
}
