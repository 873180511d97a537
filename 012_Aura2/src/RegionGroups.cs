/*
 * Holds one nested list of scaled points plus a lookup of such lists keyed by fill surface role.
 */
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using System.Collections.Generic;

internal sealed class RegionGroups
{
    private readonly Dictionary<FillSurfaceRole, List<List<List<ScaledPoint>>>> _regionsByRole;
    private readonly List<List<List<ScaledPoint>>> _regions;

    /// <summary>
    /// The readonly fields fix which lists this object refers to, but the lists themselves stay
    /// mutable.
    /// </summary>
    private RegionGroups(List<List<List<ScaledPoint>>> regions,
        Dictionary<FillSurfaceRole, List<List<List<ScaledPoint>>>> regionsByRole)
    {
        _regions = regions;
        _regionsByRole = regionsByRole;
    }

    /// <summary>
    /// Returns the stored list itself, so callers' edits change this object's contents.
    /// </summary>
    internal List<List<List<ScaledPoint>>> Regions => _regions;
}
