using System;
using System.Collections;
using System.Collections.Generic;

namespace Aura2.EntityFiller.TreeGeometry;

/// <summary>
/// Represents a managed path that is compatible with <see cref="Clipper2Lib.PathD"/> and not backed by unsafe memory.
/// </summary>
public sealed class PathD : IList<PointD>
{
    /// <summary>
    /// The list is owned by this path; both constructors build a new list and never keep the
    /// caller's collection.
    /// </summary>
    private readonly List<PointD> _points;

    /// <summary>
    /// Gets the semantic role of this path.
    /// </summary>
    public PathKind Kind { get; }

    /// <inheritdoc/>
    public PointD this[int index]
    {
        // Because PointD is a struct, the indexer returns a copy; changing a point means assigning
        // it back through the setter.
        get => _points[index];
        set => _points[index] = value;
    }

    /// <inheritdoc/>
    public int Count => _points.Count;

    /// <inheritdoc/>
    public bool IsReadOnly => false;

    /// <summary>
    /// Initializes a new <see cref="PathD"/>.
    /// </summary>
    /// <param name="kind">The semantic role of this path.</param>
    /// <param name="capacity">The initial capacity of the underlying list.</param>
    public PathD(PathKind kind, int capacity = 0)
    {
        Kind = kind;
        _points = new List<PointD>(capacity);
    }

    /// <summary>
    /// Initializes a new <see cref="PathD"/> with known points.
    /// </summary>
    /// <param name="points">The points to copy into this path.</param>
    /// <param name="kind">The semantic role of this path.</param>
    /// <summary>A copy of another path: its points and kind.</summary>
    public PathD(PathD other)
        : this(other, other.Kind)
    {
    }

    public PathD(IEnumerable<PointD> points, PathKind kind)
    {
        // Throws ArgumentNullException for null points; an empty sequence gives an empty path.
        ArgumentNullException.ThrowIfNull(points);
        // The points are copied into a new list, so later changes to the source do not affect this
        // path.
        _points = new List<PointD>(points);
        Kind = kind;
    }

    /// <inheritdoc/>
    public void Add(PointD item)
    {
        _points.Add(item);
    }

    /// <inheritdoc/>
    public void Clear()
    {
        _points.Clear();
    }

    /// <inheritdoc/>
    public bool Contains(PointD item)
    {
        // Contains, IndexOf and Remove compare X, Y and Z exactly, so points that differ only by
        // rounding do not match.
        return _points.Contains(item);
    }

    /// <inheritdoc/>
    public void CopyTo(PointD[] array, int arrayIndex)
    {
        _points.CopyTo(array, arrayIndex);
    }

    /// <inheritdoc/>
    public IEnumerator<PointD> GetEnumerator()
    {
        return _points.GetEnumerator();
    }

    /// <summary>
    /// Reverses the points of the path polygon in-place.
    /// </summary>
    public void Reverse()
    {
        // Reversing flips the polygon's winding direction, which Clipper2 uses to tell outer rings
        // from holes.
        _points.Reverse();
    }

    /// <inheritdoc/>
    public int IndexOf(PointD item)
    {
        return _points.IndexOf(item);
    }

    /// <inheritdoc/>
    public void Insert(int index, PointD item)
    {
        _points.Insert(index, item);
    }

    /// <inheritdoc/>
    public bool Remove(PointD item)
    {
        return _points.Remove(item);
    }

    /// <inheritdoc/>
    public void RemoveAt(int index)
    {
        _points.RemoveAt(index);
    }

    /// <inheritdoc/>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return _points.GetEnumerator();
    }

    /// <summary>
    /// Creates a deep copy of this path.
    /// </summary>
    /// <returns>A cloned path with the same points and kind.</returns>
    public PathD Clone()
    {
        // The new list is filled with copies of the struct points, so editing the clone leaves
        // this path unchanged; Kind is carried over.
        return new PathD(_points, Kind);
    }
}
