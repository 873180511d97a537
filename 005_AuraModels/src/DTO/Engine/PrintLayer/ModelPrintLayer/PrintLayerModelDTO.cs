/*
 * Groups the PrintIslandDTO islands of one model on a layer together with that layer's
 * AbsoluteZUM, stored as passed.
 */
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer;

public class PrintLayerModelDTO
{
    public IEnumerable<PrintIslandDTO> Islands { get; }
    public long AbsoluteZUM { get; }

    public PrintLayerModelDTO(IEnumerable<PrintIslandDTO> islands, long absoluteZUM)
    {
        Islands = islands;
        AbsoluteZUM = absoluteZUM;
    }
}
