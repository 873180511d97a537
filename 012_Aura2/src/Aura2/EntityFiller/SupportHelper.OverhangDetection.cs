/*
 * Supplies polygon helpers and entry points used to find overhangs for support generation.
 * Surfaces are stored as nested point lists, where each surface's first contour is the outer
 * boundary and later contours follow it. Surfaces are converted to PathsD, clipped or offset, and
 * converted back through closed regions into nested point lists. Every tolerance comparison and
 * clip uses the same clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision value.
 * DetectOverhangsAsync starts the asynchronous detection, ProcessLayersParallel runs per-layer
 * work through one shared context, and AddOverhangRegions merges found regions into both the
 * result list and the layer list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Aura2.EntityFiller;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller
{
	public static partial class SupportHelper
	{
		/// <summary>
		/// Keeps only surfaces whose first contour exists and has at least 8 points, dropping later
		/// contours under 8 points one by one, and returns copies of the kept lists. A null input
		/// yields an empty list.
		/// </summary>
		private static List<List<List<ScaledPoint>>> FilterSmallPolygons(IEnumerable<List<List<ScaledPoint>>> surfaces)
		{
			List<List<ScaledPoint>> list = null;
			int count = 0;

			List<List<List<ScaledPoint>>> list2 = new List<List<List<ScaledPoint>>>();
			if (surfaces == null)
			{
				return list2;
			}
			foreach (List<List<ScaledPoint>> list3 in surfaces)
			{
				// If the outer contour fails the 8-point check, the whole surface is discarded,
				// holes included.
				if (list3 != null && list3.Count > 0 && list3[0] != null && list3[0].Count >= 8)
				{
					list = new List<List<ScaledPoint>>
					{
						new List<ScaledPoint>(list3[0])
					};
					count = 1;
					for (; count < list3.Count; count++)
					{
						List<ScaledPoint> list4 = list3[count];
						if (list4 != null && list4.Count >= 8)
						{
							list.Add(new List<ScaledPoint>(list4));
						}
					}
					list2.Add(list);
				}
			}
			return list2;
		}

		/// <summary>
		/// Turns every contour of every surface into a polygon path and collects them into one
		/// PathsD, treating the first contour of each surface as outer.
		/// </summary>
		private static PathsD BuildClipperPaths(IEnumerable<List<List<ScaledPoint>>> surfaces)
		{
			bool isOuter = false;
			PathsD result = PolyTreeGeometryHelper.CreatePathsFromListPolygonPoints(PathKind.PK_PATH_POLYGON, 0);
			using (List<List<List<ScaledPoint>>>.Enumerator enumerator = surfaces.ToList<List<List<ScaledPoint>>>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<List<ScaledPoint>> current = enumerator.Current;
					for (int j = 0; j < current.Count; j++)
					{
						PathD path = PolyTreeGeometryHelper.ConvertListPolyScaledPointToEntitiesPathD(current[j], PathKind.PK_PATH_POLYGON);
						isOuter = j == 0;
						// Consecutive duplicates are trimmed only when the area test disagrees
						// with the contour's role: an outer contour whose area is not above the
						// precision, or a later contour whose area is above it. The path is added
						// either way.
						if (PolyTreeGeometryHelper.GetPathDAreaScaled(path) > clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision != isOuter)
						{
							PolyTreeGeometryHelper.TrimPathRemoveConsecutiveDuplicates(path);
						}
						TreeGeometryHelper.AddRuleToPathsD(result, path);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Offsets all surfaces by a distance given in scaled integer units, which is converted to
		/// millimetres first, using mitred joins. When the tree is split into closed regions,
		/// overlapping results merge under the non-zero fill, and each region becomes one surface.
		/// Empty input returns an empty list without calling the offset.
		/// </summary>
		private static List<List<List<ScaledPoint>>> InflatePolygonsLong(IEnumerable<List<List<ScaledPoint>>> surfaces, long offsetScaled)
		{
			PathsD pathsD = PolyTreeGeometryHelper.ConvertSurfacesToPathsD(surfaces);
			if (PolyTreeGeometryHelper.CountPathsInPathsD(pathsD) == 0)
			{
				return new List<List<List<ScaledPoint>>>();
			}
			PathsD paths = PolyTreeGeometryHelper.TreeInflatePaths(pathsD, Scaling.ConvertIntToMM(offsetScaled), TreeJoinType.TREE_JOIN_MITER, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 8.0, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26);
			List<List<List<ScaledPoint>>> list = new List<List<List<ScaledPoint>>>();
			using (List<ClosedRegionD>.Enumerator enumerator = PolyTreeGeometryHelper.ConvertTreeToListClosedRegions(paths, TreeFillRule.TRFR_NON_ZERO, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ClosedRegionD cr = enumerator.Current;
					list.Add(new List<List<ScaledPoint>>(PolyTreeGeometryHelper.ConvertPolygonToListPolyScaledPoint(PolyTreeGeometryHelper.ConvertClosedRegionToPolygon(cr))));
				}
			}
			return list;
		}

		/// <summary>
		/// Same pipeline as InflatePolygonsLong, but the offset is already in millimetres and goes
		/// through InflatePathsDReplace.
		/// </summary>
		private static List<List<List<ScaledPoint>>> InflatePolygons(IEnumerable<List<List<ScaledPoint>>> surfaces, double extrusionWidthMM)
		{
			PathsD pathsD = PolyTreeGeometryHelper.ConvertSurfacesToPathsD(surfaces);
			if (PolyTreeGeometryHelper.CountPathsInPathsD(pathsD) == 0)
			{
				return new List<List<List<ScaledPoint>>>();
			}
			PathsD paths = PolyTreeGeometryHelper.InflatePathsDReplace(pathsD, extrusionWidthMM, false, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision);
			List<List<List<ScaledPoint>>> list = new List<List<List<ScaledPoint>>>();
			using (List<ClosedRegionD>.Enumerator enumerator = PolyTreeGeometryHelper.ConvertTreeToListClosedRegions(paths, TreeFillRule.TRFR_NON_ZERO, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ClosedRegionD cr = enumerator.Current;
					list.Add(new List<List<ScaledPoint>>(PolyTreeGeometryHelper.ConvertPolygonToListPolyScaledPoint(PolyTreeGeometryHelper.ConvertClosedRegionToPolygon(cr))));
				}
			}
			return list;
		}

		/// <summary>
		/// Computes the first shape minus the second and returns true only when something is left
		/// and even its smallest piece has area above the precision, so rounding slivers do not
		/// count. Null or empty input on either side gives false.
		/// </summary>
		private static bool PolygonsIntersect(List<List<ScaledPoint>> lateralLayerData, List<List<ScaledPoint>> regionBelow)
		{
			if (lateralLayerData == null || lateralLayerData.Count == 0 || regionBelow == null || regionBelow.Count == 0)
			{
				return false;
			}
			PathsD pathsD = PolyTreeGeometryHelper.ConvertSurfacesToPathsD(new List<List<ScaledPoint>>[]
			{
				lateralLayerData
			});
			PathsD clip = PolyTreeGeometryHelper.ConvertSurfacesToPathsD(new List<List<ScaledPoint>>[]
			{
				regionBelow
			});
			PathsD polyTreeD = PolyTreeGeometryHelper.ProcessPathsBoolean(pathsD, clip, TreeClipOperation.TRC_DIFFERENCE, TreeFillRule.TRFR_NON_ZERO, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26);
			if (PolyTreeGeometryHelper.CountPathsInPathsD(polyTreeD) > 0)
			{
				return PolyTreeGeometryHelper.GetMinAreaPathsD(polyTreeD) > clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision;
			}
			return false;
		}

		[AsyncStateMachine(typeof(SupportHelper.OverhangDetectionStateMachine))]
		public static Task<SupportHelper.OverhangDetectionResult> DetectOverhangsAsync(List<SupportLayerData> layers, SessionSet sessionSet, CancellationToken token = default(CancellationToken), Action<int> progressCallback = null)
		{
			SupportHelper.OverhangDetectionStateMachine stateMachine = default(SupportHelper.OverhangDetectionStateMachine);
			stateMachine.OverhangBuilder = AsyncTaskMethodBuilder<SupportHelper.OverhangDetectionResult>.Create();
			stateMachine.OverhangLayers = layers;
			stateMachine.OverhangSessionSet = sessionSet;
			stateMachine.OverhangToken = token;
			stateMachine.OverhangProgressCallback = progressCallback;
			stateMachine.OverhangState = -1;
			stateMachine.OverhangBuilder.Start<SupportHelper.OverhangDetectionStateMachine>(ref stateMachine);
			return stateMachine.OverhangBuilder.Task;
		}

		/// <summary>
		/// Throws InvalidOperationException for values that are not declared members of
		/// TreeSupportGenerationMode, such as an arbitrary integer cast to the enum. Valid values
		/// are returned unchanged.
		/// </summary>
		private static TreeSupportGenerationMode ValidateGenerationMode(TreeSupportGenerationMode mode)
		{
			if (!Enum.IsDefined(typeof(TreeSupportGenerationMode), mode))
			{
				throw new InvalidOperationException($"{mode} is not a valid enum value for TreeSupportGenerationMode.");
			}
			return mode;
		}

		/// <summary>
		/// Replaces each layer's RootedLines with the parts of its surfaces too thin to survive an
		/// inward offset of half the extrusion width. Layers whose converted surfaces are null or
		/// empty keep their current RootedLines.
		/// </summary>
		public static void OffsetAndPreserveDetails(List<SupportLayerData> layers, double extrusionWidthMM, CancellationToken token = default(CancellationToken))
		{
			List<List<List<ScaledPoint>>> list = null;
			token.ThrowIfCancellationRequested();
			if (layers == null || layers.Count == 0)
			{
				return;
			}
			using (List<SupportLayerData>.Enumerator enumerator = layers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SupportLayerData layer = enumerator.Current;
					token.ThrowIfCancellationRequested();
					list = ObjectHelper.ConvertTypeToRust(layer);
					if (list != null && list.Any<List<List<ScaledPoint>>>())
					{
						PathsD pathsD = PolyTreeGeometryHelper.ConvertSurfacesToPathsD(list);
						// Shrinks by half the width, then grows by the full width, both with round
						// joins. With a 0.4 mm width, a 0.3 mm strip vanishes on the shrink and is
						// absent from the clip, while a wide area ends up 0.2 mm beyond its
						// original edge.
						PathsD clip = PolyTreeGeometryHelper.TreeInflatePaths(PolyTreeGeometryHelper.TreeInflatePaths(pathsD, -extrusionWidthMM / 2.0, TreeJoinType.TREE_JOIN_ROUND, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 2.0, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26), extrusionWidthMM, TreeJoinType.TREE_JOIN_ROUND, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 2.0, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26);
						// Subtracting that clip from the original leaves only the thin strips,
						// because the grown clip fully covers the wide areas.
						List<List<List<ScaledPoint>>> collection = PolyTreeGeometryHelper.ConvertTreeToListPolygons(PolyTreeGeometryHelper.ProcessPathsBoolean(pathsD, clip, TreeClipOperation.TRC_DIFFERENCE, TreeFillRule.TRFR_NON_ZERO, clippingBooleanMcr.ClipperBooleanDefaultClipperPrecision, 26));
						layer.RootedLines.Clear();
						layer.RootedLines.AddRange(collection);
					}
				}
			}
		}

		/// <summary>
		/// Copies the inputs into one context object shared by all iterations, then runs
		/// context.ProcessLayer once per layer index on up to one thread per processor. Cancelling
		/// the token stops further iterations from being scheduled and makes Parallel.For throw
		/// OperationCanceledException.
		/// </summary>
		private static void ProcessLayersParallel(List<SupportLayerData> layers, SessionSet session, SupportHelper.LayerOverhangs[] results, SupportHelper.OverhangDetectionConfig config, CancellationToken token, Action<int> progressCallback)
		{
			SupportHelper.OverhangDetectionStepContext context = new SupportHelper.OverhangDetectionStepContext();
			context.Layers = layers;
			context.ProgressCallback = progressCallback;
			context.Config = config;
			context.Results = results;
			context.Token = token;
			if (context.Layers == null || context.Layers.Count == 0)
			{
				return;
			}
			// The counter lives on the context that every iteration shares, so it is set to zero
			// before the loop starts.
			context.ProcessedCount = 0;
			System.Threading.Tasks.Parallel.For(0, context.Layers.Count, new ParallelOptions
			{
				CancellationToken = context.Token,
				MaxDegreeOfParallelism = Environment.ProcessorCount
			}, new Action<int>(context.ProcessLayer));
		}

		/// <summary>
		/// Takes the regions from results that pass HasOverhangPaths and appends each one that
		/// Contains does not already find to results.OverhangRegions. When layerData is given, it
		/// also appends them to the layer's list, so this method never adds a region twice to
		/// either list.
		/// </summary>
		private static void AddOverhangRegions(SupportHelper.LayerOverhangs results, SupportLayerData layerData)
		{
			List<OverhangRegion> list = results.ConvertOverhangResultToListOverhang();
			Func<OverhangRegion, bool> predicate = new Func<OverhangRegion, bool>(SupportHelper.DelegateCache2.Instance.HasOverhangPaths);
			// The filtered sequence is materialized first, so the loop walks a fixed snapshot
			// while the region lists grow.
			using (List<OverhangRegion>.Enumerator enumerator = list.Where(predicate).ToList<OverhangRegion>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					OverhangRegion rg = enumerator.Current;
					if (!results.OverhangRegions.Contains(rg))
					{
						results.OverhangRegions.Add(rg);
					}
					if (layerData != null)
					{
						if (!layerData.OverhangRegions.Contains(rg))
						{
							layerData.OverhangRegions.Add(rg);
						}
					}
				}
			}
		}

		/// <summary>
		/// Derives a horizontal distance from the previous layer's OverhangHeightMM divided by the
		/// tangent of config.BodyAngle in radians, floored. For a height of 3.0 and an angle of
		/// π/4, the tangent is about 1 and the result is 3. Layer 0, indexes past the end and a
		/// null list return 0.
		/// </summary>
		private static long CalculateOverhangLength(List<SupportLayerData> list, int layer, SupportHelper.OverhangDetectionConfig config)
		{
			if (list == null || layer <= 0 || layer >= list.Count)
			{
				return 0L;
			}
			double tangent = Math.Tan(config.BodyAngle);
			// A tangent this close to zero would make the division blow up, so 0 is returned
			// instead.
			if (Math.Abs(tangent) < 0.0016)
			{
				return 0L;
			}
			return MathMCR.FloorToLong(list[layer - 1].OverhangHeightMM / tangent);
		}
	}
}
