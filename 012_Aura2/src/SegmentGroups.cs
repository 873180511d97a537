/*
 * Groups segment lists into three named buckets, each starting empty, and offers a view that joins
 * them in order.
 */
#pragma warning disable IDE0130
#pragma warning disable CA1416
#pragma warning disable CA2000

using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;

internal static class SegmentGroups
{
    internal sealed class SegmentBuckets
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties s" +
            "hould be read only", Justification = "Reviewed.")]
        public List<List<Segment>> Primary { get; init; } = new();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties s" +
            "hould be read only", Justification = "Reviewed.")]
        public List<List<Segment>> Secondary { get; init; } = new();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties s" +
            "hould be read only", Justification = "Reviewed.")]
        public List<List<Segment>> Tertiary { get; init; } = new();

        /// <summary>
        /// Builds a new list on each read, in the order Primary, Secondary, Tertiary. The inner
        /// segment lists are shared with the buckets, so editing one shows through, but adding to
        /// Combined changes no bucket.
        /// </summary>
        public List<List<Segment>> Combined =>
            this.Primary.Concat(this.Secondary).Concat(this.Tertiary).ToList();
    }
}
