/*
 * Pairs a three-level nested list of ScaledPoint values with a first macro-layer index, both set
 * once at construction and exposed read-only.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.EntityFiller.MicroLayer;

public sealed class SkinEntry
{
    private readonly List<List<List<ScaledPoint>>> area;

    private readonly int firstMacroLayerIndex;

    public List<List<List<ScaledPoint>>> Area => area;

    public int FirstMacroLayerIndex => firstMacroLayerIndex;

    /// <summary>
    /// The list is stored by reference, not copied, so later changes to the caller's list appear
    /// through Area.
    /// </summary>
    public SkinEntry(List<List<List<ScaledPoint>>> area, int firstMacroLayerIndex)
    {
        this.area = area;
        this.firstMacroLayerIndex = firstMacroLayerIndex;
    }
}
