/*
 * Holds the settings for support generation together with the value types it works on. These are
 * per-layer buffers, tree nodes that test their own size against a limit, node state, grid cells
 * and a small 2D vector. LayerBuffers gives each TreeNode2 it creates the same spacing as that
 * node's limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Clipper2Lib;

internal sealed class SupportGenerator
{
    private readonly double _spacing;
    private readonly bool _option;
    private readonly CancellationToken _cancellationToken;
    private const double ScaleFactor = 1e+06;

    /// <summary>
    /// When no token is given, the default token is one that can never be cancelled.
    /// </summary>
    internal SupportGenerator(double spacing, bool option, CancellationToken cancellationToken = default)
    {
        _spacing = spacing;
        _option = option;
        _cancellationToken = cancellationToken;
    }

    internal enum SupportKind
    {
        Standard = 0,
        Interface = 1,
        Bottom = 2,
    }

    internal enum InfillDensity
    {
        Zero = 0,
        Light = 1,
        Medium = 2,
        Heavy = 3,
        Dense = 4,
    }

    /// <summary>
    /// Paths, Weights and Indices each get pathCount entries, so index i refers to the same path in
    /// all three. Nodes gets nodeCount entries. A negative count makes Enumerable.Range throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal sealed class LayerBuffers
    {
        public LayerBuffers(int pathCount, int nodeCount, double spacing)
        {
            // The Select lambda runs once per index, so each slot gets its own instance rather
            // than one shared reference.
            Paths = Enumerable.Range(0, pathCount).Select(_ => new Path64()).ToList();
            Weights = Enumerable.Range(0, pathCount).Select(_ => new List<double>()).ToList();
            Indices = Enumerable.Range(0, pathCount).Select(_ => new List<int>()).ToList();
            Nodes = Enumerable.Range(0, nodeCount).Select(_ => new TreeNode2(spacing)).ToList();
        }

        public List<Path64> Paths { get; }

        public List<List<double>> Weights { get; }

        public List<List<int>> Indices { get; }

        public List<TreeNode2> Nodes { get; }
    }

    internal sealed class TreeNode2
    {
        /// <summary>
        /// The threshold used by both NeedsMerge and ExceedsLimit.
        /// </summary>
        private readonly double _limit;

        public TreeNode2(double limit)
        {
            _limit = limit;
        }

        /// <summary>
        /// A value of -1 marks an index that has not yet been assigned.
        /// </summary>
        public int LayerIndex { get; set; } = -1;

        public int BranchIndex { get; set; } = -1;

        public double Radius { get; set; }

        public int DepthIndex { get; set; } = -1;

        public int SlotIndex { get; set; } = -1;

        public double OffsetX { get; set; } = ConstantProvider.NumericConstants(52);

        public double OffsetY { get; set; } = ConstantProvider.NumericConstants(52);

        public bool IsLeaf { get; set; }

        public bool IsRoot { get; set; }

        public bool IsMarked { get; set; }

        /// <summary>
        /// Always false when TreeNodeChecks.Evaluate returns true. Otherwise the result is a strict
        /// comparison, so with a limit of 2.0 a measure of 2.0 gives false and a measure of 2.5
        /// gives true.
        /// </summary>
        public bool NeedsMerge
        {
            get
            {
                if (!TreeNodeChecks.Evaluate(this))
                {
                    return TreeNodeMeasure.Evaluate(this) > _limit;
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the same rule as NeedsMerge, but compares TreeNodeExtent instead of
        /// TreeNodeMeasure.
        /// </summary>
        public bool ExceedsLimit
        {
            get
            {
                if (!TreeNodeChecks.Evaluate(this))
                {
                    return TreeNodeExtent.Evaluate(this) > _limit;
                }
                return false;
            }
        }
    }

    internal sealed class NodeState
    {
        public bool IsActive { get; set; }

        public bool IsSupporting { get; set; }

        public double Weight { get; set; }
    }

    /// <summary>
    /// As a record struct, two cells are equal when all four fields match, Distance included.
    /// </summary>
    internal readonly record struct GridCell(int Layer, int Row, int Column, double Distance);

    internal readonly record struct Vector2D(double X, double Y)
    {
        /// <summary>
        /// Converts Point64's long coordinates to double, so values above 2^53 can lose precision.
        /// </summary>
        public Vector2D(Point64 point) : this(point.X, point.Y)
        {
        }

        /// <summary>
        /// Avoids the square root when only comparisons are needed. For (3, 4) it gives 25, and
        /// Length gives 5.
        /// </summary>
        public double SquaredLength => X * X + Y * Y;

        public double Length => Math.Sqrt(SquaredLength);

        public static Vector2D operator +(Vector2D left, Vector2D right)
        {
            return new Vector2D(left.X + right.X, left.Y + right.Y);
        }

        public static Vector2D operator -(Vector2D left, Vector2D right)
        {
            return new Vector2D(left.X - right.X, left.Y - right.Y);
        }

        /// <summary>
        /// Scales both components, so (3, 4) * 0.5 becomes (1.5, 2).
        /// </summary>
        public static Vector2D operator *(Vector2D point, double scale)
        {
            return new Vector2D(point.X * scale, point.Y * scale);
        }
    }
}
