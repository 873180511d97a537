using Aura2.LayersStruct;

namespace Aura2.EntityFiller.MicroLayer
{
  public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
  {
  }
}
