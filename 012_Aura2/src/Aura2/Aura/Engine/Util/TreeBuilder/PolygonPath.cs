/*
 * Collects tree nodes into one path, keeping a running total of their loop lengths, and turns them
 * into a single fiber by chaining each node's loop to the next with a connecting segment. A side
 * cache lets a caller snapshot every node's polygon with BuildSegmentCache and later write those
 * copies back with TryUpdateSegments, which uses up the snapshot. StraightCurvesAfterCut is a
 * standalone helper that smooths short curved runs near the end of a segment list. GetArea merges
 * all node areas into one outline.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

public class PolygonPath : IEnumerable<ITreeNode>
{
  /// <summary>
  /// Snapshot of one polygon per node, paired with Nodes by index; null means no snapshot is held.
  /// </summary>
  private List<List<Segment>>? _polygons;
  private readonly List<ITreeNode> _nodes;

    public List<ITreeNode> Nodes
    {
        get { return _nodes; }
    }

    /// <summary>
    /// Sum of GetPolygonLength over the loops passed to AddNode; it is not recomputed when
    /// TryUpdateSegments writes polygons back.
    /// </summary>
    private long _length;

    public virtual long Length
    {
        get { return _length; }
        protected set { _length = value; }
    }

    internal bool HasCachedSegments
    {
        get { return _polygons != null; }
    }

    public PolygonPath()
    {
        _nodes = new List<ITreeNode>();
        Length = 0;
    }

    /// <param name="node">might be null, nothing happens</param>
    public void AddNode(ITreeNode node)
    {
        if (node == null) return;
        Nodes.Add(node);
        Length += node.InnerArea.Polygon.GetPolygonLength();
    }

    internal void BuildSegmentCache()
    {
        // Stores one CopyPolygon result per node in Nodes order, which TryUpdateSegments relies on
        // to pair entries by index.
        _polygons = Nodes.Select(node => node.InnerArea.Polygon.CopyPolygon()).ToList();
    }

    internal bool TryUpdateSegments()
    {
        if (_polygons == null)
        {
            return false;
        }

        // A count mismatch means nodes were added or removed after the snapshot, so indices no
        // longer pair up and nothing is written.
        if (_polygons.Count != Nodes.Count)
        {
            return false;
        }

        for (var i = 0; i < Nodes.Count; i++)
        {
            var inset = Nodes[i].InnerArea;
            inset.Polygon = _polygons[i].CopyPolygon();
            // The changed inset is assigned back so the node's InnerArea setter receives the
            // restored polygon.
            Nodes[i].InnerArea = inset;
        }

        // Clearing the snapshot makes a second call return false until BuildSegmentCache runs
        // again.
        _polygons = null;
        return true;
    }

    /// <param name="needReverse">true: the joined polygon is reversed</param>
    public PolygonFiber JoinToPolygon(int ewum, bool needReverse,PolygonOptimizer.PolygonOptimizer polygonOptimizer)
    {

        var result = new List<Segment>();

        for (var i = 0; i < Nodes.Count; i += 1)
        {
            var polygon3 = Nodes[i].InnerArea.Polygon.CopyPolygon();
            if (i > 0)
            {
                // Bridges the previous loop's last end to this loop's first start, read before
                // this loop is optimized with ewum.
                result.Add(Segment.Create(result.Last().End, polygon3.First().Start));
            }

            polygonOptimizer.OptimizePolygonInPlace(ref polygon3, ewum);
            result.AddRange(polygon3);
        }

        // Both branches index Nodes, so the path must hold at least one node.
        if (needReverse)
        {
            var reversedPolygon = result.ReversedPolygon();
            // When reversed, the first node's loop ends the path, so its reversed copy is the
            // fiber's second polygon; otherwise the last node's loop is used.
            var reversedFirstPolygon = Nodes[0].InnerArea.Polygon.CopyPolygon().ReversedPolygon();
            return PolygonFiber.Create(reversedPolygon, reversedFirstPolygon, null, null);
        }
        else
        {
            var polygon2 = Nodes.Last().InnerArea.Polygon.CopyPolygon();
            return PolygonFiber.Create(result, polygon2, null, null);
        }

    }

    /// <summary>
    /// Splits off a tail of at least lengthOfCutUM from the end of the polygon and straightens
    /// short curves inside it, returning the front followed by the reworked tail; the input list
    /// itself is not modified.
    /// </summary>
    public static List<Segment> StraightCurvesAfterCut(List<Segment> polygon, int lengthOfCutUM,
        int minSegmentLengthUM = 50, int minCurveLengthUM = 300)
    {
        ScaledPoint? intersect=null ;


        double cutted = 0;
        var reversedPath = new List<Segment>();
       var front = new List<Segment>();
        for (int i = polygon.Count-1; i >= 0; i--)
        {
            // The test comes before adding, so the segment that passes the limit belongs to the
            // tail. Example: lengths 100, 200, 300, 400 with cut 500 give a tail of 300 and 400
            // (sum 700) and a front of 100 and 200; if the whole polygon fits, front stays empty.
            if (cutted > lengthOfCutUM)
            {
                front = polygon.GetRange(0, i+1);
                break;
            }

            cutted += polygon[i].Length;
            reversedPath.Add(polygon[i].Clone());
        }

        reversedPath.Reverse();
        var curveLength = 0.0;
        Segment? curveStartSegment = null;
        var tempCurveSegments = new List<Segment>() ;
        for (var i = 0; i < reversedPath.Count; i++)
        {
            // Segments no longer than minSegmentLengthUM form a run that is treated as a curve.
            if (reversedPath[i].Length <= minSegmentLengthUM)
            {
                curveLength += reversedPath[i].Length;
                tempCurveSegments.Add(reversedPath[i]);
            }
            else
            {
                // A run is replaced only when it is shorter than minCurveLengthUM and lies between
                // two long segments; curveStartSegment is the long one before it.
                if (tempCurveSegments.Any() && curveStartSegment != null && curveLength < minCurveLengthUM)
                {
                    var ind = reversedPath.IndexOf(curveStartSegment);
                    var intersected = GeometryBasics.GeometryHelper.IntersectLines(curveStartSegment, reversedPath[i], out intersect);
                    if (intersected && intersect != null)
                    {
                        // The line intersection is dropped when it lies farther than the run
                        // length from the nearer end of both long segments.
                        if (Math.Min((curveStartSegment.End - intersect).Value.Length(),
                                      (curveStartSegment.Start - intersect).Value.Length()) >
                                  curveLength
                                  && Math.Min((reversedPath[i].End - intersect).Value.Length(),
                                      (reversedPath[i].Start - intersect).Value.Length()) >
                                  curveLength)
                        {
                            intersected = false;
                            intersect = null;
                        }
                    }

                    if (!intersected || intersect == null)
                    {
                        // Without a usable intersection, one segment joins the two long segments
                        // across the gap.
                        var last = Segment.Create(curveStartSegment.End, reversedPath[i].Start);
                        reversedPath.RemoveRange(ind + 1, i - ind - 1);
                        reversedPath.Insert(ind + 1, last);
                        i = ind + 1;
                    }
                    else if ((curveStartSegment.End - intersect).Value.Length() <
                             (curveStartSegment.Start - intersect).Value.Length())
                    {
                        // If the intersection is nearer the start segment's end, both long
                        // segments are cut or extended to meet there and the run is removed.
                        var sega1 = Segment.Create(intersect.Value, reversedPath[i].End);
                        var sega2 = Segment.Create(curveStartSegment.Start, intersect.Value);
                        reversedPath[i] = sega1;
                        reversedPath[ind] = sega2;
                        reversedPath.RemoveRange(ind+1,i-ind-1);
                        i = ind;
                    }
                    else
                    {
                        // Otherwise the run becomes one chord from its first start to its last
                        // end.
                        var straight = Segment.Create(tempCurveSegments.First().Start, tempCurveSegments.Last().End);
                        reversedPath.RemoveRange(ind + 1, i - ind - 1);
                        reversedPath.Insert(ind + 1, straight);
                        i = ind + 1;
                    }

                    // Each replacing branch sets i so the next iteration reads the current long
                    // segment again; with curveStartSegment cleared, it then becomes the start of
                    // the next curve.
                    curveStartSegment = null;
                }
                else
                {
                    curveStartSegment = reversedPath[i];
                }

                curveLength = 0;
                tempCurveSegments.Clear();
            }
        }

        // A run after the last long segment is kept as it is.
        if (reversedPath.Any())
        {
            front.AddRange(reversedPath);
        }
        return front;
    }

    /// <summary>
    /// The weight by which a parent chooses the path to join: its length.
    /// </summary>
    public long Weight => Length;

    /// <summary>
    /// True when the path is a transition between levels: it joins loops of more than one node.
    /// </summary>
    public bool IsObsPathOrTransitionPath => Nodes.Count > 1;

    /// <summary>
    /// The height of the path: the number of loops joined into it.
    /// </summary>
    public int CheckHeight() => Nodes.Count;

    /// <summary>
    /// True when the path holds a single loop, the least height a path can have.
    /// </summary>
    public bool CheckHeightIsMinHeight() => Nodes.Count == 1;

    /// <summary>
    /// True when every joined node has a printed loop of at least three segments.
    /// </summary>
    public bool NodeCheckOk() => Nodes.Count > 0 && Nodes.All(n => n.InnerArea.Polygon != null && n.InnerArea.Polygon.Count > 2);

    /// <summary>
    /// The area the joined loops enclose, as one outline.
    /// </summary>
    public List<List<ScaledPoint>> PolygonContour2Path() => GetArea();

    public IEnumerator<ITreeNode> GetEnumerator() => Nodes.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    public virtual List<List<ScaledPoint>> GetArea()
    {
      var area= new List<List<ScaledPoint>>();
      foreach (var node in Nodes)
      {
        var ws1 = node.InnerArea.ToPolygons();
        // Starting from an empty list, each node's InnerArea polygons are folded into the
        // accumulated area through MakeAHugeMess, passing false each time.
        area= PolygonHelper.MakeAHugeMess(new []{ ws1,area },false );
      }


      return area;


    }
}
