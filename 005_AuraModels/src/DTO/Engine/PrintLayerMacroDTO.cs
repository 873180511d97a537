/*
 * Groups several PrintLayerDTO values under one macro Index and a double Height; the constructor
 * stores all three without checks.
 */
using Aura.Models.DTO.Engine.PrintLayer;

namespace Aura.Models.DTO.Engine;

public class PrintLayerMacroDTO
{
    public int Index { get; }
    public double Height { get; }

    public IEnumerable<PrintLayerDTO> PrintLayers { get; }

    public PrintLayerMacroDTO(int index, double height, IEnumerable<PrintLayerDTO> printLayers)
    {
        Index = index;
        Height = height;
        PrintLayers = printLayers;
    }
}
