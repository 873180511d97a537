using System.Collections.Generic;

namespace Aura2.LayersStruct
{
    public sealed class SlicingRuntimeOptions
    {
        /// <summary>
        /// Defaults to an empty list, so no pauses are planned unless set.
        /// </summary>
        public IReadOnlyList<PrintPauseRequest> PrintPauses { get; set; } = new List<PrintPauseRequest>();
    }
}
