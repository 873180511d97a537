/*
 * Job summary: a settable PrintTime and a read-only map from int key to extruder info.
 */
using System.Collections.Generic;

namespace Aura2.PostProcessors
{
    public interface IPrintJobInfo
    {
        int PrintTime { get; set; }
        IReadOnlyDictionary<int, IExtruderInfo> ExtruderInfos { get; }
    }
}
