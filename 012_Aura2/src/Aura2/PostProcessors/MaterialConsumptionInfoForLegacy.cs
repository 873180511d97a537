/*
 * Holds one material's name and three consumption figures, which Json.NET maps to short JSON keys
 * such as "cons", "cons-m" and "cons-g".
 */
using Newtonsoft.Json;

namespace Aura2.PostProcessors;

public class MaterialConsumptionInfoForLegacy : IMaterialConsumptionInfo
{
    [JsonProperty("name")]
    public string MaterialName { get; set; }
    [JsonProperty("cons")]
    public double Consumption { get; set; }
    [JsonProperty("cons-m")]
    public double ConsumptionM { get; set; }
    [JsonProperty("cons-g")]
    public double ConsumptionG { get; set; }
}
