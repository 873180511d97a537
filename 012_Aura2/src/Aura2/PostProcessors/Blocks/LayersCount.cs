/*
 * Holds the total layer count, readable as Count, LayersCount_ or Layers.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class LayersCount : PPBlock
  {
    private readonly int _layerCount;
    public int Count => _layerCount;
    public int LayersCount_ => Count;
    public int Layers => Count;

    public LayersCount(int count)
    {
      _layerCount = count;
    }
  }
}
