/*
 * Mutable graph edge between two point nodes, with links to neighbouring and mirror edges and
 * per-edge data.
 */
using System;
using System.Collections.Generic;

internal sealed class Edge2
{
	internal PathGraphStore Graph;
	internal Edge2 Next;
	internal Edge2 Previous;
	internal Edge2 Mirror;
	internal PointNode Start;
	internal PointNode End;
	internal bool? Result;
	internal bool Dirty;
	internal LinkedList<SegmentKey> EdgesA;
	internal LinkedList<FlaggedKey> EdgesB;
	internal List<PointRecord> Points;
	internal LinkedListNode<Edge2> Node;

	public Edge2( PathGraphStore graph )
	{
		Graph = graph;
	}

	/// <summary>
	/// Endpoint distance truncated to long by the cast, and Start and End must be set; e.g. dx 3,
	/// dy 4 gives 5.
	/// </summary>
	internal long Length
	{
		get
		{
			long dx = End.Point.X - Start.Point.X;
			long dy = End.Point.Y - Start.Point.Y;
			return ( long ) Math.Sqrt( dx * dx + dy * dy );
		}
	}
}
