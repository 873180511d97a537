/*
 * Turns candidate gap regions into variable-width fill paths and reports what they cover. Generate
 * runs the candidates through adaptive-width segmentation twice, once with half the minimum width
 * and once with half the maximum width plus the safety offset, and keeps the difference as the gap
 * area. It then splits that area into islands, simplifies each one, traces variable-width
 * polylines through it and converts them to segment paths. Those paths are stroked back into
 * coverage polygons, optionally grown by the safety offset, and subtracted from the candidates to
 * give the unfilled residual. The segment converters map scaled segments back to millimeter model
 * segments.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class ModelClassicGapFill
{
	/// <summary>
	/// Dividing a scaled coordinate by this gives millimeters, as ToModelPathSegments does, and
	/// Generate multiplies the millimeter spacings by it to get widths in scaled units.
	/// </summary>
	private const double ScaledUnitsPerMillimeter = 99999.99999999999;
	/// <summary>
	/// Multiplied by the micrometer simplify resolution, and passed along to the stroking and
	/// polyline helpers.
	/// </summary>
	private const double ScaledUnitsPerMicron = 99.99999999999999;

	/// <summary>
	/// Strokes the given paths at spacingUM and flattens the polygons of every returned shape into
	/// one surface. The caller's member name is passed down as the operation source unless one is
	/// given.
	/// </summary>
	public static SurfaceGeometryD BuildSpacingCoverage(
		List<List<Segment>> paths,
		long spacingUM,
		[CallerMemberName]string operationSource = null)
	{
		var coverageShapes = LineProcessor.ProcessPaths(paths, spacingUM, 0.5, false, operationSource, ScaledUnitsPerMicron);
		return SurfaceGeometryD.FromClipper(coverageShapes.SelectMany(static shape => shape).ToList());
	}

	public static ModelClassicGapFillResult Generate(
		SurfaceGeometryD candidates,
		ModelClassicGapOptions physicalOptions,
		double simplifyResolutionUM,
		bool orderByReferencePointChain = false,
		bool expandPhysicalCoverageBySafetyOffset = true,
		bool computeUnfilledAreas = true)
	{
		ArgumentNullException.ThrowIfNull(candidates);
		ArgumentNullException.ThrowIfNull(physicalOptions);
		// Spacings are checked before the empty-input shortcut, so bad options throw even when
		// there is nothing to fill. Equal minimum and maximum spacing is allowed.
		if (physicalOptions.MinimumSpacingMM <= 0)
			throw new ArgumentOutOfRangeException(nameof(physicalOptions));
		if (physicalOptions.MaximumSpacingMM < physicalOptions.MinimumSpacingMM)
			throw new ArgumentOutOfRangeException(nameof(physicalOptions));

		// With no candidates, a default result is returned without building options or running any
		// geometry.
		if (candidates.IsEmpty)
			return new ModelClassicGapFillResult();

		var generationOptions = BuildGapGenerationOptions(physicalOptions);
		var candidatePaths = candidates.ToClipper();
		var safetyOffset = ModelPlanGeometry.CoverageSafetyOffset;
		// Widths are in scaled units, so 0.4 mm becomes 0.4 times ScaledUnitsPerMillimeter.
		var minimumWidth = physicalOptions.MinimumSpacingMM * ScaledUnitsPerMillimeter;
		var maximumWidth = physicalOptions.MaximumSpacingMM * ScaledUnitsPerMillimeter;
		var gapPaths = ReduceAreaByHalfAdaptiveWidth(
			candidatePaths,
			generationOptions,
			safetyOffset,
			minimumWidth,
			maximumWidth).GapPaths;
		var islands = PolygonHelper.SplitIntoIslands(gapPaths);
		generationOptions.Validate();
		var generatedPaths = new List<List<Segment>>();
		var hasDegenerateInput = false;
		// Reordering the islands here fixes the order in which their paths are appended to
		// generatedPaths, and so the order of SegmentPaths and Walls.
		if (orderByReferencePointChain)
			islands = PrintSequenceOrderer.OrderIslandsByReferencePointChain(islands);

		foreach (var island in islands)
		{
			var simplified = PolygonHelper.Simplify(island, simplifyResolutionUM * ScaledUnitsPerMicron);
			// Islands that simplify away to nothing are skipped.
			if (simplified.Count == 0)
				continue;

			foreach (var polyline in PolygonHelper.GetVariableWidthPolylines(
				simplified,
				minimumWidth,
				maximumWidth,
				generationOptions.BaseWidth,
				ScaledUnitsPerMicron,
				false,
				ref hasDegenerateInput))
			{
				// A non-positive minimum length turns the filter off. Otherwise a polyline is kept
				// only if its length is not below the minimum, so with a minimum of 500 a length
				// of 500 is kept and 499 is dropped. Empty segment paths are then discarded.
				if (generationOptions.MinimumPolylineLength <= 0 || !(polyline.Length < generationOptions.MinimumPolylineLength))
					generatedPaths.AddRange(polyline.ToSegmentPaths(generationOptions).Where(static path => path.Count > 0));
			}
		}

		var coverageShapes = LineProcessor.ProcessPaths(
			generatedPaths,
			generationOptions.BaseWidth,
			false,
			false,
			nameof(Generate),
			ScaledUnitsPerMicron);
		var coverage = coverageShapes.SelectMany(static shape => shape).ToList();
		// When requested, the safety offset grows the stroked coverage outward, and that grown
		// outline is both reported and subtracted from the candidates.
		var physicalCoverage = expandPhysicalCoverageBySafetyOffset
			? PolygonHelper.Offset(coverage, safetyOffset)
			: coverage;

		return new ModelClassicGapFillResult
		{
			SegmentPaths = generatedPaths,
			Walls = generatedPaths.Select(ToModelPathSegments).ToList(),
			AppliedInputPaths = SurfaceGeometryD.FromClipper(gapPaths),
			CoverageOuters = SurfaceGeometryD.FromClipper(physicalCoverage),
			UnfilledResidual = computeUnfilledAreas
				? Subtract(candidatePaths, physicalCoverage)
				: SurfaceGeometryD.Empty(),
		};
	}

	/// <summary>
	/// The gap area is what survives the minimum-width pass minus what survives the maximum-width
	/// pass, which is widened by the safety offset, combined under the even-odd rule. Each pass
	/// receives the negative and then the positive half width cast to float. Only GapPaths is read
	/// by Generate.
	/// </summary>
	private static (List<List<ScaledPoint>> ShrunkPaths, List<List<ScaledPoint>> KeptPaths, List<List<ScaledPoint>> GapPaths) ReduceAreaByHalfAdaptiveWidth(
		List<List<ScaledPoint>> inputPaths,
		AdaptiveWidthSegmentOptions options,
		double safetyOffset,
		double minimumWidth,
		double maximumWidth)
	{
		var shrunk = PolygonHelper.ApplyAdaptiveWidthSegmentationIndexDrop(inputPaths, (float)(-minimumWidth / 2.0), (float)(minimumWidth / 2.0));
		var kept = PolygonHelper.ApplyAdaptiveWidthSegmentationIndexDrop(inputPaths, (float)(-maximumWidth / 2.0), (float)((maximumWidth / 2.0) + safetyOffset));
		return (shrunk, kept, PolygonHelper.Difference(shrunk, kept, GeometryFillRule.EvenOdd));
	}

	private static SurfaceGeometryD Subtract(List<List<ScaledPoint>> source, List<List<ScaledPoint>> removed)
	{
		return SurfaceGeometryD.FromClipper(PolygonHelper.Difference(source, removed, GeometryFillRule.EvenOdd));
	}

	/// <summary>
	/// Starts from the defaults and converts each millimeter option to scaled units. The
	/// compensation factor is copied unscaled, and an option too large for long makes the
	/// conversion throw.
	/// </summary>
	private static AdaptiveWidthSegmentOptions BuildGapGenerationOptions(ModelClassicGapOptions options)
	{
		var generationOptions = AdaptiveWidthSegmentOptions.Defaults();
		generationOptions.MinimumWidth = ToScaledMicrons(options.MinimumAdaptiveWidthMM);
		generationOptions.MaximumWidth = ToScaledMicrons(options.MaximumAdaptiveWidthMM);
		generationOptions.MinimumSpacing = ToScaledMicrons(options.MinimumSpacingMM);
		generationOptions.MaximumSpacing = ToScaledMicrons(options.MaximumSpacingMM);
		generationOptions.SearchSpacingStep = ToScaledMicrons(options.SearchSpacingStepMM);
		generationOptions.VariableSpacingStep = ToScaledMicrons(options.VariableSpacingStepMM);
		generationOptions.StableWidthErrorTolerance = ToScaledMicrons(options.StableWidthErrorToleranceMM);
		generationOptions.VariableWidthErrorTolerance = ToScaledMicrons(options.VariableWidthErrorToleranceMM);
		generationOptions.AdaptiveWidthSpacingCompensationFactor = options.AdaptiveWidthSpacingCompensationFactor;
		return generationOptions;
	}

	/// <summary>
	/// Divides by the plan scaling factor and truncates toward zero. The checked cast throws
	/// OverflowException when the quotient is NaN, infinite or out of long range.
	/// </summary>
	private static long ToScaledMicrons(double millimeters)
	{
		return checked((long)(millimeters / ModelPlanGeometry.ScalingFactor));
	}

	/// <summary>
	/// Converts the reference point from millimeters to scaled units at z zero, orders the paths by
	/// nearest endpoint from it, and converts each path to model segments.
	/// </summary>
	internal static List<List<ModelPathSegmentD>> SplitSegmentsAtPoint(List<List<Segment>> generatedPaths, ModelPathPointD referencePoint)
	{
		var orderedPaths = PrintSequenceOrderer.OrderSegmentPathsByNearestEndpoint(
			generatedPaths,
			new ScaledPoint(
				ToScaledMicrons(referencePoint.X),
				ToScaledMicrons(referencePoint.Y),
				0));
		return orderedPaths.Select(ToModelPathSegments).ToList();
	}

	private static List<ModelPathSegmentD> ToModelPathSegments(List<Segment> path)
	{
		return path.Select(static segment =>
		{
			// Coordinates are divided by ScaledUnitsPerMillimeter to return to millimeters, and
			// the other segment fields are copied one-to-one onto the model segment properties.
			var pathSegment = new ModelPathSegmentD(
				new(segment.Start.X / ScaledUnitsPerMillimeter, segment.Start.Y / ScaledUnitsPerMillimeter, segment.Start.Z / ScaledUnitsPerMillimeter),
				new(segment.End.X / ScaledUnitsPerMillimeter, segment.End.Y / ScaledUnitsPerMillimeter, segment.End.Z / ScaledUnitsPerMillimeter))
			{
				GcodeLineWidthMM = segment.ExtrusionWidthCorrection,
				RelativeE = segment.Extruder,
				FeedRateCTL = segment.Type,
				IsTravel = segment.IsTravel,
				CoilId = segment.DeferSurfaceTravel,
				PurgeMM3 = segment.FinPause,
				ShellMetadata = segment.SampleTime,
				IsNoLift = segment.IsNoRetract,
				PostProcessingMarker = segment.JunctionExtruder,
			};
			// Optional values are set only when present, so absent ones keep the model segment's
			// own defaults.
			if (segment.Temperature.HasValue)
				pathSegment.PrintTemperatureC = segment.Temperature.Value;
			if (segment.ArrsPauseOverride.HasValue)
				pathSegment.ArrsPauseOverrideS = segment.ArrsPauseOverride.Value;
			return pathSegment;
		}).ToList();
	}
}
