/*
 * Supplies an ExtrusionPath chosen by one int, infillSBottomLayerCount.
 */
namespace Aura2.LayersStruct
{
    public interface IExtrusionPathProvider
    {
        ExtrusionPath FindExtrusionPath(int infillSBottomLayerCount);
    }
}
