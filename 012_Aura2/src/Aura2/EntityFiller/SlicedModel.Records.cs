/*
 * Declares immutable records that carry nested lists of ScaledPoint, with pairs, sets of four and
 * a per-worker bundle, between fill steps.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    internal sealed partial class GeometryQuad
    {
    }

    /// <summary>
    /// Record equality compares these List references, not their contents, so two pairs with equal
    /// points can still differ.
    /// </summary>
    internal sealed record SlicePair(
        List<List<List<List<ScaledPoint>>>> First,
        List<List<List<List<ScaledPoint>>>> Second);

    /// <summary>
    /// Only the outer lists are read-only; the nested lists inside them can still be changed.
    /// </summary>
    internal sealed record LayerSet(
        IReadOnlyList<List<List<List<ScaledPoint>>>> First,
        IReadOnlyList<List<List<List<ScaledPoint>>>> Second,
        IReadOnlyList<List<List<List<ScaledPoint>>>> Third,
        IReadOnlyList<List<List<List<ScaledPoint>>>> Fourth);

    /// <summary>
    /// RingsByIndex maps an int key to one four-level list.
    /// </summary>
    internal sealed record FillerWorkerState(
        IReadOnlyList<List<List<List<ScaledPoint>>>> Rings,
        LayerSet Quad,
        GeometryQuad SliceList,
        IReadOnlyDictionary<int, List<List<List<ScaledPoint>>>> RingsByIndex,
        IReadOnlyList<List<List<List<ScaledPoint>>>> ExtraRings);
}
