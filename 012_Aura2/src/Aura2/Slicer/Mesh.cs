/*
 * Triangle list with bounding-box corners; every member may be null.
 */
using Aura2.Aura.Models.Entities;

namespace Aura2.Slicer;

public class Mesh
{
    public List<Triangle>? Triangles { get; set; }

    public Point3D? BoxMin { get; set; }

    public Point3D? BoxMax { get; set; }
}
