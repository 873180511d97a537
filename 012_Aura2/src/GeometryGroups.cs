/*
 * Holds one surface geometry plus a lookup of geometries keyed by fill surface role, both fixed at
 * construction.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.MicroLayer;
using System.Collections.Generic;

internal sealed class GeometryGroups
{
    private readonly Dictionary<FillSurfaceRole, SurfaceGeometryD> _geometryByRole;
    private readonly SurfaceGeometryD _geometry;

    /// <summary>
    /// Private, so only members of this class can create instances.
    /// </summary>
    private GeometryGroups(SurfaceGeometryD geometry,
        Dictionary<FillSurfaceRole, SurfaceGeometryD> geometryByRole)
    {
        _geometry = geometry;
        _geometryByRole = geometryByRole;
    }

    internal SurfaceGeometryD Geometry => _geometry;
}
