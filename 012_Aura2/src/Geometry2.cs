/*
 * Holds plain data types for path geometry inside a static holder. Contour sets pair lists of
 * segment paths with closed and inverted flags. A scene collects contour sets and Clipper2 integer
 * path layers. An outline holds regions, grid marks and dimensions. Small value types carry grid
 * coordinates and double vectors, and only the vector type adds arithmetic.
 */
using System;
using System.Collections.Generic;

internal static class Geometry2
{
    private const double ToMicrons = 15.0;

    internal sealed record ContourSet
    {
        public ContourSet(List<SegmentPaths> items, bool isClosed, bool isInverted)
        {
            Items = items;
            IsClosed = isClosed;
            IsInverted = isInverted;
        }

        public List<SegmentPaths> Items { get; init; }
        public bool IsClosed { get; init; }
        public bool IsInverted { get; init; }
    }

    internal sealed class Scene
    {
        public List<ContourSet> Paths { get; } = new();
        public List<PathLayer> Layers { get; } = new();
        /// <summary>
        /// Index starts at -1, which is outside the range of both lists until a caller sets it.
        /// </summary>
        public int Index { get; set; } = -1;
    }

    internal sealed class PathLayer
    {
        /// <summary>
        /// Each layer starts with its own path collection from PathFactory2 instead of null, and
        /// the setter lets callers replace it.
        /// </summary>
        public Clipper2Lib.Paths64 Paths { get; set; } = PathFactory2.CreatePaths();
        public int Index { get; set; }
    }

    internal sealed class Outline
    {
        public List<Vector32> Regions { get; } = new();
        public List<GridIndex> Marks { get; } = new();
        public double Width { get; set; }
        public double Height { get; set; }
    }

    /// <summary>
    /// As a record struct it compares equal to another GridIndex when all three coordinates match.
    /// </summary>
    internal readonly record struct GridIndex
    {
        public GridIndex(int gridX, int gridY, int gridZ)
        {
            GridX = gridX;
            GridY = gridY;
            GridZ = gridZ;
        }

        public int GridX { get; init; }
        public int GridY { get; init; }
        public int GridZ { get; init; }
    }

    internal readonly record struct Vector32
    {
        public Vector32(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; init; }
        public double Y { get; init; }
        public double Z { get; init; }

        /// <summary>
        /// Skips the square root, so (3,4,0) gives 25 here and Length returns 5.
        /// </summary>
        public double SquaredLength => X * X + Y * Y + Z * Z;
        public double Length => Math.Sqrt(SquaredLength);

        public static Vector32 operator +(Vector32 left, Vector32 right) =>
            new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static Vector32 operator -(Vector32 left, Vector32 right) =>
            new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        /// <summary>
        /// Scales each component by the same factor, so (1,2,3) times 2 gives (2,4,6).
        /// </summary>
        public static Vector32 operator *(Vector32 value, double scale) =>
            new(value.X * scale, value.Y * scale, value.Z * scale);
    }
}
