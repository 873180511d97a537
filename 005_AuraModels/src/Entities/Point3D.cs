/*
 * Mutable 3D point that is cloned by copying its coordinates and ordered lexicographically by X,
 * then Y, then Z.
 */
using System;

namespace Aura.Models.Entities
{
	public class Point3D : ICloneable
	{
		public virtual double X { get; set; }
		public virtual double Y { get; set; }
		public virtual double Z { get; set; }

		public Point3D(double x = 0, double y = 0, double z = 0)
		{
			X = x;
			Y = y;
			Z = z;
		}

		protected Point3D() { } // for EF

		protected Point3D(Point3D another)
		{
			X = another.X;
			Y = another.Y;
			Z = another.Z;	
		}
		
		public object Clone()
		{
			return new Point3D(this);
		}
		
		/// <summary>
		/// Returns -1, 0 or 1. For (1,5,0) against (1,2,9), X ties and Y decides, giving 1.
		/// </summary>
		public static int LexicographicCompare(Point3D a, Point3D b)
		{
			if (a.X < b.X) return -1;
			if (a.X > b.X) return 1;
			if (a.Y < b.Y) return -1;
			if (a.Y > b.Y) return 1;
			if (a.Z < b.Z) return -1;
			if (a.Z > b.Z) return 1;
			return 0;
		}
	}
}
