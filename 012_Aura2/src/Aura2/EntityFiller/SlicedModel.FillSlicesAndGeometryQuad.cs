/*
 * Adds slice-filling steps to SlicedModel. It copies grouped contour sets, appends slices into
 * per-layer holders and buckets, and walks layers upward from a start layer. Each walk passes the
 * carried contours through a per-layer split and records what was filled in the context.
 * FillSlices and FillLayers stop at context.LayerCount, when nothing is filled, or when the
 * carried contours run out. SplitSlices moves the filled part of one layer from context.Remaining
 * into context.Consumed. GeometryQuad holds four grouped slice lists with record-style equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    /// <summary>
    /// Builds a new outer list by applying a copy delegate to each group. The delegate is created
    /// on first use and stored in DelegateCache.CopyOuterContours so later calls reuse it. Empty
    /// input gives an empty list.
    /// </summary>
    internal static List<List<List<List<ScaledPoint>>>> CopyGroups(IReadOnlyList<List<List<List<ScaledPoint>>>> groups)
    {
        IReadOnlyList<List<List<List<ScaledPoint>>>> source = groups;
        Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> copy = DelegateCache.CopyOuterContours;
        if (copy == null)
        {
            copy = new Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>>(DelegateCache.Instance.CopyContoursList);
            DelegateCache.CopyOuterContours = copy;
        }
        return Enumerable.ToList(Enumerable.Select(source, copy));
    }

    /// <summary>
    /// When slices holds nothing, the holder is left unchanged. For example, a layer that already
    /// has 2 contour sets and receives 1 more is stored as the helper's result over the
    /// concatenated 3; a new layer stores the helper's result over slices alone.
    /// </summary>
    internal static void AddSlices(int layer, List<List<List<ScaledPoint>>> slices, ref LayerPointsHolder holder)
    {
        if (!SafeListExtension.TrueAny(slices)) { return; }
        List<List<List<ScaledPoint>>> existing;
        if (holder.Points.TryGetValue(layer, out existing))
        {
            holder.Points[layer] = Holder0132.bzoc(Enumerable.ToList(Enumerable.Concat(existing, slices)));
            return;
        }
        holder.Points[layer] = SingletonHolder5622.bznc(slices);
    }

    /// <summary>
    /// Records seeds at startLayer in context.Seeds, then carries slices upward. For example, with
    /// startLayer 10, layerCount 4 and context.LayerCount 12, offsets give layers 11, 12 and 13,
    /// but 12 hits the bound, so only layer 11 is split.
    /// </summary>
    private void FillSlices(List<List<List<ScaledPoint>>> seeds, List<List<List<ScaledPoint>>> slices, int startLayer, int layerCount, ref SliceContext context)
    {
        context.Token.ThrowIfCancellationRequested();
        // A layerCount of zero or less records nothing, not even the seeds.
        if (layerCount <= 0) { return; }
        if (SafeListExtension.TrueAny(seeds)) { Holder2353.dccq(context.Seeds, startLayer, seeds); }
        // A layerCount of 1 records the seeds only.
        if (layerCount <= 1 || !SafeListExtension.TrueAny(slices)) { return; }
        List<List<List<ScaledPoint>>> current = SingletonHolder5622.bznc(slices);
        for (int offset = 1; offset < layerCount; offset += 1)
        {
            context.Token.ThrowIfCancellationRequested();
            int layer = startLayer + offset;
            if (layer >= context.LayerCount) { break; }
            (List<List<List<ScaledPoint>>> filled, List<List<List<ScaledPoint>>> rest) = Holder4113.dcqe(this, layer, current, ref context);
            if (!SafeListExtension.TrueAny(filled)) { break; }
            Holder2353.dccq(context.Border, layer, filled);
            // When context.IsClosed, the same contours are offered to every layer; otherwise the
            // leftover moves up as the next layer's input.
            if (!context.IsClosed) { current = rest; }
            if (!SafeListExtension.TrueAny(current)) { break; }
        }
    }

    /// <summary>
    /// Works like FillSlices without seeds. Before each split, the carried contours are combined
    /// with that layer's context.Infill entry, and the filled part is recorded in both Support and
    /// Filled. The bound check on context.LayerCount keeps Infill[layer] in range only if Infill
    /// has that many entries.
    /// </summary>
    private void FillLayers(List<List<List<ScaledPoint>>> slices, int startLayer, int layerCount, ref SliceContext context)
    {
        context.Token.ThrowIfCancellationRequested();
        if (!SafeListExtension.TrueAny(slices)) { return; }
        if (layerCount <= 1) { return; }
        List<List<List<ScaledPoint>>> current = SingletonHolder5622.bznc(slices);
        for (int offset = 1; offset < layerCount; offset += 1)
        {
            context.Token.ThrowIfCancellationRequested();
            int layer = startLayer + offset;
            if (layer >= context.LayerCount) { break; }
            // Starting from current means an empty Infill entry leaves the region unchanged.
            List<List<List<ScaledPoint>>> region = current;
            if (SafeListExtension.TrueAny(region) && SafeListExtension.TrueAny(context.Infill[layer])) { region = Holder2073.dcam(region, context.Infill[layer]); }
            (List<List<List<ScaledPoint>>> filled, List<List<List<ScaledPoint>>> rest) = Holder4113.dcqe(this, layer, region, ref context);
            if (!SafeListExtension.TrueAny(filled)) { break; }
            Holder2353.dccq(context.Support, layer, filled); Holder2353.dccq(context.Filled, layer, filled);
            if (!context.IsClosed) { current = rest; }
            if (!SafeListExtension.TrueAny(current)) { break; }
        }
    }

    /// <summary>
    /// The candidates are this layer's Remaining plus Consumed contours. The three early exits
    /// return two fresh empty lists and leave the context untouched.
    /// </summary>
    private (List<List<List<ScaledPoint>>> filled, List<List<List<ScaledPoint>>> rest) SplitSlices(int layer, List<List<List<ScaledPoint>>> slices, ref SliceContext context)
    {
        context.Token.ThrowIfCancellationRequested();
        List<List<List<ScaledPoint>>> available = Enumerable.ToList(Enumerable.Concat(context.Remaining[layer], context.Consumed[layer]));
        if (!SafeListExtension.TrueAny(available)) { return (new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>()); }
        List<List<List<ScaledPoint>>> overlap = Holder2253.dcbw(slices, available);
        if (!SafeListExtension.TrueAny(overlap)) { return (new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>()); }
        (List<List<List<ScaledPoint>>> filled, List<List<List<ScaledPoint>>> rest) = Holder2263.dcby(this, layer, overlap, available);
        if (!SafeListExtension.TrueAny(filled)) { return (new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>()); }
        // The filled part is taken out of Remaining and then added to Consumed, so later splits on
        // this layer see the updated split between the two.
        context.Remaining[layer] = Holder2073.dcam(context.Remaining[layer], filled);
        // An empty Consumed entry gets the helper's result over filled alone; otherwise filled is
        // appended to the existing entry.
        context.Consumed[layer] = SafeListExtension.TrueAny(context.Consumed[layer]) ? Holder0132.bzoc(Enumerable.ToList(Enumerable.Concat(context.Consumed[layer], filled))) : SingletonHolder5622.bznc(filled);
        return (filled, rest);
    }

    /// <summary>
    /// Same append-or-replace rule as SplitSlices uses for Consumed, applied to one bucket; index
    /// must be within buckets.
    /// </summary>
    internal static void MergeBucket(List<List<List<List<ScaledPoint>>>> buckets, int index, List<List<List<ScaledPoint>>> slices)
    {
        buckets[index] = SafeListExtension.TrueAny(buckets[index]) ? Holder0132.bzoc(Enumerable.ToList(Enumerable.Concat(buckets[index], slices))) : SingletonHolder5622.bznc(slices);
    }

    internal sealed partial class GeometryQuad : IEquatable<GeometryQuad>
    {
        /// <summary>
        /// The four grouped slice lists, set by the constructor or by the init accessors.
        /// </summary>
        private readonly List<List<List<List<ScaledPoint>>>> firstSlices; private readonly List<List<List<List<ScaledPoint>>>> secondSlices; private readonly List<List<List<List<ScaledPoint>>>> slicesC; private readonly List<List<List<List<ScaledPoint>>>> fourthSlices;
        public GeometryQuad(List<List<List<List<ScaledPoint>>>> first, List<List<List<List<ScaledPoint>>>> second, List<List<List<List<ScaledPoint>>>> third, List<List<List<List<ScaledPoint>>>> fourth) { this.firstSlices = first; this.secondSlices = second; this.slicesC = third; this.fourthSlices = fourth; }

        private Type EqualityContract => typeof(GeometryQuad);
        public List<List<List<List<ScaledPoint>>>> FirstSlices { get => firstSlices; init => firstSlices = value; }
        public List<List<List<List<ScaledPoint>>>> SecondSlices { get => secondSlices; init => secondSlices = value; }
        public List<List<List<List<ScaledPoint>>>> ThirdSlices { get => slicesC; init => slicesC = value; }
        public List<List<List<List<ScaledPoint>>>> FourthSlices { get => fourthSlices; init => fourthSlices = value; }

        /// <summary>
        /// Appends two table strings, lets a helper write the members, and adds a space before the
        /// closing brace when that helper returns true.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StringTable.GetFormatString(44937));
            builder.Append(StringTable.GetFormatString(44941));
            if (Holder4123.dcqg(this, builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Goes through its own helper rather than negating ==.
        /// </summary>
        public static bool operator !=(GeometryQuad left, GeometryQuad right) => !Holder4173.dcqq(left, right);

        public static bool operator ==(GeometryQuad left, GeometryQuad right)
        {
            // The same reference, including both null, is equal; a null left with a non-null right
            // is not; otherwise a helper decides.
            if (!ReferenceEquals(left, right)) { if (left is not null) { return Holder4183.dcqs(left, right); } return false; } return true;
        }

        /// <summary>
        /// Starts from a hash of the type returned by a helper, then for each of the four lists
        /// multiplies the running value by the constant and adds the list's hash. List hashes from
        /// the default comparer are reference-based.
        /// </summary>
        public override int GetHashCode() => (((EqualityComparer<Type>.Default.GetHashCode(Holder4193.dcqu(this)) * -1521134295
            + EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.GetHashCode(this.firstSlices)) * -1521134295
            + EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.GetHashCode(this.secondSlices)) * -1521134295
            + EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.GetHashCode(this.slicesC)) * -1521134295
            + EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.GetHashCode(this.fourthSlices);
        public override bool Equals(object? obj) => Holder4203.dcqw(this, obj as GeometryQuad);
        public bool Equals(GeometryQuad? other)
        {
            // The same reference is equal and null is not; otherwise the types from two helpers
            // must match, then each list is compared in order. The default comparer compares List
            // instances by reference, so quads holding distinct lists with the same contents are
            // not equal.
            if (!ReferenceEquals(this, other)) { if (other is not null) { if (Holder4193.dcqu(this) == Holder4213.dcqy(other)) { if (EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.Equals(this.firstSlices, other.firstSlices)) { if (EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.Equals(this.secondSlices, other.secondSlices)) { if (EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.Equals(this.slicesC, other.slicesC)) { return EqualityComparer<List<List<List<List<ScaledPoint>>>>>.Default.Equals(this.fourthSlices, other.fourthSlices); } } } } } return false; } return true;
        }
    }
}
