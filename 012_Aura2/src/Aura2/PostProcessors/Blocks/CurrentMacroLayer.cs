/*
 * Marks the start of a macro layer with its number and height. MacroLayer and LayerNr both return
 * the same number as MacroLayerNumber.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class CurrentMacroLayer : PPBlock
  {
    private readonly int _macroLayerNumber;
    private readonly float _layerHeight;

    public int MacroLayerNumber => _macroLayerNumber;
    public int MacroLayer => MacroLayerNumber;
    public int LayerNr => MacroLayerNumber;

    public float LayerHeight => _layerHeight;

    public CurrentMacroLayer(int macroLayerNumber, float layerHeight)
    {
      _macroLayerNumber = macroLayerNumber;
      _layerHeight = layerHeight;
    }
  }
}
