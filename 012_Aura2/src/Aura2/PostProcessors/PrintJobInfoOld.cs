/*
 * Older form of the print job summary: print time and per-extruder plastic and fibre records only,
 * with no model info or nozzle diameter. Both materials share one MaterialConsumptionInfoForLegacy
 * type. Adding works as in PrintJobInfo: the first record for an id is kept, and reads return a
 * new dictionary.
 */
using Newtonsoft.Json;

namespace Aura2.PostProcessors;

public class PrintJobInfoForLegacy : IPrintJobInfo
{
    [JsonProperty("time")]
    public int PrintTime { get; set; }

    IReadOnlyDictionary<int, IExtruderInfo> IPrintJobInfo.ExtruderInfos
    {
        get { return extruders.ToDictionary(a => a.Key, a => (IExtruderInfo)a.Value); }
    }

    [JsonProperty("extruders")]
    private Dictionary<int, ExtruderInfoForLegacy> extruders = new Dictionary<int, ExtruderInfoForLegacy>();

    public PrintJobInfoForLegacy()
    {
        extruders = new Dictionary<int, ExtruderInfoForLegacy>();
    }

    public void AddExtruderInfo(int extruderId, ExtruderInfoForLegacy extruderInfo)
    {
        if (!extruders.ContainsKey(extruderId))
        {
            extruders[extruderId] = extruderInfo;
        }
    }
}

public class ExtruderInfoForLegacy : IExtruderInfo
{
    [JsonProperty("p")]
    public MaterialConsumptionInfoForLegacy Plastic { get; set; }

    [JsonProperty("f")]
    public MaterialConsumptionInfoForLegacy Fiber { get; set; }

    IMaterialConsumptionInfo IExtruderInfo.Plastic => Plastic;
    IMaterialConsumptionInfo IExtruderInfo.Fiber => Fiber;
}
