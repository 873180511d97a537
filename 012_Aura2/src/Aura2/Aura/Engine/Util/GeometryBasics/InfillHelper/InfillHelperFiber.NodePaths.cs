/*
 * Builds and walks a graph of infill nodes to produce fiber infill paths. SplitNodeEnds gives any
 * end edge with several connections its own single-edge node. It uses CreateNewEdgeInfillNode to
 * move the edge and its connections, and one of the two ConnectNodes methods to move the mirrored
 * segment lists between the pair. FindPaths then runs a depth-first search over node connections,
 * using GetOppositeEndSegment and GetOppositeEndFlag to find where a path leaves a node from where
 * it entered. GetBestCombinations builds orderings of combinations, and GetTail cuts an island
 * polygon at a line's nearest intersection.
 */
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using g3;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
	/*
     * Class containing fiber helper (supporting details) for infill generation
     */
    public partial class InfillHelperFiber
    {
		/// <summary>
		/// Each input combination in turn leads a list followed by every other combination not
		/// equal to it, in input order, with duplicates dropped. For example [A,B,C] gives [A,B,C],
		/// [B,A,C] and [C,A,B], which are then passed through Distinct with the list comparer. The
		/// cancelable comparer is used only when arbf can be canceled.
		/// </summary>
		public List<List<Combination>> GetBestCombinations(List<Combination> combinations)
		{
			List<Combination> finalCombination = null;

			arbf.ThrowIfCancellationRequested();

			var parts = new List<List<Combination>>();
			foreach (var i in combinations)
			{
				arbf.ThrowIfCancellationRequested();
				finalCombination = new List<Combination> { i };
				foreach (var j in combinations)
				{
					arbf.ThrowIfCancellationRequested();
					if (!i.Equals(j))
					{
						// Skips a repeat of j when the input itself holds equal combinations.
						if (finalCombination.Count(k => k.Equals(j)) == 0)
						{
							finalCombination.Add(j);
						}
					}
				}
				parts.Add(finalCombination);
			}
			return parts.Distinct(arbf.CanBeCanceled
									? (IEqualityComparer<List<Combination>>)HashSetListComparer<Combination>.Get(arbf)
									: (IEqualityComparer<List<Combination>>)HashSetListComparer<Combination>.Get()).ToList();
		}

		// Gets opposite end of segment, from enterSegment
		public Segment GetOppositeEndSegment(InfillNode node, Segment enterSegment)
		{
			// When the node has a single edge, First and Last are the same segment, so that
			// segment is returned. An entry segment that is neither end yields null.
			if (node.Edges.First().Equals(enterSegment))
				return node.Edges.Last();
			if (node.Edges.Last().Equals(enterSegment))
				return node.Edges.First();
			return null;
		}

		public StartFlag GetOppositeEndFlag(bool nodeParity, StartFlag enterFlag)
		{
			// With an odd edge count the flag flips: F0_0 gives F0_1, and any other flag gives
			// F0_0. With an even count the flag is kept.
			if (!nodeParity)
			{
				if (enterFlag == StartFlag.F0_0)
				{
					return StartFlag.F0_1;
				}
				else
				{
					return StartFlag.F0_0;
				}
			}
			else
			{
				return enterFlag;
			}
		}

		/////////////////////////
		// Method that represents recursive depth first search to determine our infill paths.
		// Variable descriptions: 
		// currentPath - contains our current path
		// head - current value in our path; indicates where to go next
		// determine whether a path is complete if the element has no connections; no where to go next
		public List<List<PathNode>> FindPaths(List<PathNode> currentPath, PathNode head)
        {
			arbf.ThrowIfCancellationRequested();

			// A start node has no entry segment yet, so any connection may serve as its exit;
			// after entry, only connections at the end opposite the entry are followed.
			bool isStartNode = head.Enter.Item2 == null;

			currentPath ??= new List<PathNode>();

			// True when the edge count is even. It decides through GetOppositeEndFlag whether the
			// exit flag matches or flips the entry flag.
			bool parity = head.Node.Edges.Count % 2 == 0;
			var headConnections = isStartNode
				? head.Node.Connections.ToList()
				: head.Node.Connections.Where(c => c.Source.Equals((GetOppositeEndFlag(parity, head.Enter.Item1), GetOppositeEndSegment(head.Node, head.Enter.Item2)))).ToList();

			List<List<PathNode>> allPaths = new List<List<PathNode>>();
			// Check if we're at the end of our path
			if (headConnections.Count == 0)
            {
				List<PathNode> fullPath;
					// A path ends here, so the exit is set to the end opposite the entry, and the
					// path is closed with a copy of head.
					head.Exit = (GetOppositeEndFlag(parity, head.Enter.Item1), GetOppositeEndSegment(head.Node, head.Enter.Item2));
					fullPath = new List<PathNode>(currentPath) { head };
					allPaths.Add(fullPath);

				return allPaths;
            }
	
			foreach (var connection in headConnections)
			{
				arbf.ThrowIfCancellationRequested();
				// Head is a local copy, since PathNode is a value type (cur is built from
				// default). Each new path therefore stores the Exit of its own iteration.
				head.Exit = connection.Source;

				if (isStartNode)
				{
					// A start node has no real entry, so its entry is inferred as the end opposite
					// this connection's exit. This lets each branch record a consistent pair.
					head.Enter = (GetOppositeEndFlag(parity, head.Exit.Item1), GetOppositeEndSegment(head.Node, head.Exit.Item2));
				}

				// The path is copied per branch so sibling branches never share or extend one
				// list.
				var newPath = new List<PathNode>(currentPath) { head };

				PathNode cur = default;
				List<List<PathNode>> addedPaths;
				cur.Node = connection.Destination.Item3;
				// The next node is entered through the destination's flag and segment, and its
				// exit is filtered from that on the recursive call.
				cur.Enter = (connection.Destination.Item1, connection.Destination.Item2);

				addedPaths = FindPaths(newPath, cur);
				allPaths.AddRange(addedPaths);
			}
			return allPaths;
		}

		public void SplitNodeEnds(ref List<InfillNode> nodes)
		{
			arbf.ThrowIfCancellationRequested();

			for (int i = 0; i < nodes.Count; i++)
			{
				arbf.ThrowIfCancellationRequested();

				var node = nodes[i];
				// A single-edge node has no separate end to split off.
				if (node.Edges.Count == 1)
					continue;

				var edge1 = node.Edges.First();
				var edge2 = node.Edges.Last();
				InfillNode newNode = null;

				// Add new nodes with only 1 vertex
				var startConnections = node.Connections.Where(c => c.SamePoint(node.P0)).ToList();
				var endConnections = node.Connections.Where(c => c.SamePoint(node.P1)).ToList();
				if (startConnections.Count > 1)
				{
					newNode = CreateNewEdgeInfillNode(edge1, startConnections, node);
					var sourceEdge = node.Edges.First();
					ConnectNodesFromNewToSource(sourceEdge, node, edge1, newNode);

					// The new start-side node goes before the original. Incrementing i keeps i on
					// the original node so its end can still be checked.
					nodes.Insert(i, newNode);
					i += 1;
				}

				// If the start split left only one edge, that edge is both ends, so no second
				// split is made.
				if (endConnections.Count > 1 && node.Edges.Count != 1)
				{
					newNode = CreateNewEdgeInfillNode(edge2, endConnections, node);
					var sourceEdge = node.Edges.Last();
					ConnectNodesFromSourceToNew(sourceEdge, node, edge2, newNode);

					// The new end-side node goes after the original. Incrementing i skips it on
					// the next pass.
					nodes.Insert(i + 1, newNode);
					i += 1;
				}
			}
		}

		/// <summary>
		/// Moves line from oldNode into a fresh node, along with the given connections. Each
		/// destination node's connections that point back at oldNode are redirected to the new
		/// node. Note that this redirects every such back-reference on that destination, not only
		/// the one for this line.
		/// </summary>
		public InfillNode CreateNewEdgeInfillNode(Segment line, List<Connection> connections, InfillNode oldNode)
		{
			InfillNode newNode = new InfillNode();

			newNode.Edges.Add(line);
			oldNode.Edges.Remove(line);

			foreach (var connection in connections)
			{
				newNode.AddConnection(connection.Source, connection.Destination, connection.Segment);

				foreach (var cnt in connection.Destination.Item3.Connections)
				{
					if (cnt.Destination.Item3.Equals(oldNode))
						cnt.Destination = (cnt.Destination.Item1, cnt.Destination.Item2, newNode);
				}
				oldNode.Connections.Remove(connection);

			}
			return newNode;
		}

		public void ConnectNodesFromNewToSource(Segment sourceEdge, InfillNode sourceNode, Segment edgeInNewNode, InfillNode newNode)
		{
			SegmentPairConnection keyToRemove = default;
			keyToRemove.Start = (edgeInNewNode, StartFlag.F0_0);
			keyToRemove.End = (sourceEdge, StartFlag.F0_0);
			SegmentPairConnection startConnection = keyToRemove;

			// The mirrored segment list is read before its key is removed. Each side then gets its
			// own list instance: the new node in stored order, the source node reversed, because
			// it walks the link the other way.
			List<Segment> oldSegments = sourceNode.MirrorConnect[startConnection];
			sourceNode.MirrorConnect.Remove(startConnection);
			// The F0_0 pair is re-created with LinkSegments, and the F0_1 pair below with
			// ConnectSegments.
			newNode.LinkSegments(edgeInNewNode, sourceEdge, sourceNode, new List<Segment>(oldSegments));
			sourceNode.LinkSegments(sourceEdge, edgeInNewNode, newNode, Enumerable.Reverse(oldSegments).ToList());

			keyToRemove = default;
			keyToRemove.Start = (edgeInNewNode, StartFlag.F0_1);
			keyToRemove.End = (sourceEdge, StartFlag.F0_1);
			SegmentPairConnection existingConnection = keyToRemove;

			List<Segment> newValue = sourceNode.MirrorConnect[existingConnection];
			sourceNode.MirrorConnect.Remove(existingConnection);
			newNode.ConnectSegments(edgeInNewNode, sourceEdge, sourceNode, new List<Segment>(newValue));
			sourceNode.ConnectSegments(sourceEdge, edgeInNewNode, newNode, Enumerable.Reverse(newValue).ToList());
		}

		public void ConnectNodesFromSourceToNew(Segment sourceEdge, InfillNode sourceNode, Segment edgeInNewNode, InfillNode newNode)
		{
			SegmentPairConnection keyToRemove = default;
			// This is the mirror of ConnectNodesFromNewToSource for an edge split off the source's
			// end. The key lists the source edge first, so the new node gets the reversed list and
			// the source keeps the stored order.
			keyToRemove.Start = (sourceEdge, StartFlag.F0_0);
			keyToRemove.End = (edgeInNewNode, StartFlag.F0_0);
			SegmentPairConnection startConnection = keyToRemove;

			List<Segment> oldSegments = sourceNode.MirrorConnect[startConnection];
			sourceNode.MirrorConnect.Remove(startConnection);
			newNode.LinkSegments(edgeInNewNode, sourceEdge, sourceNode, Enumerable.Reverse(oldSegments).ToList());
			sourceNode.LinkSegments(sourceEdge, edgeInNewNode, newNode, new List<Segment>(oldSegments));

			keyToRemove = default;
			keyToRemove.Start = (sourceEdge, StartFlag.F0_1);
			keyToRemove.End = (edgeInNewNode, StartFlag.F0_1);
			SegmentPairConnection existingConnection = keyToRemove;

			List<Segment> newValue = sourceNode.MirrorConnect[existingConnection];
			sourceNode.MirrorConnect.Remove(existingConnection);
			newNode.ConnectSegments(edgeInNewNode, sourceEdge, sourceNode, Enumerable.Reverse(newValue).ToList());
			sourceNode.ConnectSegments(sourceEdge, edgeInNewNode, newNode, new List<Segment>(newValue));
		}

		public List<Segment> GetTail(List<List<ScaledPoint>> island, Segment line)
		{
			var fragments = new List<List<Segment>>();
			foreach (var poly in island) fragments.Add(poly.ToSegmentList());

			// Each intersection carries the crossing segment, a distance, the polygon index and
			// the segment index within that polygon.
			var intersections = arbe.GetSegmentsIntersection(fragments, line).Item2;

			var minDistance = intersections.Min(item => item.Item2);
			// The first intersection at the smallest distance is kept if several tie.
			var minD = intersections.FirstOrDefault(item => item.Item2 == minDistance);

			var intPoint = minD.Item1.P1;
			var preComputedSegment = new List<Segment>();
			var nearestPoly = fragments[minD.Item3];
			var reverseTail = false;
			var segmentPoint = nearestPoly[minD.Item4].P1;

			// The intersection lies on the segment's end point. The tail then starts at the next
			// segment, wrapping to index 0 past the last one.
			if (segmentPoint.Equals(intPoint))
			{
				if (Math.Abs(InfillHelperUtil.GetDistanceBetweenPoint(line.P0, intPoint, nearestPoly[minD.Item4].P0)) < 0.1f)
				{
						reverseTail = true;
				}

				minD.Item4++;
				if (minD.Item4 >= nearestPoly.Count)
					minD.Item4 = 0;
			}
			else
			{
				if (Math.Abs(InfillHelperUtil.GetDistanceBetweenPoint(line.P0, intPoint, nearestPoly[minD.Item4].P1)) > 0.1f)
				{
						reverseTail = true;
				}

				// If the intersection lies inside the segment, the segment is split there. The
				// index moves to the second part, so the tail begins exactly at the intersection.
				segmentPoint = nearestPoly[minD.Item4].P0;
				if (!segmentPoint.Equals(intPoint))
				{
					var (firstPart, secondPart) = nearestPoly[minD.Item4].Split(intPoint);
					nearestPoly.Replace(minD.Item4, new List<Segment> { firstPart, secondPart });
					minD.Item4++;
				}
			}

			nearestPoly = nearestPoly.ReorderList(minD.Item4);

			// The 0.1 tests above on GetDistanceBetweenPoint decide whether the polygon is walked
			// in reverse from the intersection.
			if (reverseTail)
				nearestPoly = Enumerable.Reverse(nearestPoly).ToList();

			if (nearestPoly.Any())
				preComputedSegment.AddRange(nearestPoly);

			return preComputedSegment;
		}
	}

}
