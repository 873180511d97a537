/*
 * Describes a rotation as an axis vector plus an angle in radians.
 */
namespace Aura.Models.Entities;

public class Rotation
{
	public Point3D AxisVector { get; set; }
	public double AngleRadians { get; set; }

	public Rotation(){}
}
