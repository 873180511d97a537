/*
 * Each mask holds one region of a layer, as nested lists of scaled points, and a priority that
 * settles overlaps. Regions are narrowed to the layer's own area with TrimByLayerArea and made
 * disjoint pairwise with TrimByOtherMask.
 */
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.Mask;

public abstract class BaseMask
{
    public LayerEntity LayerEntity { get; }
    public int Priority { get; }
    public List<List<List<ScaledPoint>>> AllArea { get; private set; }
    public SessionSet SessionSet { get; private set; }

    public BaseMask(int priority, List<List<List<ScaledPoint>>> allArea, SessionSet sessionSet,
        LayerEntity layerEntity)
    {
        LayerEntity = layerEntity;
        Priority = priority;
        AllArea = allArea;
        SessionSet = sessionSet;
    }

    public void TrimByLayerArea(List<List<List<ScaledPoint>>> layerAllArea)
    {
        AllArea = GeometryExtension.IntersectLayerRegions(
            AllArea,
            layerAllArea);
    }

    /// <summary>
    /// The lower Priority value keeps the shared area. With this mask at 2 and the other at 1, this
    /// mask loses the overlap. On equal priorities the other mask is the one cut.
    /// </summary>
    public virtual void TrimByOtherMask(BaseMask otherMask)
    {
        if (otherMask.Priority < Priority)
        {
            AllArea = GeometryExtension.SubtractLayerRegions(
                AllArea,
                otherMask.AllArea);
        }
        else
        {
            otherMask.AllArea = GeometryExtension.SubtractLayerRegions(
                otherMask.AllArea,
                AllArea);
        }
    }
}
