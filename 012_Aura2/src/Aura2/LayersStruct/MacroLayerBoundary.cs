using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// One step of a macro layer's boundary chain: the micro layers printed between the Z limits
    /// MinZLimit (exclusive) and MaxZLimit (inclusive). The first macro layer starts its chain at
    /// -1, every later one at -2.
    /// </summary>
    public class MacroLayerBoundary
    {
        public List<MicroLayerContours> MicroLayerList { get; }
        public int MinZLimit { get; }
        public int MaxZLimit { get; }

        public MacroLayerBoundary(List<MicroLayerContours> microLayerList, int minZLimit, int maxZLimit)
        {
            MicroLayerList = microLayerList;
            MinZLimit = minZLimit;
            MaxZLimit = maxZLimit;
        }
    }
}
