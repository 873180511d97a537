/*
 * Generates support layer data for the collection's sliced models. If a settings check passes, the
 * sorted pending layer indices go to the filler helper, the grouped support data it returns is
 * applied to the model, and the groups are flattened into one list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.PostProcessors.Blocks;
using Aura2.Slicer;
using g3;
using Unity;
using System.Linq;
using Aura2.Settings;

namespace Aura2.EntityFiller;

public partial class SlicedModelsCollection
{
  private enum EntityPhase
  {
    Initial,

    Intermediate,

    Final
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct LayerContoursContext
  {
    public SlicedModelsCollection Owner;

    public int Start;

    public int End;
  }

  public async Task<List<SupportLayerData>> GenerateSupportLayers(Dictionary<int, (int, LayerEntity)> pendingLayers, GenerationService generation, global::Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox bounds, CancellationToken cancellation)
  {
    List<SupportLayerData> result;
    // When the session settings check fails, no support is generated and an empty list is
    // returned.
    if (!SingletonHolder4417.cwek(SingletonHolder2975.GetSettings(sessionSet)))
    {
      result = new List<SupportLayerData>();
    }
    else
    {
      IEntityFillerHelperWrapper helperWrapper = entityFillerHelper;
      List<ISlicedModel> list = StaticSlot062.ddge(this);
      Dictionary<int, (int, LayerEntity)>.KeyCollection keys = pendingLayers.Keys;
      // Only the dictionary keys are used, sorted ascending, so keys 9, 2, 5 are passed as 2, 5,
      // 9.
      List<List<SupportLayerData>> layers = helperWrapper.AddSupportToSlicedData(list, keys.OrderBy<int, int>((int a) => a).ToList());
      await FillerExtensions.AddSupportToModel(this, layers, generation, bounds, cancellation);
      // Flattens the groups in order, after the model update has completed.
      result = layers.SelectMany((List<SupportLayerData> a) => a).ToList();
    }
    return result;
  }
}
