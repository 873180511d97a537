/*
 * Assembles everything printed on one layer: the per-model layers, three separate support island
 * lists (thick, thin and interface), the brim, the skirt and the wipe tower, along with
 * AbsoluteZUM and MacroLayerIndex. PrintLayerMacroDTO lists these objects. Their members nest down
 * through PrintLayerModelDTO and the island DTOs to SegmentDTO, and every value is assigned once
 * without null checks.
 */
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer;

namespace Aura.Models.DTO.Engine.PrintLayer;

public class PrintLayerDTO
{
    public IEnumerable<PrintLayerModelDTO> PrintLayerModels { get; }
    /// <summary>
    /// SupportIslandDTO is qualified through ModelPrintLayer.SupportIsland because only the
    /// ModelPrintLayer namespace is imported.
    /// </summary>
    public IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> SupportThick { get; }
    public IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> SupportThin { get; }
    public IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> SupportInterface { get; }
    public long AbsoluteZUM { get; }
    public int MacroLayerIndex { get; }
    public BrimDTO Brim { get; }
    public SkirtDTO Skirt { get; }
    public WipeTowerDTO WipeTower { get; }

    public PrintLayerDTO(IEnumerable<PrintLayerModelDTO> printLayerModels,
        IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> supportThick,
        IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> supportThin,
        IEnumerable<ModelPrintLayer.SupportIsland.SupportIslandDTO> supportInterface, long absoluteZUM, int macroLayerIndex,
        BrimDTO brim, SkirtDTO skirt, WipeTowerDTO wipeTower)
    {
        PrintLayerModels = printLayerModels;
        SupportThick = supportThick;
        SupportThin = supportThin;
        SupportInterface = supportInterface;
        AbsoluteZUM = absoluteZUM;
        MacroLayerIndex = macroLayerIndex;
        Brim = brim;
        Skirt = skirt;
        WipeTower = wipeTower;
    }
}
