/*
 * Turns polygon surfaces into infill toolpaths made of segments, in either rectilinear or
 * concentric form. Each public method returns an empty result when its required surfaces are empty
 * or its widths and heights are not positive. Otherwise it gets a spacing value from the extrusion
 * width and layer height, and offsets or clips the input contours against a bounding area. It then
 * passes the result to a rectilinear or concentric planner. The grouped variants keep separate
 * segment groups, while GetRoleBoundedConcentricInfill flattens its groups into one list.
 */
using Aura2.Geometry;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
public List<List<Segment>> GetPreBoundedBridgeRectilinearInfill(List<List<List<ScaledPoint>>> centerlineSurfaces, List<List<List<ScaledPoint>>> endpointSurfaces, BoundingBox boundingBox, long extrusionWidthUM, long layerHeightUM, double angle, bool connectLines, SurfaceGeometryD fillSurface = null)
{
	var list = new List<List<Segment>>();
	// centerlineSurfaces is never read; only endpointSurfaces drives generation.
	if (!endpointSurfaces.TrueAny() || boundingBox == null || extrusionWidthUM <= 0 || layerHeightUM <= 0)
	{
		return list;
	}
	// Computed at 100 percent density. num3 is the spacing for the unconnected surface path, and
	// num is the spacing for the per-surface path.
	var (num, num3) = BeadSpacingCalculator.ExtrudedArea(extrusionWidthUM, 100, layerHeightUM);
	if (!connectLines)
	{
		// Unconnected lines need fillSurface, so a null value throws instead of returning an empty
		// list.
		ArgumentNullException.ThrowIfNull(fillSurface);
		return CalculateRectilinearInfillSegmentsSurface(fillSurface, boundingBox, extrusionWidthUM, num3, angle, true);
	}
	// Half of num, rounded away from zero: num = 401 gives 200.5, which becomes 201. The checked
	// cast throws OverflowException if the value is out of long range.
	var num5 = checked((long)Math.Round(0.5 * num, MidpointRounding.AwayFromZero));
	for (var i = 0; i < endpointSurfaces.Count; i++)
	{
		// connectLines is true at this point, so !connectLines always passes false.
		list.AddRange(CalculateRectilinearInfillSegments(endpointSurfaces[i], boundingBox, num3, num, angle, num5, !connectLines, 0, true, 0, false, false, false));
	}
	return list;
}

public List<List<Segment>> GetRoleBoundedConcentricInfill(List<List<List<ScaledPoint>>> areaIslands, List<List<List<ScaledPoint>>> ownershipArea, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM, long infillExtensionUM)
{
	// Flattening drops the group boundaries, so callers that need per-component ordering should
	// use the grouped method.
	return GetRoleBoundedConcentricInfillGroups(areaIslands, ownershipArea, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, infillExtensionUM).SelectMany((List<List<Segment>> group) => group).ToList();
}

public List<List<List<Segment>>> GetRoleBoundedConcentricInfillGroups(List<List<List<ScaledPoint>>> areaIslands, List<List<List<ScaledPoint>>> ownershipArea, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM, long infillExtensionUM)
{
	if (!areaIslands.TrueAny() || !ownershipArea.TrueAny() || extrusionWidthUM <= 0 || layerHeightUM <= 0 || nozzleDiameterUM <= 0)
	{
		return new List<List<List<Segment>>>();
	}
	var num = ExtentCalculator.ExtrudedArea(extrusionWidthUM, layerHeightUM);
	// Offsets the islands by infillExtensionUM minus half the spacing: extension 200 with num 400
	// gives an offset of 0.
	var sourceContours = Holder0172.Offset(areaIslands, infillExtensionUM - num / 2.0);
	var sourceContours2 = Holder1972.IntersectArea(sourceContours, ownershipArea);
	return CalculateConcentricInfillSegmentsForContours(sourceContours2, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, num);
}

public List<List<List<Segment>>> GetPreBoundedConcentricInfillGroups(List<List<List<ScaledPoint>>> centerlineSurface, List<List<List<ScaledPoint>>> permittedGenerationSurface, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM, int infillPercent = 100)
{
	if (!centerlineSurface.TrueAny() || !permittedGenerationSurface.TrueAny() || extrusionWidthUM <= 0 || layerHeightUM <= 0 || nozzleDiameterUM <= 0 || infillPercent <= 0)
	{
		return new List<List<List<Segment>>>();
	}
	var (num, num2) = BeadSpacingCalculator.ExtrudedArea(extrusionWidthUM, infillPercent, layerHeightUM);
	var concentricInfillContours = Holder1972.IntersectArea(centerlineSurface, permittedGenerationSurface);
	// At 100 percent or more the contours go to the dense concentric path. Lower densities use the
	// irregular curvilinear path with the reduced spacing num2.
	if (infillPercent >= 100)
	{
		return CalculateConcentricInfillSegmentsForContours(concentricInfillContours, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, num);
	}
	return IrregularConcentricCurvilinearInfill(concentricInfillContours, extrusionWidthUM, num2, num);
}

