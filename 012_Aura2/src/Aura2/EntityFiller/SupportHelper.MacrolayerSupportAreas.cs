using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Newtonsoft.Json;
namespace Aura2.EntityFiller {
	/// <summary>
	/// Helper class for support-related geometry operations in Aura2 slicing engine.
	/// Provides methods for splitting support areas, extending contours, and generating structured support regions from layered geometry data.
	/// </summary>
	public static partial class SupportHelper {
		/// <summary>
		/// Splits micro-layer support areas into external and internal support regions using the overlapping interfaces.
		/// </summary>
		/// <param name="microlayer">The current micro-layer being processed.</param>
		/// <param name="microLayerAreas">Reference to the full support area structure.</param>
		/// <param name="topInterfaces">List of top overlapping support contours.</param>
		/// <param name="bottomInterfaces">List of bottom overlapping support contours.</param>
		/// <param name="interfaceExtensionDistance">Optional offset to inflate interface contours before clipping.</param>
		public static (SupportLayerData microlayer, List<List<List<ScaledPoint>>> externalSupport, List<List<List<ScaledPoint>>> internalSupport)
	SplitSupportArea(SupportLayerData microlayer, SupportMicroLayerAreas microLayerAreas, List<List<List<ScaledPoint>>> topInterfaces, List<List<List<ScaledPoint>>> bottomInterfaces, int interfaceExtensionDistance) {
			// Null interface lists are treated as empty, so the boolean steps below receive no
			// null input.
			topInterfaces ??= [];
			bottomInterfaces ??= [];

			// Optionally inflate interface contours for better clipping
			if (interfaceExtensionDistance != 0) {
				// A non-zero distance grows the contours before clipping. Negative values are
				// passed through to GetFilledAreas as they stand.
				topInterfaces = ValuesExtensions.GetFilledAreas(topInterfaces, interfaceExtensionDistance);
				bottomInterfaces = ValuesExtensions.GetFilledAreas(bottomInterfaces, interfaceExtensionDistance);
			}

			// Only the top interfaces define the out-of-area data. It is stored on microlayer
			// before the bottom interfaces are merged in.
			microlayer.AssignOutOfAreaData(SupportPolygonRefiner.GetConnectedPolygons(SupportAreaMerger.IntersectArea(microLayerAreas.UnionSupportAreas(), topInterfaces), fillPolygons: false));

			// Top and bottom interfaces are merged into one shape so that the internal and
			// external splits use the same boundary.
			var interfaces = SupportAreaMerger.AddSupportShapes(topInterfaces, bottomInterfaces, true);

			// UnionSupportAreas is recomputed for each of the three uses. The internal part is the
			// overlap with the interfaces, and the external part (line 53) is the remainder, so
			// together they cover the union.
			var internalShapes = SupportAreaMerger.IntersectArea(microLayerAreas.UnionSupportAreas(), interfaces);
			internalShapes = SupportPolygonRefiner.GetConnectedPolygons(internalShapes, fillPolygons: false);

			var externalShapes = SupportAreaMerger.ApplyBooleanArea(microLayerAreas.UnionSupportAreas(), interfaces);
			externalShapes = SupportPolygonRefiner.GetConnectedPolygons(externalShapes, fillPolygons: false);

			return (microlayer, externalShapes, internalShapes);
		}

