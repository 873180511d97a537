/*
 * Gathers paths that all share one kind, fixed when the collection is built. Each member that
 * stores a path goes through ThrowIfNotCompatible, which refuses null and paths of another kind:
 * Add, Insert, the indexer setter and AddRange, and through these the constructors. The exception
 * is the point-sequence constructor, which builds its own paths. Lookup and removal work by
 * reference, since PathD keeps the default object equality. Clone copies every path, whereas the
 * constructors taking PathD objects keep the same instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Represents a collection of <see cref="PathD"/>.
    /// </summary>
    public sealed class PathsD : IList<PathD>, IReadOnlyList<PathD>
    {
        readonly List<PathD> pathList;
        readonly PathKind pathKind;

        public PathsD(PathKind kind, int capacity = 0)
        {
            if (capacity < 0) {
                throw new ArgumentOutOfRangeException("capacity");
            }

            pathKind = kind;

            pathList = new List<PathD>(capacity);
        }

        public PathsD(IEnumerable<PathD> paths, PathKind kind)
        {
            if (paths == null) {
                throw new ArgumentNullException("paths");
            }

            pathKind = kind;

            pathList = new List<PathD>();
            // Going through AddRange checks each path's kind. A List<PathD> argument binds to this
            // overload rather than the point-sequence one, so its PathD objects are stored as they
            // are, not copied.
            AddRange(paths);
        }
        /// <summary>A new set of the same kind holding the same paths.</summary>
        public PathsD(PathsD paths) : this(paths, paths.Kind)
        {
        }
        public PathsD(IEnumerable<IEnumerable<PointD>> paths, PathKind kind)
        {
            if (paths == null) {
                throw new ArgumentNullException("paths");
            }

            pathKind = kind;

            pathList = new List<PathD>();
            foreach (IEnumerable<PointD> path in paths) {
                if (path == null) {
                    throw new ArgumentException("Path cannot be null.", "paths");
                }

                // Each inner sequence becomes a fresh PathD of this collection's kind, so the kind
                // check in Add always passes; only a null inner sequence fails.
                Add(new PathD(path, kind));
            }
        }
        public PathKind Kind => pathKind;
        public int Count => pathList.Count;
        public bool IsReadOnly => false;
        public PathD this[int index]
        {
            get => pathList[index];
            set
            {
                ThrowIfNotCompatible(value);
                pathList[index] = value;
            }
        }
        public void Add(PathD item)
        {
            ThrowIfNotCompatible(item);

            pathList.Add(item);
        }
        public void AddRange(IEnumerable<PathD> paths)
        {
            if (paths == null) {
                throw new ArgumentNullException("paths");
            }

            // Paths are added one at a time with no rollback: if the third path has the wrong
            // kind, the first two stay in the collection and the exception propagates.
            foreach (PathD path in paths) {
                Add(path);
            }
        }
        public void Clear() => pathList.Clear();
        public bool Contains(PathD item) => pathList.Contains(item);
        public void CopyTo(PathD[] array, int arrayIndex) => pathList.CopyTo(array, arrayIndex);
        public IEnumerator<PathD> GetEnumerator() => pathList.GetEnumerator();
        public int IndexOf(PathD item) => pathList.IndexOf(item);
        public void Insert(int index, PathD item)
        {
            ThrowIfNotCompatible(item);

            pathList.Insert(index, item);
        }
        public bool Remove(PathD item) => pathList.Remove(item);
        public void RemoveAt(int index) => pathList.RemoveAt(index);
        public void Reverse() => pathList.Reverse();
        public PathsD Clone()
        {
            // Capacity is set to Count up front, and each path is cloned, so the copy shares no
            // PathD or point storage with this collection.
            PathsD paths = new PathsD(Kind, Count);

            foreach (PathD path in pathList) {
                paths.Add(path.Clone());
            }

            return paths;
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// A null path gives ArgumentNullException, and a kind that differs from the collection's
        /// gives an ArgumentException whose message names both kinds.
        /// </summary>
        void ThrowIfNotCompatible(PathD path)
        {
            if (path == null) {
                throw new ArgumentNullException("path");
            }

            if (path.Kind != Kind) {
                throw new ArgumentException(
                    $"Cannot add {path.Kind} path in a {Kind} paths collection.",
                    "path");
            }
        }
    }
}
