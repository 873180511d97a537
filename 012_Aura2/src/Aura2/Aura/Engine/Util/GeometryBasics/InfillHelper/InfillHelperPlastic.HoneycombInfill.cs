/*
 * Turns area outlines into infill polylines by clipping a generated cell pattern against each
 * outer outline together with the holes assigned to it. Each clipped open path is returned as a
 * chain of Segments whose points are shifted back by the bounding box's AdjustedXYZOffset. The
 * public GetHoneycombInfill overloads funnel into the per-outline version, which fetches a cached
 * AdaptiveSegmentState from gridCache and varies the pattern angle from layer to layer.
 * ClipPathSegments then sizes the cell region to the outline and clips it. ClipInfillSegments is a
 * separate route that clips one long point path from BuildSpaceFillingPath. Exceptions in the
 * honeycomb route are swallowed, and whatever segments exist at that point are returned.
 */
using Aura2.Geometry;
using Clipper2Lib;
using g3;
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
#pragma warning disable CS0618
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
public partial class InfillHelperPlastic
{
	/// <summary>
	/// Produces infill from a single path built by BuildSpaceFillingPath rather than from the
	/// cached grid. The layer and height parameters play no part in the result.
	/// </summary>
	private List<List<Segment>> ClipInfillSegments(List<List<ScaledPoint>>? areaOutlines, BoundingBox? partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
	{
		// Missing input, a non-positive extrusion width or a non-positive percentage all give an
		// empty list.
		if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
		{
			return new List<List<Segment>>();
		}

		// Converts the degree setting into the angle handed on to PathOffsetter2.cfis with the
		// fill path.
		var angleRad = infillAngleDegree * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
		var offset = partBoundingBox.AdjustedXYZOffset; // Area Origin
		// Outlines are expressed relative to the bounding box offset here, and PointFactory.cfvq
		// adds that offset back when segments are emitted.
		var area = areaOutlines.ToPathsD(offset.X, offset.Y);
		if (infillExtensionUM != 0)
		{
			// The area is only inflated when an extension is set, and a negative extension is
			// passed through unchanged.
			area = PathInflater2.cfwo(area, CUtil.UMToD(infillExtensionUM), InfillJoinType.Square, DefaultJoinSettings.cexe(), ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
		}

		// Splits a copy of the area into outer outlines and holes, so later work does not act on
		// the inflated area itself.
		var (outlines, holes) = PathPairSplitter.cfiu(PathCopier2.cfvi(area));
		var ret = new List<List<Segment>>();
		if (outlines.Count == 0)
		{
			return ret;
		}

		var density = PercentScaler.cfvk(infillPercent);
		// Densities below this threshold produce no infill here, whereas GetOrCreateGrid clamps
		// them up to the same threshold instead.
		if (density < ConstantProvider.NumericConstants(81))
		{
			return ret;
		}

		// Cell size grows as density falls; halving the density doubles the cell size.
		var cellSize = CUtil.UMToD(extrusionWidthUM) / density;
		var width = CUtil.UMToD(SingletonHolder4275.bzcs(partBoundingBox).X - SingletonHolder4265.bzcq(partBoundingBox).X);
		var height = CUtil.UMToD(SingletonHolder4275.bzcs(partBoundingBox).Y - SingletonHolder4265.bzcq(partBoundingBox).Y);
		// Derives the pattern's reach from the bounding box diagonal, so the pattern still covers
		// the box at any angle. It spans from -halfCount to +halfCount cells around the origin.
		var halfCount = (long)Math.Ceiling(Math.Sqrt(width * width + height * height) / ConstantProvider.NumericConstants(3) / cellSize);
		var fillPath = PathOffsetter2.cfis(BuildSpaceFillingPath(-halfCount, -halfCount, halfCount, halfCount, cellSize), angleRad);

		foreach (var outline in outlines)
		{
			var filter = new CellPathFilter();
			filter.Path = outline;
			var outlineHoles = PathCollector.cfjc(holes.Where(filter.asvx), (PathKind)ConstantProvider.GetConstant(5));
			// Fill paths with too few points are not clipped, so that outline contributes nothing.
			if (fillPath.Count >= ConstantProvider.GetConstant(5))
			{
				var subject = PathsFactory2.ceto(PathKind.Polygon, 0);
				subject.Add(fillPath);
				// The fill path is clipped against this outline minus its own holes, which the
				// filter predicate selected.
				foreach (var ip in ClipExecutor.cfji(subject, PathIntersector.cfws(filter.Path, outlineHoles), DefaultJoinSettings.cexe(), (InfillFillRule)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(18), (InfillOpenPathMode)ConstantProvider.GetConstant(3)))
				{
					// A single-point result cannot form a segment and is dropped.
					if (ip.Count > 1)
					{
						var line = new List<Segment>();
						// Consecutive points become one chain, so a result path with n points
						// yields n-1 segments.
						for (var i = 0; i < ip.Count - 1; i += 1)
						{
							var p1 = PointFactory.cfvq(ip[i], offset.X, offset.Y);
							var p2 = PointFactory.cfvq(ip[i + 1], offset.X, offset.Y);
							line.Add(new Segment(p1, p2));
						}
						if (line.Any())
						{
							ret.Add(line);
						}
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// The last four parameters are the minimum and maximum cell indices, not a width and height.
	/// Every index in the power-of-two square is mapped through honeycombIndexToXY, scaled, and
	/// added as a point.
	/// </summary>
	private PathD BuildSpaceFillingPath(long xOffsetUM, long yOffsetUM, long rectWidthUM, long rectHeightUM, double scaleToClipper)
	{
		long squareSize = 1;
		// Inclusive cell count per side. For -3..3 this gives 7.
		long numSquares = Math.Max(rectWidthUM + 1 - xOffsetUM, rectHeightUM + 1 - yOffsetUM);
		// Rounds up to a power of two, so 7 becomes 8 and 64 points are generated. A count of 1 or
		// less leaves a single point.
		while (squareSize < numSquares)
		{
			squareSize <<= 1;
		}

		var sqSize = squareSize * squareSize;
		var polygon = PathFactory.ceuc(PathKind.Polygon, (int)sqSize);
		for (long i = 0; i < sqSize; i += 1)
		{
			// The offsets shift the index-space coordinates so that the pattern starts at the
			// minimum index, and the scale turns cells into distance.
			var (x, y) = honeycombIndexToXY(i);
			polygon.Add(new PointD((x + xOffsetUM) * scaleToClipper, (y + yOffsetUM) * scaleToClipper, 0.0));
		}
		return polygon;
	}

	/// <summary>
	/// Widens the integer percentage and forwards it to the double overload.
	/// </summary>
	public virtual List<List<Segment>> GetHoneycombInfill(List<List<List<ScaledPoint>>>? areaIslands, BoundingBox? partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
	{
		return GetHoneycombInfill(areaIslands, partBoundingBox, extrusionWidthUM, (double)infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
	}

	public virtual List<List<Segment>> GetHoneycombInfill(List<List<List<ScaledPoint>>>? areaIslands, BoundingBox? partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
	{
		var ret = new List<List<Segment>>();
		if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null)
		{
			return ret;
		}
		// Islands are processed independently, and their results are concatenated in input order.
		foreach (var island in areaIslands)
		{
			var islandInfills = GetHoneycombInfill(island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
			ret.AddRange(islandInfills);
		}
		return ret;
	}

	public List<List<Segment>> GetHoneycombInfill(List<List<ScaledPoint>>? areaOutlines, BoundingBox? partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
	{
		var ret = new List<List<Segment>>();
		if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null)
		{
			return ret;
		}

		// Outlines are made relative to the bounding box offset, which ClipPathSegments adds back
		// when it builds segments.
		var offset = partBoundingBox.AdjustedXYZOffset; // Area Origin
		var area = areaOutlines.ToPathsD(offset.X, offset.Y);
		if (infillExtensionUM != 0)
		{
			area = PathInflater2.cfwo(area, CUtil.UMToD(infillExtensionUM), InfillJoinType.Square, DefaultJoinSettings.cexe(), ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
		}

		try
		{
			// The grid is requested before any geometry work, so a failure here is caught and
			// returns an empty list.
			var grid = GetOrCreateGrid(extrusionWidthUM, infillPercent);
			var layerShiftIndexRaw = layerIndex % ConstantProvider.GetConstant(8);
			// C# % keeps the sign of the layer index, so adding the modulus and reducing again
			// keeps the result non-negative. With a modulus of 4, layer -1 gives -1 and then 3.
			var layerShiftIndex = (layerShiftIndexRaw + ConstantProvider.GetConstant(8)) % ConstantProvider.GetConstant(8);
			// Each layer in the cycle adds a fixed angle step. The result is wrapped into one turn
			// and made non-negative below.
			var rotateAngle = (infillAngleDegree + layerShiftIndex * ConstantProvider.NumericConstants(11)) % ConstantProvider.NumericConstants(133);
			if (rotateAngle < 0.0)
			{
				rotateAngle += ConstantProvider.NumericConstants(133);
			}
			var angleRad = rotateAngle * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
			var (outlines, holes) = PathPairSplitter.cfiu(area);
			foreach (var outline in outlines)
			{
				var filter = new ClipPathFilter();
				filter.asvy = outline;
				// Outlines with fewer points than this threshold are skipped without producing
				// infill.
				if (filter.asvy.Count < ConstantProvider.GetConstant(8))
				{
					continue;
				}
				var outlineHoles = PathCollector.cfjc(holes.Where(filter.asvz), (PathKind)ConstantProvider.GetConstant(5));
				var lines = ClipPathSegments(filter.asvy, outlineHoles, grid, angleRad, infillExtensionUM, offset);
				ret.AddRange(lines);
			}
			return ret;
		}
		catch (Exception)
		{
			return ret;
		}
	}

	/// <summary>
	/// Returns shared grid geometry keyed by the clamped density and the extrusion width, computing
	/// and storing it on the first request.
	/// </summary>
	private AdaptiveSegmentState GetOrCreateGrid(long extrusionWidthUM, double infillPercent)
	{
		// Low percentages are raised to the minimum density instead of being rejected.
		var clampedPercent = Math.Max(PercentScaler.cfvk(infillPercent), ConstantProvider.NumericConstants(81));
		var key = new ApproxKey(clampedPercent, extrusionWidthUM);
		if (gridCache.TryGetValue(key, out var cachedGrid))
		{
			return cachedGrid;
		}

		var extrusionWidth = CUtil.UMToD(extrusionWidthUM);
		// Spacing is inversely proportional to density. Every other dimension below is derived
		// from this spacing or from the extrusion width.
		var lineSpacing = extrusionWidth / clampedPercent;
		var edgeLength = lineSpacing / ConstantProvider.NumericConstants(134);
		var columnStep = lineSpacing * ConstantProvider.NumericConstants(3);
		var rowStep = edgeLength * ConstantProvider.NumericConstants(3) + edgeLength;
		var lineSpacingScaled = lineSpacing * ConstantProvider.NumericConstants(135);
		var halfWidth = extrusionWidth / ConstantProvider.NumericConstants(3);
		var halfWidthScaled = halfWidth * ConstantProvider.NumericConstants(135);
		var center = new PointD(columnStep / ConstantProvider.NumericConstants(3), edgeLength, 0.0);
		var sideLength = edgeLength;
		var sideHeight = sideLength * ConstantProvider.NumericConstants(134) / ConstantProvider.NumericConstants(3);
		var offset = lineSpacing / ConstantProvider.NumericConstants(3);

		var grid = new AdaptiveSegmentState
		{
			aryb = lineSpacing,
			aryc = edgeLength,
			aryd = columnStep,
			arye = rowStep,
			aryf = lineSpacingScaled,
			aryg = halfWidth,
			aryh = halfWidthScaled,
			aryi = center,
			Offset = offset,
			aryk = sideHeight,
			aryl = sideLength
		};

		// The entry is stored after being fully built, so later calls with an equal key get this
		// same instance.
		gridCache[key] = grid;
		return grid;
	}

	/// <summary>
	/// Clips a rotated cell region against one outline and its holes, converting the clipped paths
	/// back to offset Segments. Any exception ends the work early and returns the lines collected
	/// so far.
	/// </summary>
	private List<List<Segment>> ClipPathSegments(PathD outlinePath, PathsD holes, AdaptiveSegmentState grid, double angleRad, long infillExtensionUM, ScaledPoint offset)
	{
		var ret = new List<List<Segment>>();
		try
		{
			var (minPoint, maxPoint) = BoundsCalculator.cgik(PathCollector.cfjc(new PathD[] { outlinePath }, (PathKind)ConstantProvider.GetConstant(5)));
			var bounds = (minPoint.X, minPoint.Y, maxPoint.X, maxPoint.Y);
			// Bounds are taken in the grid's unrotated frame, which keeps the generated cells
			// aligned with the grid origin.
			var cellBounds = ComputeCellBounds(bounds, grid, angleRad);
			// Only a positive extension enlarges the cell region, by the same amount on every
			// side.
			if (infillExtensionUM > 0)
			{
				var extension = CUtil.UMToD(infillExtensionUM);
				cellBounds = (cellBounds.MinX - extension, cellBounds.MinY - extension, cellBounds.MaxX + extension, cellBounds.MaxY + extension);
			}

			// Cells are built axis-aligned and then rotated by the negative angle about the grid
			// center. This undoes the forward rotation used in ComputeCellBounds, so the cells
			// land over the outline.
			var cells = RotatePaths(GetHoneycombCollection(cellBounds, grid), -angleRad, grid.aryi);
			var clippedSolution = ClipExecutor.cfji(cells, PathIntersector.cfws(outlinePath, holes), DefaultJoinSettings.cexe(), (InfillFillRule)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(18), (InfillOpenPathMode)ConstantProvider.GetConstant(3));
			foreach (var path in clippedSolution)
			{
				var line = new List<Segment>();
				// A path with fewer than two points produces no segments and is skipped by the
				// check below.
				for (var i = 0; i + 1 < path.Count; i += 1)
				{
					var cur = path[i];
					var next = path[i + 1];
					var start = PointFactory.cfvq(cur, offset.X, offset.Y);
					var end = PointFactory.cfvq(next, offset.X, offset.Y);
					line.Add(new Segment(start, end));
				}

				if (line.Any())
				{
					ret.Add(line);
				}
			}
		}
		catch (Exception)
		{
		}

		return ret;
	}

	/// <summary>
	/// Rotates the outline's bounding rectangle into the grid frame and takes its axis-aligned
	/// bounds. The minimum corner is then snapped down to whole column and row steps so cells start
	/// on grid lines, while the maximum is left as is.
	/// </summary>
	private (double MinX, double MinY, double MaxX, double MaxY) ComputeCellBounds((double MinX, double MinY, double MaxX, double MaxY) rect, AdaptiveSegmentState grid, double angleRad)
	{
		var rectPolygon = PathFactory.ceuc(PathKind.Polygon, 0);
		rectPolygon.Add(new PointD(rect.MinX, rect.MinY, 0.0));
		rectPolygon.Add(new PointD(rect.MaxX, rect.MinY, 0.0));
		rectPolygon.Add(new PointD(rect.MaxX, rect.MaxY, 0.0));
		rectPolygon.Add(new PointD(rect.MinX, rect.MaxY, 0.0));

		var angleSafeRect = RotatePath(rectPolygon, angleRad, grid.aryi);
		var pathsD = PathsFactory2.ceto(PathKind.Polygon, 0);
		pathsD.Add(angleSafeRect);
		var (minPoint, maxPoint) = BoundsCalculator.cgik(pathsD);

		// Floor division snaps toward negative infinity. With a column step of 2, a minimum X of
		// 3.5 snaps to 2 and -0.5 snaps to -2.
		var roundedMinPoint = new PointD(
			Math.Floor(minPoint.X / grid.aryd) * grid.aryd,
			Math.Floor(minPoint.Y / grid.arye) * grid.arye,
			0.0);

		return (
			Math.Min(minPoint.X, roundedMinPoint.X),
			Math.Min(minPoint.Y, roundedMinPoint.Y),
			maxPoint.X,
			maxPoint.Y);
	}

	/// <summary>
	/// Rotates every path about the same center, keeping their count and order.
	/// </summary>
	private static PathsD RotatePaths(PathsD area, double angleRad, PointD center)
	{
		var result = PathsFactory2.ceto(PathsCountProvider.cfby(area), area.Count);
		foreach (var hole in area)
		{
			result.Add(RotatePath(hole, angleRad, center));
		}

		return result;
	}

	/// <summary>
	/// Applies a plain 2D rotation about center and keeps each point's Z. With center (0,0) and a
	/// quarter-turn angle, the point (1,0) becomes (0,1).
	/// </summary>
	private static PathD RotatePath(PathD path, double angleRad, PointD center)
	{
		var cos = Math.Cos(angleRad);

		var rotated = PathFactory.ceuc(PathKindReader.cetw(path), path.Count);
		foreach (var point in path)
		{
			var dx = point.X - center.X;
			var dy = point.Y - center.Y;

			rotated.Add(new PointD(
				center.X + dx * cos - dy * Math.Sin(angleRad),
				center.Y + dx * Math.Sin(angleRad) + dy * cos,
				point.Z));
		}

		return rotated;
	}
}
