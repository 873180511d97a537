/*
 * Option and result enums for Clipper2 polygon clipping, offsetting and triangulation.
 * PointInPolygonResult is marked Flags, and IsOn is its zero value.
 */
using System;

namespace Clipper2Lib
{
    public enum ClipType { NoClip, Intersection, Union, Difference, Xor }
    public enum PathType { Subject, Clip }
    public enum JoinType { Miter, Square, Bevel, Round }
    public enum EndType { Polygon, Joined, Butt, Square, Round }
    public enum FillRule { EvenOdd, NonZero, Positive, Negative }
    [Flags]
    public enum PointInPolygonResult { IsOn = 0, IsInside = 1, IsOutside = 2 }
    public enum TriangulateResult { success, fail, noPolygons, pathsIntersect }
}
