/*
 * Links track-span endpoints and supplies the geometry and indexing helpers for the medial-graph
 * track generator. BuildSpanConnections puts every span endpoint into several multi-maps keyed by
 * tuples, all held in one GraphBuildState that is passed by ref to the groupers and linkers. Once
 * every endpoint is grouped, each group is linked into a shared result map. The other helpers
 * compute endpoint directions and alignment scores, interpolate points and widths, sum polyline
 * lengths, and append entries to dictionary-of-list indexes held in ref structs.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallMedialGraphTrackGenerator
{
	/// <summary>
	/// Returns a map from one endpoint to its linked endpoint. All inputs and the five group maps
	/// sit in one state struct, so the grouper and the linkers read and write the same
	/// dictionaries.
	/// </summary>
	private static Dictionary<MedialEdge, MedialEdge> BuildSpanConnections(IReadOnlyList<AdaptiveWallTrackSpan> a, List<List<ScaledPoint>> b, AdaptiveWallSkeletalGraph c)
	{
		GraphBuildState d = default(GraphBuildState);
		d.SkeletalGraph2 = c;
		d.PointGroups = b;
		d.TrackSpans = a;
		d.Result2 = new Dictionary<MedialEdge, MedialEdge>();
		// A null point-group list or a null graph gives an empty map, and no span is read.
		if (d.PointGroups == null || d.SkeletalGraph2 == null)
		{
			return d.Result2;
		}
		d.BaseGroups = new Dictionary<ValueTuple<int, int, bool, long, int?>, List<MedialEdge>>();
		d.RightGroups = new Dictionary<ValueTuple<int, int, int, bool, long, int?>, List<MedialEdge>>();
		d.LeftGroups = new Dictionary<ValueTuple<int, int, bool, long, int?>, List<MedialEdge>>();
		d.ExtraGroups = new Dictionary<ValueTuple<int, int, int, bool, long, int?>, List<MedialEdge>>();
		d.DirectionGroups = new Dictionary<ValueTuple<int, double, DirectionKind, int, bool, long, int?>, List<MedialEdge>>();
		// Each span adds two endpoints. The true flag goes with the left, start and start-key
		// readers, and the false flag goes with the offset, end and end-key readers.
		foreach (AdaptiveWallTrackSpan item in d.TrackSpans)
		{
			SpanEndpointGrouper.AddEndpoint(item, new MedialEdge(SpanIdReader.Read(item), true), SpanLeftReader.Read(item), SpanStartReader.Read(item), SpanStartKey.Get(item), ref d);
			SpanEndpointGrouper.AddEndpoint(item, new MedialEdge(SpanIdReader.Read(item), false), SpanOffsetReader.Read(item), SpanEndReader.Read(item), SpanEndKey.Get(item), ref d);
		}
		// Linking starts only after every span is grouped, so each group is complete. Groups are
		// linked in the order base, right, left, extra, direction, and all of them write into the
		// same result map.
		foreach (List<MedialEdge> group in d.BaseGroups.Values)
		{
			EdgeGroupLinker.Link(group, ref d);
		}
		// Right groups are the only ones whose tuple key is passed to the linker along with the
		// endpoints.
		foreach (KeyValuePair<ValueTuple<int, int, int, bool, long, int?>, List<MedialEdge>> current in d.RightGroups)
		{
			EdgePairLinker.Link(current.Key, current.Value, ref d);
		}
		foreach (List<MedialEdge> group in d.LeftGroups.Values)
		{
			EdgeGroupLinker.Link(group, ref d);
		}
		foreach (List<MedialEdge> group in d.ExtraGroups.Values)
		{
			EdgeGroupLinker.Link(group, ref d);
		}
		foreach (List<MedialEdge> group in d.DirectionGroups.Values)
		{
			EdgeGroupLinker.Link(group, ref d);
		}
		return d.Result2;
	}

	/// <summary>
	/// The list is created on the first use of a key. Later entries are appended with no duplicate
	/// check.
	/// </summary>
	private static void AddToMultiMap<T0>(Dictionary<T0, List<MedialEdge>> a, T0 b, MedialEdge c)
	{
		List<MedialEdge> d = default(List<MedialEdge>);
		if (!a.TryGetValue(b, out d))
		{
			d = new List<MedialEdge>();
			a.Add(b, d);
		}
		d.Add(c);
	}

	/// <summary>
	/// Returns the adjacency count of node a. It returns -1 when a is null, when the graph is null,
	/// or when a is outside 0..nodeCount-1. With 5 nodes, a=3 gives node 3's neighbour count, and
	/// a=5 gives -1.
	/// </summary>
	private static int CountTracksAtSite(int? a, AdaptiveWallSkeletalGraph b)
	{
		int num = (int)(a.HasValue ? 1u : 0u);
		if (num != 0 && (b != null ? 1 : 0) != 0)
		{
			if (a.Value < 0)
			{
				return -1;
			}
			if (a < GraphNodes.Get(b).Count)
			{
				return NodeAdjacency.Get(GraphNodes.Get(b)[a.Value]).Count;
			}
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// Builds a bit set of the properties that differ between the two spans. Layer sets bit 1 and
	/// side sets bit 2. Kind and group set bits taken from constants.
	/// </summary>
	private static SpanRef DiffSpanFlags(AdaptiveWallTrackSpan a, AdaptiveWallTrackSpan b)
	{
		SpanRef val = default(SpanRef);
		if (SpanLayerReader.Read(b) != SpanLayerReader.Read(a))
		{
			val = (SpanRef)((int)val | 1);
		}
		if (SpanSideReader.Read(b) != SpanSideReader.Read(a))
		{
			val = (SpanRef)((int)val | 2);
		}
		if (SpanKindReader.Read(b) != SpanKindReader.Read(a))
		{
			val = (SpanRef)((int)val | ConstantProvider.GetConstant(12));
		}
		int? num = SpanGroupReader.Read(b);
		int? num2 = SpanGroupReader.Read(a);
		// Nullable groups count as equal only when both are null or both hold the same value. For
		// example, null against 0 differs because HasValue differs.
		if ((num.GetValueOrDefault() != num2.GetValueOrDefault()) || num.HasValue != num2.HasValue)
		{
			val = (SpanRef)((int)val | ConstantProvider.GetConstant(18));
		}
		return val;
	}

	/// <summary>
	/// Needs at least two points. With b false the raw vector is first minus second, and with b
	/// true it is last minus second-to-last, so it points out of the polyline. For points
	/// (0,0),(10,0), false gives (-10,0) and true gives (10,0).
	/// </summary>
	private static ValueTuple<double, double> ComputeEndpointDirection(List<AdaptiveWallVariableWidthPoint> a, bool b)
	{
		AdaptiveWallVariableWidthPoint val = default(AdaptiveWallVariableWidthPoint);
		ScaledPoint val2 = default(ScaledPoint);
		if (!b)
		{
			val = a[0];
			val2 = SingletonHolder2106.GetPoint(ref val);
		}
		else
		{
			val = a[a.Count - 1];
			val2 = SingletonHolder2106.GetPoint(ref val);
		}
		ScaledPoint val3 = val2;
		ScaledPoint val5 = default(ScaledPoint);
		if (!b)
		{
			val = a[1];
			val5 = SingletonHolder2106.GetPoint(ref val);
		}
		else
		{
			val = a[a.Count - 2];
			val5 = SingletonHolder2106.GetPoint(ref val);
		}
		ScaledPoint val6 = val5;
		if (!b)
		{
			return VectorNormalizer.Normalize(val3.X - val6.X, val3.Y - val6.Y);
		}
		// Both branches are identical because val3 and val6 already hold the end chosen by b.
		return VectorNormalizer.Normalize(val3.X - val6.X, val3.Y - val6.Y);
	}

	/// <summary>
	/// Scores candidate d by the dot product of direction e with the unit vector from i to d, and
	/// keeps the best in l, o, p, q. A score more than the tolerance above q wins outright. A
	/// near-tie wins only if its c is strictly smaller than p.
	/// </summary>
	private static void UpdateClosestPoint(int a, bool b, long c, ScaledPoint d, ValueTuple<double, double> e, ScaledPoint i, ref int l, ref bool o, ref long p, ref double q)
	{
		ValueTuple<double, double> val = VectorNormalizer.Normalize(d.X - i.X, d.Y - i.Y);
		double num = e.Item1 * val.Item1 + e.Item2 * val.Item2;
		if (num < q - ConstantProvider.NumericConstants(4))
		{
			return;
		}
		if (Math.Abs(num - q) <= ConstantProvider.NumericConstants(4) && c >= p)
		{
			return;
		}
		l = a;
		p = c;
		q = num;
		o = b;
	}

	/// <summary>
	/// Returns the unit vector, so (3,4) gives (0.6,0.8). A length at or below the tolerance
	/// returns constant 7 for both components and avoids dividing by nearly zero.
	/// </summary>
	private static ValueTuple<double, double> NormalizeVector(double a, double b)
	{
		double num = Math.Sqrt(a * a + b * b);
		if (!(num <= ConstantProvider.NumericConstants(4)))
		{
			return new ValueTuple<double, double>(a / num, b / num);
		}
		return new ValueTuple<double, double>(ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7));
	}

	/// <summary>
	/// Projects the edge's start and end sites onto b and uses half of c as the reach. It builds
	/// one point per layout sample, and each point's width is the layout value at that index.
	/// </summary>
	private static List<AdaptiveWallVariableWidthPoint> InterpolateEdgeWidths(AdaptiveWallSkeletalEdge a, ScaledPoint b, long c, AdaptiveWallTrackLayout d)
	{
		ScaledPoint val = default(ScaledPoint);
		AdaptiveWallBoundarySite val2 = EdgeStartSite.Get(a);
		AdaptiveWallBoundarySite val3 = EdgeEndSite.Get(a);
		ScaledPoint val4 = SiteProjector.Project(val2, b);
		long num = default(long);
		val = SiteProjector.Project(val3, b);
		num = c / 2;
		// When c is 0 or 1, the integer half is 0, so there are no samples.
		if (num <= 0)
		{
			return new List<AdaptiveWallVariableWidthPoint>();
		}
		List<AdaptiveWallVariableWidthPoint> val5 = new List<AdaptiveWallVariableWidthPoint>(TrackLayoutWidth.Get(d));
		for (int i = 0; i < TrackLayoutWidth.Get(d); i++)
		{
			// A width that is zero or negative stops the build with the edge ids and sample index
			// in the message.
			if (TrackLayoutValues.Get(d)[i] <= 0)
			{
				throw new InvalidOperationException($"[WELBEFEN ADAPTIVE-WALL DISCRETE-PROFILE CLOSURE: INVALID WIDTH]: graph_edge_id={LayoutEdgeId.Get(d)}; source_edge_id={EdgeIdProvider.Get(a)}; source_edge_length_um={num}; sample_index={i}; width_um={TrackLayoutValues.Get(d)[i]}");
			}
			int num2 = default(int);
			ScaledPoint val6 = default(ScaledPoint);
			// In an odd-sized layout the middle sample sits exactly on b. With 5 samples, index 2
			// is b. Indexes 0 and 1 move from the start projection using offsets 0 and 1. Indexes
			// 3 and 4 mirror them from the end projection using offsets 1 and 0.
			if (TrackLayoutWidth.Get(d) % 2 == 1 && i == TrackLayoutWidth.Get(d) / 2)
			{
				val6 = b;
			}
			else if (i < TrackLayoutWidth.Get(d) / 2)
			{
				long num3 = LayoutOffsets.Get(d)[i];
				val6 = EdgePointInterpolator.Interpolate(val4, b, num3, num);
			}
			else
			{
				num2 = TrackLayoutWidth.Get(d) - 1 - i;
				long num4 = LayoutOffsets.Get(d)[num2];
				val6 = EdgePointInterpolator.Interpolate(val, b, num4, num);
			}
			val5.Add(new AdaptiveWallVariableWidthPoint(val6, TrackLayoutValues.Get(d)[i]));
		}
		return val5;
	}

	/// <summary>
	/// Integer interpolation. The step c is truncated and clamped to 0..d, and d must be nonzero.
	/// Multiplying before dividing keeps precision. For example, 0→100 with c=25 and d=100 gives
	/// 25, and c=150 clamps to 100.
	/// </summary>
	private static ScaledPoint LerpScaledPoint(ScaledPoint a, ScaledPoint b, double c, long d)
	{
		ScaledPoint result = default(ScaledPoint);
		long num = Math.Clamp((long)c, 0L, d);
		result = new ScaledPoint(a.X + (b.X - a.X) * num / d, a.Y + (b.Y - a.Y) * num / d, 0L);
		result.Z = a.Z + (b.Z - a.Z) * num / d;
		return result;
	}

	/// <summary>
	/// At b=0 it returns EdgeToTrack and at b=1 it returns EdgeFromTrack. Halves round away from
	/// zero, so to=10, from=20, b=0.25 gives 12.5, which becomes 13.
	/// </summary>
	private static long LerpEdgeValue(AdaptiveWallSkeletalEdge a, double b)
	{
		return (long)Math.Round(EdgeToTrack.Get(a) + (EdgeFromTrack.Get(a) - EdgeToTrack.Get(a)) * b, MidpointRounding.AwayFromZero);
	}

	/// <summary>
	/// Math.Round here uses the default to-even rule, so 12.5 gives 12. This differs from
	/// LerpEdgeValue.
	/// </summary>
	private static ScaledPoint LerpPointWithZ(ScaledPoint a, ScaledPoint b, double c)
	{
		return new ScaledPoint((long)Math.Round((double)a.X + (double)(b.X - a.X) * c), (long)Math.Round((double)a.Y + (double)(b.Y - a.Y) * c), 0L)
		{
			Z = (long)Math.Round((double)a.Z + (double)(b.Z - a.Z) * c)
		};
	}

	private static long ScaledDistance(ScaledPoint a, ScaledPoint b)
	{
		return Holder5182.Distance(a, b);
	}

	/// <summary>
	/// Orders points by X, then Y, then Z.
	/// </summary>
	private static int CompareScaledPoints(ScaledPoint a, ScaledPoint b)
	{
		int num = a.X.CompareTo(b.X);
		if (num != 0)
		{
			return num;
		}
		int num2 = a.Y.CompareTo(b.Y);
		if (num2 != 0)
		{
			return num2;
		}
		return a.Z.CompareTo(b.Z);
	}

	/// <summary>
	/// Finds a vertex shared by the two half-edges in either orientation, checking a's start before
	/// a's end. It returns -1 when they share no vertex.
	/// </summary>
	internal static int SharedVertexOrNegative(AdaptiveWallSkeletalHalfEdge a, AdaptiveWallSkeletalHalfEdge b)
	{
		if (HalfEdgeStart.Get(a) == HalfEdgeEnd.Get(b) || HalfEdgeStart.Get(a) == HalfEdgeStart.Get(b))
		{
			return HalfEdgeStart.Get(a);
		}
		if (HalfEdgeEnd.Get(a) == HalfEdgeEnd.Get(b) || HalfEdgeEnd.Get(a) == HalfEdgeStart.Get(b))
		{
			return HalfEdgeEnd.Get(a);
		}
		return -1;
	}

	/// <summary>
	/// Spans with a null c are skipped. The key is c, the span's site index and its layer, and
	/// SiteIndexFinder must return a value here.
	/// </summary>
	internal static void AddSpanToGroupState(AdaptiveWallTrackSpan a, bool b, int? c, ref IndexBuilder d)
	{
		if (!c.HasValue)
		{
			return;
		}
		ValueTuple<int, int, int> val = new ValueTuple<int, int, int>(c.Value, SiteIndexFinder.Find(a).Value, SpanLayerReader.Read(a));
		List<MedialPoint> val2 = default(List<MedialPoint>);
		if (!d.SpanGroups.TryGetValue(val, out val2))
		{
			val2 = new List<MedialPoint>();
			d.SpanGroups.Add(val, val2);
		}
		val2.Add(new MedialPoint(a, b));
	}

	/// <summary>
	/// Enumeration is deferred, so nothing is read from the site until the caller iterates.
	/// </summary>
	internal static IEnumerable<int> IterateSiteSpans(AdaptiveWallBoundarySite a)
	{
		BoundarySiteIterator iterator = SiteIteratorFactory.Create(ConstantProvider.GetConstant(1));
		iterator.Site = a;
		return iterator;
	}

	internal static void AddSpanToSiteIndex(AdaptiveWallTrackSpan a, bool b, int? c, ref LayerIndex2 d)
	{
		if (!c.HasValue)
		{
			return;
		}
		List<MedialPoint> val = default(List<MedialPoint>);
		if (!d.SpansByIndex.TryGetValue(c.Value, out val))
		{
			val = new List<MedialPoint>();
			d.SpansByIndex.Add(c.Value, val);
		}
		val.Add(new MedialPoint(a, b));
	}

	internal static void AddIndexEntry(int a, int b, ref AdjacencyIndex c)
	{
		List<int> val = default(List<int>);
		if (!c.IndexLists.TryGetValue(a, out val))
		{
			val = new List<int>();
			c.IndexLists.Add(a, val);
		}
		val.Add(b);
	}

	internal static void AddSpanToBucket(AdaptiveWallTrackSpan a, bool b, int? c, ref BucketIndex d)
	{
		if (!c.HasValue)
		{
			return;
		}
		List<MedialPoint> val = default(List<MedialPoint>);
		if (!d.SpanBuckets.TryGetValue(c.Value, out val))
		{
			val = new List<MedialPoint>();
			d.SpanBuckets.Add(c.Value, val);
		}
		val.Add(new MedialPoint(a, b));
	}

	/// <summary>
	/// Checks the chosen end of track a against the reference point. It rejects a distance over
	/// MaxLength, one that is not strictly smaller than the best, or a nonzero distance that fails
	/// the connector check. A zero distance skips that check.
	/// </summary>
	internal static void UpdateBestMatch(int a, bool b, ref StitchState c, ref TrackGroup d, ref EdgeCandidate e)
	{
		AdaptiveWallTrack track = d.Tracks[a];
		AdaptiveWallVariableWidthPoint val = default(AdaptiveWallVariableWidthPoint);
		ScaledPoint val2 = default(ScaledPoint);
		if (!b)
		{
			val = SingletonHolder1756.GetPoints(track)[0];
			val2 = SingletonHolder2106.GetPoint(ref val);
		}
		else
		{
			List<AdaptiveWallVariableWidthPoint> points = SingletonHolder1756.GetPoints(track);
			val = points[points.Count - 1];
			val2 = SingletonHolder2106.GetPoint(ref val);
		}
		ScaledPoint val3 = val2;
		long num = Holder5182.Distance(e.ReferencePoint, val3);
		if (num > c.MaxLength)
		{
			return;
		}
		if (num >= e.BestDistance)
		{
			return;
		}
		if (num > 0 && !ConnectorChecker.Check(e.ReferencePoint, val3, c.Tolerance))
		{
			return;
		}
		e.BestDistance = num;
		e.BestIndex = a;
		e.IsReversed = b;
		// A new best sets the second distance to the same value and clears the flag.
		e.SecondDistance = num;
		e.IsFlagged = false;
	}

	/// <summary>
	/// Adds up the distances between consecutive points. Zero or one point gives 0.
	/// </summary>
	internal static long SumPolylineLength(IReadOnlyList<AdaptiveWallVariableWidthPoint> a)
	{
		long num = 0L;
		for (int i = 0; i + 1 < a.Count; i++)
		{
			long num2 = num;
			AdaptiveWallVariableWidthPoint val = a[i];
			ScaledPoint val2 = SingletonHolder2106.GetPoint(ref val);
			val = a[i + 1];
			num = num2 + Holder5182.Distance(val2, SingletonHolder2106.GetPoint(ref val));
		}
		return num;
	}

	/// <summary>
	/// Copies a's properties onto a new track and writes d, e and i as given. When c is true, the
	/// boundary refs, their two integers and both span refs are reset to defaults instead of
	/// copied.
	/// </summary>
	internal static AdaptiveWallTrack CloneTrackWithPoints(AdaptiveWallTrack a, IEnumerable<AdaptiveWallVariableWidthPoint> b, bool c, int d, int e, int i)
	{
		AdaptiveWallTrack result = SingletonHolder1776.Create();
		SingletonHolder1796.Set(result, SingletonHolder1456.Get(a));
		SingletonHolder1816.Set(result, SingletonHolder1476.Get(a));
		SingletonHolder1836.Set(result, i);
		SingletonHolder1856.Set(result, SingletonHolder1516.Get(a));
		TrackPropertyWriter.Set(result, TrackPropertyReader.Get(a));
		SingletonHolder1876.Set(result, c);
		SingletonHolder1896.Set(result, SingletonHolder1556.Get(a));
		SingletonHolder1916.Set(result, SingletonHolder1576.Get(a));
		SingletonHolder1936.Set(result, c ? default(BoundaryRef) : SingletonHolder1596.Get(a));
		SingletonHolder1956.Set(result, c ? default(BoundaryRef) : SingletonHolder1616.Get(a));
		SingletonHolder1976.Set(result, c ? 0 : SingletonHolder1636.Get(a));
		SingletonHolder1996.Set(result, c ? 0 : SingletonHolder1656.Get(a));
		SingletonHolder2016.Set(result, c ? default(SpanRef) : SingletonHolder1676.Get(a));
		SingletonHolder2036.Set(result, c ? default(SpanRef) : SingletonHolder1696.Get(a));
		SingletonHolder2056.Set(result, d);
		SingletonHolder2076.Set(result, e);
		// The given points are appended to the new track's point list.
		SingletonHolder1756.GetPoints(result).AddRange(b);
		return result;
	}

	/// <summary>
	/// Appends the pair (b, c) under key a and keeps duplicates.
	/// </summary>
	internal static void AddPairToIndex(int a, int b, bool c, ref PairListIndex d)
	{
		List<ValueTuple<int, bool>> val = default(List<ValueTuple<int, bool>>);
		if (!d.PairLists.TryGetValue(a, out val))
		{
			val = new List<ValueTuple<int, bool>>();
			d.PairLists.Add(a, val);
		}
		val.Add(new ValueTuple<int, bool>(b, c));
	}
}
