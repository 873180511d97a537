/*
 * Declares plain data holders nested in MicroLayerMacro, each grouping nested lists of ScaledPoint
 * geometry. Most collection properties start as empty lists, so readers can iterate without null
 * checks. The init accessors fix the references once initialization ends, but the lists themselves
 * stay mutable.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;

namespace Aura2.EntityFiller.MicroLayer
{
	public partial class MicroLayerMacro
	{
		internal sealed partial class FillResult
		{
			public List<List<List<ScaledPoint>>> Areas { get; init; } = new List<List<List<ScaledPoint>>>();
			public List<List<List<ScaledPoint>>> InnerAreas { get; init; } = new List<List<List<ScaledPoint>>>();
			/// <summary>
			/// Reads and writes the field options, so Options can be assigned only in an object
			/// initializer.
			/// </summary>
			public FiberResult Options
			{
				get { return options; }
				init { options = value; }
			}
		}

		internal sealed class FillBatch
		{
			public List<PolygonFiber> Fibers { get; init; } = new List<PolygonFiber>();
			public List<List<List<ScaledPoint>>> PrimaryAreas { get; init; } = new List<List<List<ScaledPoint>>>();
			public List<List<List<ScaledPoint>>> SecondaryAreas { get; init; } = new List<List<List<ScaledPoint>>>();
			public List<List<List<ScaledPoint>>> OuterAreas { get; init; } = new List<List<List<ScaledPoint>>>();
			public List<List<List<ScaledPoint>>> InnerAreas { get; init; } = new List<List<List<ScaledPoint>>>();
			/// <summary>
			/// Defaults to 0 when the initializer omits it.
			/// </summary>
			public int Level { get; init; }
		}

		internal sealed class IndexedFiber
		{
			/// <summary>
			/// Because of required, an object initializer must set both Fiber and Index.
			/// </summary>
			public required PolygonFiber Fiber { get; init; }
			public required int Index { get; init; }
			public List<int> LinkedIndices { get; init; } = new List<int>();
		}

		internal sealed class FiberGroup
		{
			public List<List<List<ScaledPoint>>> Areas { get; init; } = new List<List<List<ScaledPoint>>>();
			/// <summary>
			/// Unlike its siblings, Contour has no default and stays null unless set.
			/// </summary>
			public List<ScaledPoint> Contour { get; init; }
			/// <summary>
			/// Starts as a shared empty array rather than null.
			/// </summary>
			public IReadOnlyCollection<List<ScaledPoint>> Holes { get; init; } = Array.Empty<List<ScaledPoint>>();
		}
	}
}
