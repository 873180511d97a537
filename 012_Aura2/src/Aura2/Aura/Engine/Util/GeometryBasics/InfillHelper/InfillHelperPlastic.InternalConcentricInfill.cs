/*
 * Builds concentric infill toolpaths for internal solid surfaces. For each geometry,
 * GetInternalConcentricInfill takes adaptive-wall tracks and turns each one into a FillPath that
 * stores one flag per point and two widths per segment. It then picks a start point, trims the
 * tail and converts the result to model path segments. In floating mode the start point comes from
 * the unsupported and sparse-support regions below and from where the previous track ended. The
 * file also has a zigzag line generator and a narrow-surface test based on polygon offsetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Clipper2Lib;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
	public partial class InfillHelperPlastic
	{
		private PathsD GenerateInfillLines(
			(double minX, double minY, double maxX, double maxY) bounds,
			AdaptiveSegmentState settings
		)
		{
			var paths = new PathsD();
			try
			{
				// Iterate over X ranges in the bounds
				for (double x = bounds.minX; x <= bounds.maxX;)
				{
					// Each outer pass fills two columns, LineSpacing apart, into one path, so x
					// advances by 2 × LineSpacing per pass.
					var path = new PathD();
					// Create offset arrays for x values
					var xValues = new double[]
					{
						x + settings.EdgeOffset,
						x + settings.LineSpacing - settings.EdgeOffset
					};
					for (
						var xIndex = 0;
						xIndex < xValues.Length;
						xIndex += 1
					)
					{
						if (xIndex == 1)
						{
							// Reverses the first column's points before the second column's points
							// are appended.
							path.Reverse();
						}
						// With LineWidth 0.4 and WallWidth 0.2, stepY is 1.2, and each y step adds
						// five zigzag points.
						var stepY = settings.LineWidth + settings.WallWidth + settings.LineWidth + settings.WallWidth;
						for (double y = bounds.minY; y <= bounds.maxY; y += stepY)
						{
							path.Add(
								new PointD(
									xValues[1],
									y + settings.Gap,
									0
								)
							);
							path.Add(
								new PointD(
									xValues[0],
									y + settings.LineWidth - settings.Gap,
									0
								)
							);
							path.Add(
								new PointD(
									xValues[0],
									y + settings.LineWidth + settings.WallWidth + settings.Gap,
									0
								)
							);
							path.Add(
								new PointD(
									xValues[1],
									y
										+ settings.LineWidth
										+ settings.WallWidth
										+ settings.LineWidth
										- settings.Gap,
									0
								)
							);
							path.Add(
								new PointD(
									xValues[1],
									y
										+ settings.LineWidth
										+ settings.WallWidth
										+ settings.LineWidth
										+ settings.WallWidth
										+ settings.Gap,
									0
								)
							);
						}
						// Shifting both offsets and swapping them mirrors the next column. With
						// EdgeOffset 0.1 and LineSpacing 1 at x = 0, the values go from {0.1, 0.9}
						// to {1.9, 1.1}.
						xValues[0] += settings.LineSpacing;
						xValues[1] += settings.LineSpacing;
						// Swap xValue in each iteration
						var tmp = xValues[0];
						xValues[0] = xValues[1];
						xValues[1] = tmp;
						x += settings.LineSpacing;
					}

					// Check if path is eligible for being added to the paths
					if (path.Count >= 2)
					{
						paths.Add(path);
					}
				}
			}
			catch (Exception) { }
			// Any exception ends generation, and the paths built so far are returned.
			return paths;
		}

		public static bool IsNarrowInternalSolidSurface(SurfaceGeometryD component)
		{
			if (component == null)
			{
				return false;
			}
			// The component counts as narrow when offsetting its polygons by 0.35 leaves no
			// polygons at all.
			var polygonOffset = new PolygonOffset(0.1D, 0.02D, 2f);
			var list = ClipperOperation.ConvertPathsDToPolygons(component);
			ClipperOperation.AddPaths(polygonOffset, list, GeometryJoinType.Square, GeometryEndType.ClosedPolygon);
			var lists = new List<List<ScaledPoint>>();
			ClipperOperation.ExecutePaths(polygonOffset, ref lists, 0.35D);
			return lists.Count == 0;
		}

		public List<List<ModelPathSegmentD>> GetInternalConcentricInfill(
			SurfaceGeometryD noOverlapSurface,
			SurfaceGeometryD? unsupportedBelow,
			SurfaceGeometryD? sparseSupportBelow,
			long extrusionWidthUM,
			long layerHeightUM,
			long nozzleDiameterUM,
			bool floatingMode,
			bool detectFloating,
			double ordinarySpeed,
			double floatingSpeed
		)
		{
			// The list holds the unsupported regions below, and list2 holds the sparse support
			// below. Both are used only for floating-mode start selection.
			List<List<ScaledPoint>> list = ConvertToScaledPaths(unsupportedBelow);
			List<List<ScaledPoint>> list2 = ConvertToScaledPaths(sparseSupportBelow);
			List<List<ModelPathSegmentD>> list3 = new List<List<ModelPathSegmentD>>();
			foreach (var allGeometry in noOverlapSurface.AllGeometries)
			{
				ScaledPoint lastPoint;
				List<AdaptiveWallTrack> list4 = Generator.Generate(
					allGeometry,
					(long)extrusionWidthUM,
					(long)layerHeightUM,
					nozzleDiameterUM
				);
				if (floatingMode)
				{
					list4 = Aura.Engine.Util.GeometryBasics.AdaptiveWall.Utils.ReversePath(list4);
				}
				// Resets for each geometry, so the first track of every geometry is placed without
				// reference to the previous one.
				lastPoint = new ScaledPoint(0, 0, 0);
				for (int i = 0; i < list4.Count; i++)
				{
					AdaptiveWallTrack item = list4[i];
					if (item.VariableWidthPoints.Count < 2)
					{
						continue;
					}
					FillPath toolpath = BuildVariableWidthPath(item);
					if (floatingMode)
					{
						if (detectFloating && !IsPathMostlyInCommonArea(toolpath))
						{
							toolpath = MoveToolPathOutOfFloating(toolpath, list);
						}
						FlipToolpathIfNeeded(toolpath);
						if (toolpath.IsClosed() && list.Count != 0)
						{
							toolpath = RotateStartingPoint(
								toolpath,
								DetermineOptimalFlipAndOffsetForInfill(toolpath, list, list2, lastPoint, i == 0)
							);
						}
						// Feeds the start choice for the next track in floating mode.
						lastPoint = toolpath.Points[toolpath.Points.Count - 1];
					}
					else if (
						toolpath.IsClosed()
						&& toolpath.Widths[0] == toolpath.Widths[^1]
					)
					{
						// The last point is skipped because it repeats the first, so the start
						// becomes the distinct vertex nearest the origin.
						int startIndex = Enumerable.Range(0, toolpath.Points.Count - 1)
							.MinBy(t => (double)(toolpath.Points[t].X * toolpath.Points[t].X +
							                     toolpath.Points[t].Y * toolpath.Points[t].Y));
						toolpath = RotateStartingPoint(toolpath, startIndex);
					}
					// Shortens the tail by one eighth of the nozzle diameter in scaled units; for
					// example, 400 µm gives 50000. Checked conversion throws on overflow.
					TrimPathToLength(toolpath, checked((long)(nozzleDiameterUM * 1000 * 0.125D)));
					if (toolpath.Points.Count < 2)
					{
						continue;
					}
					List<ModelPathSegmentD> list7 = ToModelPathD(toolpath, extrusionWidthUM, layerHeightUM, floatingMode, ordinarySpeed, floatingSpeed);
					if (list7.Count != 0)
					{
						list3.Add(list7);
					}
				}
				if (!floatingMode)
				{
					// Runs after each geometry on the whole list built so far, not just on that
					// geometry's paths.
					list3 = FilterOutTooShortInfillLines(list3);
				}
			}
			return list3;
		}

		private static List<List<ScaledPoint>> ConvertToScaledPaths(SurfaceGeometryD? geometry)
		{
			PathsD paths = ClipperOperation.ConvertComponentToPathsD(geometry);
			return (paths.Select(ConvertPathDToList)).ToList<List<ScaledPoint>>();
		}

		private static double DistanceBetween(ScaledPoint point1, ScaledPoint point2)
		{
			// Each coordinate is converted to double before subtracting, so large differences
			// between long values cannot overflow.
			double num = (double)point1.X - (double)point2.X;
			double num2 = (double)point1.Y - (double)point2.Y;
			return Math.Sqrt(num * num + num2 * num2);
		}

		private static FillPath BuildVariableWidthPath(AdaptiveWallTrack track)
		{
			FillPath tmp = new FillPath();
			for (int i = 0; i < track.VariableWidthPoints.Count; i++)
			{
				tmp.Points.Add(track.VariableWidthPoints[i].ToPointD());
				if (i > 0)
				{
					// Each segment stores its start width and its end width, so Widths holds twice
					// as many entries as there are segments.
					tmp.Widths.Add(track.VariableWidthPoints[i - 1].Width);
					tmp.Widths.Add(track.VariableWidthPoints[i].Width);
				}
				tmp.Flags.Add(false);
			}
			if (track.CanLoop())
			{
				if (!tmp.IsClosed())
				{
					// Closes a loopable track by adding a segment from the last point back to the
					// first, with matching widths and a flag.
					tmp.Points.Add(tmp.Points[0]);
					tmp.Widths.Add(track.VariableWidthPoints[track.VariableWidthPoints.Count - 1].Width);
					tmp.Widths.Add(track.VariableWidthPoints[0].Width);
					tmp.Flags.Add(false);
				}
			}
			return tmp;
		}

		private static FillPath RotateStartingPoint(
			FillPath path,
			int startIndex
		)
		{
			if (!path.IsClosed())
			{
				throw new InvalidOperationException("Path must be closed to shift its start index.");
			}
			// num is the count of distinct vertices, which equals the number of segments in a
			// closed path.
			int num = path.Points.Count - 1;
			FillPath result = new FillPath();
			for (int i = 0; i < num; i++)
			{
				// With 4 distinct points and startIndex 2, the order is 2, 3, 0, 1, and then 2
				// again as the closing point.
				int index = (startIndex + i) % num;
				result.Points.Add(path.Points[index]);
				result.Flags.Add(path.Flags[index]);
				// Copies the width pair of the segment that starts at the given index, which keeps
				// the widths aligned with the new order.
				result.Widths.Add(path.Widths[2 * index]);
				result.Widths.Add(path.Widths[2 * index + 1]);
			}
			// Only the closing point and its flag are added, because all num segment width pairs
			// are already present.
			result.Points.Add(result.Points[0]);
			result.Flags.Add(result.Flags[0]);
			return result;
		}

		private static void TrimPathToLength(
			FillPath path,
			double maxToAdjustLength
		)
		{
			while (maxToAdjustLength > 0.0 && path.Points.Count > 1)
			{
				ScaledPoint previous = path.Points[path.Points.Count - 2];
				ScaledPoint last = path.Points[path.Points.Count - 1];
				double distance = DistanceBetween(previous, last);
				// Whole end segments are removed until the remaining length is shorter than a
				// segment. For example, a trim of 50 with a last segment of 30 removes that
				// segment; if the next segment is 80, the last point then moves a quarter of the
				// way toward its previous point.
				if (!(distance <= maxToAdjustLength))
				{
					double ratio = maxToAdjustLength / distance;
					path.Points[path.Points.Count - 1] = checked(new ScaledPoint(
						(long)(last.X + (previous.X - last.X) * ratio),
						(long)(last.Y + (previous.Y - last.Y) * ratio),
						0));
					return;
				}
				maxToAdjustLength -= distance;
				path.Points.RemoveAt(path.Points.Count - 1);
			}
		}
	}
}
