/*
 * Wraps a list of paths that is bound to a single PathKind, fixed when the collection is built.
 * Add, Insert, the indexer setter and the enumerable constructor each pass the path through
 * EnsurePath, which throws on null or on a different kind. Lookup, removal, Clear and enumeration
 * go straight to the inner list and need no check. Clone and the copy constructor build a new
 * collection of the same kind from a clone of each path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller.TreeGeometry
{
    public sealed class PathsD : IList<PathD>
    {
        private readonly List<PathD> _paths;
        /// <summary>
        /// The kind that every stored path must match; it is read-only, so a contour collection can
        /// only ever hold contours.
        /// </summary>
        private readonly PathKind _kind;

        /// <summary>
        /// The capacity only presizes the inner list, and the collection starts empty.
        /// </summary>
        public PathsD(PathKind kind, int capacity = 0)
        {
            _kind = kind;
            _paths = new List<PathD>(capacity);
        }

        /// <summary>
        /// Each path goes through Add, so the first null or mismatched path throws and no
        /// collection is returned.
        /// </summary>
        public PathsD(IEnumerable<PathD> paths, PathKind kind)
        {
            ArgumentNullException.ThrowIfNull(paths);
            _paths = new List<PathD>();
            _kind = kind;
            foreach (var path in paths)
            {
                Add(path);
            }
        }

        /// <summary>A deep copy of another collection, of its kind.</summary>
        public PathsD(PathsD other)
            : this(other.Select(static p => p.Clone()), other.Kind)
        {
        }

        /// <summary>A new empty collection of the kind.</summary>
        public static PathsD Empty(PathKind kind, int capacity) => new PathsD(kind, capacity);

        public PathKind Kind => _kind;
        public PathD this[int index]
        {
            get => _paths[index];
            // EnsurePath runs before the assignment, so a rejected value leaves the slot
            // unchanged.
            set
            {
                EnsurePath(value);
                _paths[index] = value;
            }
        }

        public int Count => _paths.Count;
        public bool IsReadOnly => false;

        public void Add(PathD item)
        {
            EnsurePath(item);
            _paths.Add(item);
        }

        public void Clear() => _paths.Clear();
        /// <summary>
        /// Contains, IndexOf and Remove match paths the way List&lt;T&gt; does, through PathD's
        /// equality.
        /// </summary>
        public bool Contains(PathD item) => _paths.Contains(item);
        public void CopyTo(PathD[] array, int arrayIndex) => _paths.CopyTo(array, arrayIndex);
        public IEnumerator<PathD> GetEnumerator() => _paths.GetEnumerator();
        public int IndexOf(PathD item) => _paths.IndexOf(item);
        public void Insert(int index, PathD item)
        {
            EnsurePath(item);
            _paths.Insert(index, item);
        }
        public bool Remove(PathD item) => _paths.Remove(item);
        public void RemoveAt(int index) => _paths.RemoveAt(index);
        IEnumerator IEnumerable.GetEnumerator() => _paths.GetEnumerator();

        /// <summary>
        /// Each clone is added through Add, so it is checked against the same kind again.
        /// </summary>
        public PathsD Clone()
        {
            return new PathsD(_paths.Select(static p => p.Clone()), _kind);
        }

        /// <summary>
        /// Runs for every operation that inserts or replaces a path; the operations that only
        /// remove paths need no check.
        /// </summary>
        private void EnsurePath(PathD path)
        {
            ArgumentNullException.ThrowIfNull(path);
            if (path.Kind != _kind)
            {
                throw new ArgumentException("Path kind mismatch", nameof(path));
            }
        }
    }
}