		/// <summary>
		/// Removes the out-of-area regions of each layer from its support areas and collects the results per layer.
		/// </summary>
		/// <param name="layersDictionary">A dictionary mapping layers to their support areas and outer support areas.</param>
		/// <param name="currentMicorLayer">The current micro-layer value used for the offset calculations.</param>
		/// <param name="currentMacroLayerIndex">The current macro-layer value used for the offset calculations.</param>
		/// <param name="outputHasHoles">Whether the outer support areas are offset before they are removed from the support areas.</param>
		/// <param name="layerProgressCallback">Optional callback for progress reporting, reporting the number of processed layers and the total layer count.</param>
		/// <param name="token">Cancellation token for long-running operations.</param>
		/// <returns>A dictionary mapping each layer to its processed support areas and outer support areas.</returns>
		internal static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>
			CollectLayerSupportAreas(Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> layersDictionary,
				long currentMicorLayer, long currentMacroLayerIndex, bool outputHasHoles = true, Action<int, int>? layerProgressCallback = null, CancellationToken token = default) {

			token.ThrowIfCancellationRequested();
			var result = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();

			if (layersDictionary == null)
				return result;

			// Offset into the out-of-area region scales with the larger of the two layer values,
			// one fifth of it. Example: micro 100 and macro 250 give 50. A zero or negative result
			// skips the offset entirely.
			var offsetFromCurrent = Math.Max(currentMicorLayer, currentMacroLayerIndex) / 5;

			var current = 0;
			// Unlike offsetFromCurrent, this uses one fifth of the sum, so micro 100 and macro 250
			// give 70. It is applied only when outputHasHoles is true.
			var averageOffset = (currentMicorLayer + currentMacroLayerIndex) / 5;
			var layerCount = layersDictionary.Count;

			foreach (var (layerData, dest) in layersDictionary) {
				token.ThrowIfCancellationRequested();
				// Both inputs are deep-copied, so the boolean steps below never alter the caller's
				// polygons. A null entry becomes an empty set, not an error.
				var microlayersOutsides = dest.Item1?.DeepCopy() ?? [];
				var microlayersOutsidesOutside = dest.Item2?.DeepCopy() ?? [];

				if (layerData != null && layerData.OutOfArea.TrueAny()) {
					var addSupplementartySurface = offsetFromCurrent > 0
						? ClipperFunctions.OffsetPolygons(layerData.OutOfAreaOutside, offsetFromCurrent)
						: layerData.OutOfAreaOutside;

					// The outer set is reduced before the inner one, and both lose the same
					// inflated out-of-area region. The outer result feeds the second subtraction
					// at line 106.
					microlayersOutsidesOutside = SupportAreaMerger.ApplyBooleanArea(microlayersOutsidesOutside, addSupplementartySurface);
					microlayersOutsides = SupportAreaMerger.ApplyBooleanArea(microlayersOutsides, addSupplementartySurface);
				}

				token.ThrowIfCancellationRequested();
				microlayersOutsidesOutside = SupportPolygonRefiner.GetConnectedPolygons(microlayersOutsidesOutside, fillPolygons: false);

				// An empty outer set after cleanup leaves the inner set unchanged apart from the
				// connection pass.
				if (microlayersOutsidesOutside.TrueAny()) {
					var offsetOutside = outputHasHoles && averageOffset > 0
						? ClipperFunctions.OffsetPolygons(microlayersOutsidesOutside, averageOffset)
						: microlayersOutsidesOutside;
					// Removing the (optionally grown) outer region from the inner set keeps the
					// two returned sets from overlapping.
					microlayersOutsides = SupportAreaMerger.ApplyBooleanArea(microlayersOutsides, offsetOutside);
				}

				microlayersOutsides = SupportPolygonRefiner.GetConnectedPolygons(microlayersOutsides, fillPolygons: false);

				token.ThrowIfCancellationRequested();
				// A null layerData key would make this assignment throw. Entries whose layer has
				// no out-of-area data still pass through the outer-region subtraction.
				result[layerData] = new(microlayersOutsides, microlayersOutsidesOutside);
				current += 1;

				if (layerProgressCallback != null) {
					// Progress is reported after each layer is stored, so the final call always
					// has current equal to layerCount.
					layerProgressCallback(current, layerCount);
				}
			}

			token.ThrowIfCancellationRequested();
			return result;
		}

		internal static List<List<List<ScaledPoint>>> MergeLayerSupport(List<List<List<ScaledPoint>>> supportAreas, SupportLayerData layerData, long offset) {
			// Returns the input unchanged when nothing can be subtracted. A null input becomes an
			// empty list.
			if (!supportAreas.TrueAny() || layerData == null || !layerData.OutOfArea.TrueAny())
				return supportAreas ?? [];

			// The offset here is one fifth of the given value, matching the divisor in
			// CollectLayerSupportAreas. A value of 0 to 4 still reaches OffsetPolygons with a zero
			// distance.
			var outOfArea = offset > 0
				? ClipperFunctions.OffsetPolygons(layerData.OutOfAreaOutside, offset / 5)
				: layerData.OutOfAreaOutside;

			return SupportPolygonRefiner.GetConnectedPolygons(SupportAreaMerger.ApplyBooleanArea(supportAreas, outOfArea), fillPolygons: false);
		}

