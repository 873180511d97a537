/*
 * Data classes that Newtonsoft.Json writes and reads as a print job summary: print time, model
 * geometry and layer heights, and per-extruder records keyed by integer id, each with plastic and
 * fibre consumption. The JsonProperty attributes fix the JSON names, including the short "p" and
 * "f" keys. Callers fill a job through AddExtruderInfo, and code that only knows IPrintJobInfo
 * reads the extruders through a read-only interface view.
 */
using Aura2.Aura.Models.Entities;
using Newtonsoft.Json;

namespace Aura2.PostProcessors;

public class PrintJobInfo : IPrintJobInfo
{
    [JsonProperty("time")]
    public int PrintTime { get; set; }

    [JsonProperty("model_info")]
    public ModelInfo ModelInfo { get; set; }

    IReadOnlyDictionary<int, IExtruderInfo> IPrintJobInfo.ExtruderInfos
    {
        // ToDictionary builds a new dictionary on every read, so changing the result never touches
        // the stored extruders.
        get { return extruders.ToDictionary(a => a.Key, a => (IExtruderInfo)a.Value); }
    }

    /// <summary>
    /// JsonProperty makes Newtonsoft include this private field, and its int keys appear in JSON as
    /// strings such as "0".
    /// </summary>
    [JsonProperty("extruders")]
    private Dictionary<int, ExtruderInfo> extruders = new Dictionary<int, ExtruderInfo>();

    public PrintJobInfo()
    {
        extruders = new Dictionary<int, ExtruderInfo>();
    }

    public void AddExtruderInfo(int extruderId, ExtruderInfo extruderInfo)
    {
        // The first record for an id wins: AddExtruderInfo(1, a) followed by AddExtruderInfo(1, b)
        // keeps a and drops b without an error.
        if (!extruders.ContainsKey(extruderId))
        {
            extruders[extruderId] = extruderInfo;
        }
    }
}

public class ExtruderInfo : IExtruderInfo
{
    [JsonProperty("nozzle_diameter")]
    public double NozzleDiameter { get; set; }

    [JsonProperty("p")]
    public PlasticConsumptionInfo Plastic { get; set; }

    [JsonProperty("f")]
    public FiberConsumptionInfo Fiber { get; set; }

    /// <summary>
    /// Both interface views return the concrete objects as they are, including null when nothing
    /// was assigned.
    /// </summary>
    IMaterialConsumptionInfo IExtruderInfo.Plastic => Plastic;
    IMaterialConsumptionInfo IExtruderInfo.Fiber => Fiber;
}

public class MaterialConsumptionInfo : IMaterialConsumptionInfo
{
    [JsonProperty("name")]
    public string MaterialName { get; set; }

    [JsonProperty("weight")]
    public double Weight { get; set; }

    [JsonProperty("cost")]
    public double Cost { get; set; }
}

/// <summary>
/// Plastic carries both length and volume; the fibre type below carries length only.
/// </summary>
public class PlasticConsumptionInfo : MaterialConsumptionInfo
{
    [JsonProperty("length")]
    public double Length { get; set; }

    [JsonProperty("volume")]
    public double Volume { get; set; }
}

public class FiberConsumptionInfo : MaterialConsumptionInfo
{
    [JsonProperty("length")]
    public double Length { get; set; }
}

public class ModelInfo
{
    [JsonProperty("total_layers")]
    public int TotalLayers { get; set; }

    [JsonProperty("total_height")]
    public double TotalHeight { get; set; }

    [JsonProperty("boundingbox_min")]
    public Point3D BoundingboxMin { get; set; }

    [JsonProperty("boundingbox_max")]
    public Point3D BoundingboxMax { get; set; }

    [JsonProperty("macro_layer_height")]
    public double MacroLayerHeight { get; set; }

    [JsonProperty("shell_height")]
    public double ShellHeight { get; set; }

    [JsonProperty("plastic_perimeter_height")]
    public double PlasticPerimeterHeight { get; set; }

    [JsonProperty("infill_height")]
    public double InfillHeight { get; set; }

    [JsonProperty("thick_support_layer_height")]
    public double ThickSupportLayerHeight { get; set; }
}