public List<List<List<Segment>>> GetOwnershipOutlineConcentricInfillGroups(List<List<List<ScaledPoint>>> ownershipArea, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM)
{
	if (!ownershipArea.TrueAny() || extrusionWidthUM <= 0 || layerHeightUM <= 0 || nozzleDiameterUM <= 0)
	{
		return new List<List<List<Segment>>>();
	}
	var num = ExtentCalculator.ExtrudedArea(extrusionWidthUM, layerHeightUM);
	// Integer division: if Abs returns 400, the distance is 401 / 10 = 40.
	var shrinkDistance = (NozzleWidthCalculator.Abs(nozzleDiameterUM) + 1) / 10;
	// Offsets by minus then plus the same distance, then intersects with the original area. This
	// drops features the negative offset removes while keeping the result inside ownershipArea. If
	// the first offset yields nothing, no infill is produced.
	var list = AreaGenerator.Offset(ownershipArea, -shrinkDistance, 0, true);
	if (!list.TrueAny())
	{
		return new List<List<List<Segment>>>();
	}
	var sourceContours = Holder1972.IntersectArea(AreaGenerator.Offset(list, shrinkDistance, 0, true), ownershipArea);
	// Half the gap between extrusion width and spacing, used as the inset of each component before
	// planning.
	var num2 = (extrusionWidthUM - num) / 2.0;
	var list2 = new List<List<Segment>>();
	foreach (var item in sourceContours.SelectMany(DelegateCache.Instance.SplitScaledGroups))
	{
		if (!item.TrueAny())
		{
			continue;
		}
		var list3 = PolygonInsetter.Offset(item, -num2);
		if (list3.TrueAny())
		{
			var adaptiveConcentricComponentPlan = AdaptiveConcentricPlanner.PlanAdaptiveComponent(item, list3, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, num);
			if (PlanSegmentExtractor.SurfaceToSegments(adaptiveConcentricComponentPlan).TrueAny())
			{
				list2.AddRange(PlanSegmentExtractor.SurfaceToSegments(adaptiveConcentricComponentPlan));
				// Deduplication runs on the whole accumulated list after each component, so runs
				// across component boundaries are merged too.
				list2 = SegmentChainer.DeduplicateAdjacentSegmentRuns(list2);
			}
		}
	}
	if (!list2.TrueAny())
	{
		return new List<List<List<Segment>>>();
	}
	// Every component's segments end up in a single group.
	return new List<List<List<Segment>>>(1) { list2 };
}

public List<List<List<Segment>>> GetFiberReplacementConcentricInfillGroups(List<List<List<ScaledPoint>>> replacementArea, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM)
{
	if (!replacementArea.TrueAny() || extrusionWidthUM <= 0 || layerHeightUM <= 0 || nozzleDiameterUM <= 0)
	{
		return new List<List<List<Segment>>>();
	}
	var num = ExtentCalculator.ExtrudedArea(extrusionWidthUM, layerHeightUM);
	var shrinkDistance = (NozzleSpacingCalculator.Abs(nozzleDiameterUM) + 1) / 10;
	var list = AreaGenerator.Offset(replacementArea, -shrinkDistance, 0, true);
	if (!list.TrueAny())
	{
		return new List<List<List<Segment>>>();
	}
	var sourceContours = Holder1972.IntersectArea(AreaGenerator.Offset(list, shrinkDistance, 0, true), replacementArea);
	var list2 = new List<List<List<Segment>>>();
	foreach (var item in sourceContours.SelectMany(DelegateCache.Instance.SplitScaledGroupsAlt))
	{
		if (!item.TrueAny())
		{
			continue;
		}
		var (num2, num3, num4, num5) = Holder5202.GetBoundingBox(item);
		var num6 = Math.Max(num4 - num2, num5 - num3);
		// Estimates the ring count as the larger bounding-box side over the spacing, plus one,
		// with a minimum of 1. A span of 2000 with num 400 gives 6. The checked cast throws on
		// overflow.
		var num7 = Math.Max(1, checked((int)(num6 / num + 1)));
		var adaptiveConcentricComponentPlan = FiberReplacementPlanner.PlanFiberReplacementComponent(item, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, num7, true);
		if (PlanSegmentExtractor.SurfaceToSegments(adaptiveConcentricComponentPlan).TrueAny())
		{
			// Unlike the ownership variant, each component becomes its own group.
			list2.Add(SegmentChainer.DeduplicateAdjacentSegmentRuns(PlanSegmentExtractor.SurfaceToSegments(adaptiveConcentricComponentPlan)));
		}
	}
	return list2;
}
}
