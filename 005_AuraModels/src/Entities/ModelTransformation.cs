/*
 * Groups per-axis mirror flags with the rotation, scale and translation that describe a model's
 * transformation.
 */
namespace Aura.Models.Entities;

public class Mirror
{
    public bool X { get; set; }
    public bool Y { get; set; }
    public bool Z { get; set; }
}

public class ModelTransformation
{
    public Mirror Mirror { get; set; }
    public Rotation Rotation { get; set; }
    public Point3D Scale { get; set; }
    public Point3D Translation { get; set; }
}
