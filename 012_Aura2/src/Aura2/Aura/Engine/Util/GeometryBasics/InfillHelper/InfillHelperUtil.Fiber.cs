using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
	/// <summary>
	/// The names the solid fibre infill calls InfillHelperUtil's operations by, and the island
	/// preparation it needs.
	/// </summary>
	public partial class InfillHelperUtil
	{
		/// <summary>GetLineInfill under the name the fibre infill uses (one single-segment path per line).</summary>
		public List<List<Segment>> GeneralPolyInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
			=> GetLineInfill(areaOutlines, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);

		/// <summary>OrientLines under the name the fibre infill uses.</summary>
		public void Resample(List<Segment> segments) => OrientLines(segments);

		/// <summary>SortLines under the name the fibre infill uses: the lines grouped by their spacing.</summary>
		public List<List<Segment>> SplitIntoSegmentSetsBySupport(List<Segment> segments, long lineSpacingUM) => SortLines(segments, lineSpacingUM);

		/// <summary>ProlongSegments under the name the fibre infill uses: each line's ends moved onto the island's edges.</summary>
		public void RemoveOverhangingSegmentSets(ref List<Segment> lines, List<List<Segment>> island) => ProlongSegments(ref lines, island);

		/// <summary>
		/// The island without the holes narrower than widthFactor times minimumWidthUM (in both
		/// directions of their box); with dropSmallContour the whole island goes when its contour is
		/// that narrow. A null or empty island, or one without a contour, gives an empty list.
		/// </summary>
		public static List<List<ScaledPoint>> FilterSmallHoles(List<List<ScaledPoint>> island, int minimumWidthUM, int widthFactor, bool dropSmallContour)
		{
			List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();
			if (island == null || island.Count == 0 || island[0] == null || island[0].Count < 3)
			{
				return result;
			}
			long limit = (long)minimumWidthUM * widthFactor;
			if (dropSmallContour && IsNarrow(island[0], limit))
			{
				return result;
			}
			result.Add(island[0]);
			result.AddRange(island.Skip(1).Where(hole => hole != null && hole.Count >= 3 && !IsNarrow(hole, limit)));
			return result;
		}

		private static bool IsNarrow(List<ScaledPoint> path, long limit)
			=> path.Max(p => p.X) - path.Min(p => p.X) < limit && path.Max(p => p.Y) - path.Min(p => p.Y) < limit;

		/// <summary>The path as segments between consecutive points (closed back to the first when closed), coordinates multiplied by scale.</summary>
		public static List<Segment> ConvertListSetToSegments(List<ScaledPoint> path, bool closed, double scale)
		{
			List<Segment> segments = new List<Segment>();
			int count = closed ? path.Count : path.Count - 1;
			for (int i = 0; i < count && path.Count > 1; i++)
			{
				ScaledPoint a = path[i];
				ScaledPoint b = path[(i + 1) % path.Count];
				segments.Add(Segment.Create(new ScaledPoint((long)Math.Round(a.X * scale), (long)Math.Round(a.Y * scale)), new ScaledPoint((long)Math.Round(b.X * scale), (long)Math.Round(b.Y * scale))));
			}
			return segments;
		}

		/// <summary>
		/// The lines of the path's nodes in walking order. Within a node the walk runs the first
		/// line forward and then alternates, crossing to each next line by the node's end-to-end or
		/// start-to-start inner connection; consecutive nodes are joined by the connection one of
		/// them holds to the other.
		/// </summary>
		public List<Segment> ExtractPathNodeToSegments(List<PathNode> path)
		{
			List<Segment> result = new List<Segment>();
			for (int i = 0; i < path.Count; i++)
			{
				InfillNode node = path[i].InfillNode;
				if (i > 0)
				{
					Connection connection = path[i - 1].InfillNode.Connections.FirstOrDefault(c => c.To.node == node)
						?? node.Connections.FirstOrDefault(c => c.To.node == path[i - 1].InfillNode);
					if (connection != null)
					{
						result.AddRange(connection.Segments);
					}
				}
				for (int j = 0; j < node.Lines.Count; j++)
				{
					if (j > 0)
					{
						SegmentPairConnection key = new SegmentPairConnection
						{
							From = (node.Lines[j - 1], j % 2 == 1 ? StartFlag.End : StartFlag.Start),
							To = (node.Lines[j], j % 2 == 1 ? StartFlag.End : StartFlag.Start),
						};
						if (node.InnerConnection.TryGetValue(key, out List<Segment> inner))
						{
							result.AddRange(inner);
						}
					}
					result.Add(j % 2 == 1 ? node.Lines[j].Flip() : node.Lines[j]);
				}
			}
			return result;
		}
	}
}
