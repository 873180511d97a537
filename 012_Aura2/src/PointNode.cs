/*
 * Graph vertex for one scaled point; Tag and Index start at -1, and the other fields keep their
 * defaults.
 */
using System.Collections.Generic;
using Aura2.Geometry;

internal sealed class PointNode
{
	internal ScaledPoint Point;
	internal long Tag;
	internal int Index;
	internal float Distance;
	internal Edge2 EdgeRef;
	internal IndexChain Chain;
	internal LinkedListNode<PointNode> Node;

	public PointNode( ScaledPoint point )
	{
		Point = point;
		Tag   = -1L;
		Index = -1;
	}
}