		/// <summary>
		/// Asynchronous wrapper around <c>ProcessMacrolayersSupportAreas</c>.
		/// Executes the synchronous method on a background thread to avoid blocking the calling thread.
		///
		/// This method is useful for large support area datasets where the operation may take a significant amount of time.
		/// It preserves cancellation support via <paramref name="token"/> and allows progress reporting via <paramref name="layerProgressCallback"/>.
		/// </summary>
		/// <param name="microlayersSupportArea">
		/// A dictionary mapping each <see cref="SupportLayerData"/> to a tuple:
		/// <list type="bullet">
		/// <item><description><c>Item1</c>: List of support shape polygon sets (outer polygons with holes)</description></item>
		/// <item><description><c>Item2</c>: Corresponding outer support polygon sets</description></item>
		/// </list>
		/// </param>
		/// <param name="microLayerGroups">List of macro layer groups; each group corresponds to a macro-layer containing one or more micro-layers.</param>
		/// <param name="token">Cancellation token to allow aborting the operation mid-execution.</param>
		/// <param name="layerProgressCallback">Optional callback for progress reporting, reporting the number of processed layers and the total layer count.</param>
		/// <returns>A task containing the processed dictionary as returned by the synchronous method.</returns>
		[ExcludeFromCodeCoverage]
		public static Task<Dictionary<List<SupportLayerData>, (List<List<List<ScaledPoint>>> wideScaledPolygons, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> innerData)>>
			 ProcessMacrolayersSupportAreasAsync(
						 Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> microlayersSupportArea,
						 List<List<SupportLayerData>> microLayerGroups,
						 CancellationToken token,
						 Action<int, int>? layerProgressCallback = null) => Task.Run(() => ProcessMacrolayersSupportAreas(microlayersSupportArea, microLayerGroups, token, layerProgressCallback), token);



		public static (List<SupportLayerData> currentMicrolayersGroup,
		List<List<List<ScaledPoint>>> wideScaledPolygons,
		Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> innerData)
		GenerateThickSupportArea(Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> typicalScaledPolygons, List<List<List<ScaledPoint>>> innerSupport)> microlayersSupportArea, List<SupportLayerData> microLayerGroup) {
			List<List<List<ScaledPoint>>>? typical = new List<List<List<ScaledPoint>>>();
			Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>
				innerData = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();

			// Only layers with extrusion type Support take part. The returned group is still the
			// unfiltered input list.
			var currentMicrolayerGroup = microLayerGroup.Where(x => x.CurrentExtrusionType == ExtrusionType.Support).ToList();

			//return current actual group void of macrolayers
			if (!currentMicrolayerGroup.TrueAny())
				return new(microLayerGroup, typical, innerData);

			if (microlayersSupportArea.ContainsKey(currentMicrolayerGroup[0])) {
				// The first support layer seeds the accumulated area. Later layers can only shrink
				// it through intersection.
				typical = currentMicrolayerGroup[0].WithWideRegions(microlayersSupportArea[currentMicrolayerGroup[0]].typicalScaledPolygons);
				if (!innerData.ContainsKey(currentMicrolayerGroup[0])) {
					innerData.Add(currentMicrolayerGroup[0], microlayersSupportArea[currentMicrolayerGroup[0]]);
				}
			}


			for (int i = 1; i < currentMicrolayerGroup.Count; i++) {
				if (microlayersSupportArea.ContainsKey(currentMicrolayerGroup[i])) {
					var wideScaledPolygons = currentMicrolayerGroup[i].WithWideRegions(microlayersSupportArea[currentMicrolayerGroup[i]].typicalScaledPolygons);
					var innerSupport = microlayersSupportArea[currentMicrolayerGroup[i]].innerSupport;
					// A layer is skipped when it has neither wide regions nor inner support. If it
					// has inner support but no wide regions, the intersection with an empty set
					// clears typical.
					if ((wideScaledPolygons != null && wideScaledPolygons.Any()) || (innerSupport != null && innerSupport.Count > 0)) {
						// If the first layer was missing from the dictionary, typical stays empty,
						// so every intersection also stays empty.
						typical = SupportAreaMerger.IntersectArea(typical, wideScaledPolygons);
						if (!innerData.ContainsKey(currentMicrolayerGroup[i]))
							innerData.Add(currentMicrolayerGroup[i], microlayersSupportArea[currentMicrolayerGroup[i]]);
					}
				}
			}

			return new(microLayerGroup, typical, innerData);
		}

		private static List<List<List<ScaledPoint>>> OffsetSupportArea(SupportLayerData macrolayerData, List<List<List<ScaledPoint>>> contour) =>
			SupportAreaMerger.AddSupportShapes(contour ?? [], macrolayerData?.WithCoreRegions(), false);

		[ExcludeFromCodeCoverage]
		private static Dictionary<SupportLayerData?, SupportMicroLayerAreas>
			ToLayerAreaDictionary(List<(SupportLayerData? layer, SupportMicroLayerAreas areas)> input) {
			var result = new Dictionary<SupportLayerData?, SupportMicroLayerAreas>();

			foreach (var (layer, areas) in input) {
				// Add throws on a duplicate layer key, so input must hold each layer at most once.
				result.Add(layer, areas);
			}

			return result;
		}
	}
}
