/*
 * Keeps an ordered, mutable list of points together with a path kind fixed at construction, and
 * every list operation forwards to the inner List<PointD>. The kind is exposed twice, as Kind and
 * PathKind, with the same value. PathsD reads Kind to keep each of its collections to a single
 * kind, and Clone gives an independent copy of the points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Represents a path, which is a connected set of line segments.
    /// </summary>
    public sealed class PathD : IList<PointD>, IReadOnlyList<PointD>
    {
        readonly List<PointD> pointList;
        readonly PathKind pathKind;

        public PathD(PathKind kind, int capacity = 0)
        {
            if (capacity < 0) {
                throw new ArgumentOutOfRangeException("capacity");
            }

            pathKind = kind;

            pointList = new List<PointD>(capacity);
        }

        public PathD(IEnumerable<PointD> points, PathKind kind)
        {
            if (points == null) {
                throw new ArgumentNullException("points");
            }

            pathKind = kind;

            // The given points are copied into a new list, so later changes to the source sequence
            // do not reach this path.
            pointList = new List<PointD>(points);
        }
        public PathKind Kind => pathKind;
        public PathKind PathKind => pathKind;
        public int Count => pointList.Count;
        public bool IsReadOnly => false;
        public PointD this[int index]
        {
            get => pointList[index];
            set => pointList[index] = value;
        }
        public void Add(PointD item) => pointList.Add(item);
        public void AddRange(IEnumerable<PointD> points)
        {
            if (points == null) {
                throw new ArgumentNullException("points");
            }

            pointList.AddRange(points);
        }
        public void Clear() => pointList.Clear();
        /// <summary>
        /// Contains, IndexOf and Remove use the list's default comparer, which calls
        /// PointD.Equals(PointD): an exact X and Y match with Z ignored, not the tolerance of ==.
        /// </summary>
        public bool Contains(PointD item) => pointList.Contains(item);
        public void CopyTo(PointD[] array, int arrayIndex) => pointList.CopyTo(array, arrayIndex);
        public IEnumerator<PointD> GetEnumerator() => pointList.GetEnumerator();
        public int IndexOf(PointD item) => pointList.IndexOf(item);
        public void Insert(int index, PointD item) => pointList.Insert(index, item);
        public bool Remove(PointD item) => pointList.Remove(item);
        public void RemoveAt(int index) => pointList.RemoveAt(index);
        public void Reverse() => pointList.Reverse();
        /// <summary>
        /// Because PointD is a struct, the new list holds copies of the points, so editing the
        /// clone leaves this path unchanged; the kind is kept.
        /// </summary>
        public PathD Clone() => new PathD(pointList, Kind);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
