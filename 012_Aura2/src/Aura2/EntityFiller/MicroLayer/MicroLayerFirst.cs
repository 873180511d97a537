/*
 * Declares a micro-layer type that behaves exactly like MicroLayerMacro: it adds no fields or
 * methods of its own, and its only member is a constructor that forwards every argument to the
 * base unchanged.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using g3;
using Microsoft.Extensions.Logging;

namespace Aura2.EntityFiller.MicroLayer
{
  public class MicroLayerFirst : MicroLayerMacro
  {
    /// <summary>
    /// All setup from the Z height, layer indices, entity and helpers happens in the base
    /// constructor; this body runs nothing extra.
    /// </summary>
    public MicroLayerFirst(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, 
      ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, 
      IEntityFillerFactory eff) 
      : base(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff)
    {
    }
  }
}
