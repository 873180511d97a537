/*
 * Holds an axis-aligned bounding box in millimetres, built from every point of every path of a
 * surface, and derives its centre and size from it. For example, X from 2 to 6 gives a centre of 4
 * and a width of 4.
 */
using System;
using System.Linq;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
	public readonly record struct ModelPathBoundsD(double MinXMM, double MinYMM, double MaxXMM, double MaxYMM)
	{
		public double CenterXMM
		{
			get
			{
				return (this.MinXMM + this.MaxXMM) / 2.0;
			}
		}

		public double CenterYMM
		{
			get
			{
				return (this.MinYMM + this.MaxYMM) / 2.0;
			}
		}

		public double WidthMM
		{
			get
			{
				return this.MaxXMM - this.MinXMM;
			}
		}

		public double HeightMM
		{
			get
			{
				return this.MaxYMM - this.MinYMM;
			}
		}

		public static ModelPathBoundsD FromSurface(SurfaceGeometryD surface)
		{
			if (surface == null)
			{
				throw new ArgumentNullException("surface");
			}
			PathsD pathsD = Holder3502.caoa(surface);
			// Outer and hole paths are pooled together. A surface with no points throws before Min
			// or Max would fail on an empty sequence.
			PointD[] array = pathsD.SelectMany(path => path).ToArray<PointD>();
			if (array.Length == 0)
			{
				throw new ArgumentException("empty", "surface");
			}
			double minXMM = array.Min(p => p.x);
			double minYMM = array.Min(p => p.y);
			double maxXMM = array.Max(p => p.x);
			double maxYMM = array.Max(p => p.y);
			return new ModelPathBoundsD(minXMM, minYMM, maxXMM, maxYMM);
		}
	}
}
