using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer
{
    public sealed class ModelPrintLayer : IModelPrintLayer
    {
        public List<PrintIsland.IPrintIsland> Islands { get; set; }
        public int AbsoluteZUM { get; private set; } // нужен что бы избежать ошибок округления
        public int ObjectId { get; set; } = -1;
        public ModelPrintLayer(int absoluteZUM)
        {
            Islands = new List<PrintIsland.IPrintIsland>();
            AbsoluteZUM = absoluteZUM;
        }

        /// <summary>
        /// A layer with no islands is empty. It is also empty when every island is empty.
        /// </summary>
        public bool IsEmpty()
            => !Islands.TrueAny() ? true : Islands.Count(a => a.IsEmpty()) == Islands.Count;

        /// <summary>
        /// This is true when at least one island has reinforced insets. With no islands, it is
        /// false.
        /// </summary>
        public bool HasReinforcedInsets()
            => !Islands.TrueAny() ? false : Islands.Count(a => a.HasReinforcedInsets()) > 0;
        /// <summary>
        /// Same rule as for insets, applied to reinforced infills.
        /// </summary>
        public bool HasReinforcedInfills()
            => !Islands.TrueAny() ? false : Islands.Count(a => a.HasReinforcedInfills()) > 0;

        public List<MarkerPartData> MarkerPartDatas { get; set; }
    }
}
