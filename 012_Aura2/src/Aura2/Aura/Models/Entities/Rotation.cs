/*
 * Describes a rotation as an axis vector plus an angle in radians.
 */
using System;


namespace Aura2.Aura.Models.Entities
{
    public class Rotation
    {
        public Point3D AxisVector { get; set; }
        public Double AngleRadians { get; set; }   
    }
}
