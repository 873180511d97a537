/*
 * Stores one 3D point in doubles and exposes it as integer coordinates scaled by one million,
 * recomputed on each read; setting Position divides back by the same factor.
 */
using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities;
using Aura2.Geometry;

namespace Aura2.Slicer;

public class OptimizedPoint3
{
	private ModelPathPointD bqfg;

	public ModelPathPointD ModelPositionMM
	{
		get
		{
			return bqfg;
		}
		private set
		{
			bqfg = value;
		}
	}

	public List<int> usedByFacesList = new List<int>();

	public ScaledPoint Position
	{
		get
		{
			ModelPathPointD own = ModelPositionMM;
			// Floor of the scaled value plus 0.5 rounds halves upward, so a scaled -2.5 becomes -2
			// and 2.5 becomes 3.
			long x = (long)Math.Floor(own.X * 1000000.0 + 0.5);

			own = ModelPositionMM;
			long y = (long)Math.Floor(own.Y * 1000000.0 + 0.5);

			own = ModelPositionMM;
			return new ScaledPoint(x, y, (long)Math.Floor(own.Z * 1000000.0 + 0.5));
		}
		set
		{
			ModelPositionMM = new ModelPathPointD(value.X / 1000000.0, value.Y / 1000000.0, value.Z / 1000000.0);
		}
	}

	public OptimizedPoint3(ScaledPoint position)
	{
		this.Position = position;
	}

	public OptimizedPoint3(Point3D positionMM)
	{
		ModelPositionMM = new ModelPathPointD(positionMM.X, positionMM.Y, positionMM.Z);
	}
}
