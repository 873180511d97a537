/*
 * Pairs a layer index with auxiliary and exhaust fan power percentages.
 */
namespace Aura.Models.Entities;

public class LayersAndFanSpeedsModel
{
    public int LayerIndex { get; set; }
    public int AuxiliaryFanPowerPercentage { get; set; }
    public int ExhaustFanPowerPercentage { get; set; }
}
