/*
 * Support-blocking mask kind that adds nothing to BaseMask and just forwards its constructor
 * arguments.
 */
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.Mask;

public class BlockSupportMask(
    int priority,
    List<List<List<ScaledPoint>>> allArea,
    SessionSet sessionSet,
    LayerEntity layerEntity) : BaseMask(priority, allArea, sessionSet, layerEntity)
{
    
}
