/*
 * Full-layer mask kind that relies entirely on BaseMask for its area, priority and trimming.
 */
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.Mask;

public class FullMask(
    int priority,
    List<List<List<ScaledPoint>>> allArea,
    SessionSet sessionSet,
    LayerEntity layerEntity) : BaseMask(priority, allArea, sessionSet, layerEntity)
{
    
}
