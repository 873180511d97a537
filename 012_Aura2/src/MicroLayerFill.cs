/*
 * Defines the data shapes for filling micro layers: FillInput carries the layer and five nested
 * point collections, FillContext pairs that input with a FillKind and two ring sets and collects
 * results and a weight, and FillBatch groups contexts over one input. SegmentTree wraps a root
 * node built from the non-null segments it is given. LongQuad is a four-long value key with
 * field-wise equality and hashing. Fixed double and long constants close the class.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Dynamic;
using System;
using Aura2.EntityFiller.MicroLayer;
using Aura2.EntityFiller;
using Aura2.Aura.Engine.Util;
using System.Text.Json;
using Aura2.Geometry;
using System.Security.Cryptography;
using Segment = Aura2.Aura.Engine.Util.GeometryBasics.Segment;

internal static partial class MicroLayerFill
{
    internal sealed class FillInput
    {
        internal required MicroLayerBase MicroLayer { get; init; }
        internal required List<List<List<ScaledPoint>>> FirstLayers { get; init; }
        internal required List<List<List<ScaledPoint>>> SecondLayers { get; init; }
        internal required List<List<List<ScaledPoint>>> ThirdLayers { get; init; }
        internal required List<List<List<ScaledPoint>>> FourthLayers { get; init; }
        internal required List<List<List<ScaledPoint>>> FifthLayers { get; init; }
    }

    /// <summary>
    /// Results starts as an empty list and Weight as zero; both stay settable after creation while
    /// Input, Kind and the two ring sets are fixed at init.
    /// </summary>
    internal sealed class FillContext
    {
        internal required MicroLayerFill.FillInput Input { get; init; }
        internal required FillKind Kind { get; init; }
        internal required List<List<List<ScaledPoint>>> FirstRings { get; init; }
        internal required List<List<List<ScaledPoint>>> SecondRings { get; init; }
        internal List<List<List<ScaledPoint>>> Results { get; set; } = new();
        internal double Weight { get; set; }
    }

    internal sealed class FillBatch
    {
        internal required FillInput Input { get; init; }
        /// <summary>
        /// Contexts has no setter, but the list it returns is mutable, so contexts are added to
        /// this one instance rather than replacing it.
        /// </summary>
        internal List<FillContext> Contexts { get; } = new();
    }

    internal enum FillKind
    {
        Zero,
        One,
        Two,
        Three,
    }

    internal sealed class PointRange
    {
        internal required ScaledPoint Start { get; set; }
        internal required ScaledPoint End { get; set; }
    }

    internal sealed class PointLists
    {
        internal List<ScaledPoint> Left { get; } = new();
        internal List<ScaledPoint> Right { get; } = new();
    }

    internal sealed partial class SegmentTree
    {
        internal sealed class SegmentNode
        {
            internal required LongQuad Key { get; init; }
            internal SegmentNode? LeftChild { get; init; }
            internal SegmentNode? RightChild { get; init; }
            internal Segment Segment { get; init; }
        }

        private readonly SegmentNode? root;

        internal SegmentTree(IReadOnlyList<Segment> segments)
        {
            // Null entries are dropped first, so processSegments never receives a null segment.
            var includedSegments = segments.Where(a => a is not null).ToList();
            // When every segment was null or the input was empty, root stays null and
            // processSegments is not called.
            root = includedSegments.Count > 0 ? processSegments(includedSegments) : null;
        }
    }

    internal readonly struct LongQuad : IEquatable<LongQuad>
    {
        public LongQuad(long first, long second, long third, long fourth) : this()
        {
            First = first;
            Second = second;
            Third = third;
            Fourth = fourth;
        }
        public long First { get; init; }
        public long Second { get; init; }
        public long Third { get; init; }
        public long Fourth { get; init; }
        internal static LongQuad Empty => new(ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(0), 0, 0);
        /// <summary>
        /// True only when both First ≤ Third and Second ≤ Fourth; for example (1,1,5,5) gives true
        /// and (6,1,5,5) gives false.
        /// </summary>
        internal bool IsDegenerate => First <= Third && Second <= Fourth;

        /// <summary>
        /// All four fields must match, so two quads differing only in Fourth are unequal.
        /// </summary>
        public bool Equals(LongQuad other) => First == other.First && Second == other.Second && Third == other.Third && Fourth == other.Fourth;
        public override bool Equals(object? obj) => obj is LongQuad quad && Equals(quad);

        public static bool operator !=(LongQuad left, LongQuad right) => !(left == right);

        public static bool operator ==(LongQuad left, LongQuad right)
            => left.Equals(right);

        /// <summary>
        /// Multiplies and adds the field hashes in order First, Second, Third, Fourth, so the
        /// result depends on field order and swapping two fields usually changes the hash.
        /// </summary>
        public override int GetHashCode() => ((((EqualityComparer<long>.Default.GetHashCode(First) * ConstantProvider.GetConstant(56)) +
            EqualityComparer<long>.Default.GetHashCode(Second)) * ConstantProvider.GetConstant(56) + EqualityComparer<long>.Default.GetHashCode(Third)) * ConstantProvider.GetConstant(56)) + EqualityComparer<long>.Default.GetHashCode(Fourth);
    }

    const double generationStartingDistanceRatio = 0.9;

    /// <summary>
    /// These lengths are long integers, so they combine with long values without conversion.
    /// </summary>
    const long dummyHeadLength = 7000;
    const long dummyHeadWidth = 2000;
    const long dummyHeadBehindTotalLength = 12000;

    const double dummyHeadMagnetRadius = Math.PI / 10;
    const double dummyHeadCloseRangeConstant = 1.0 / 1000;
}
