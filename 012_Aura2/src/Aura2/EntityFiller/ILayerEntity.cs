/*
 * Exposes which LayerEntity flags an object carries, through one property.
 */
using Aura2.Slicer;

namespace Aura2.EntityFiller;

public interface ILayerEntity
{
    LayerEntity LayerEntity { get; }
}
