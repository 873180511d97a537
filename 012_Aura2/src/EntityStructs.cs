/*
 * Defines small value keys, per-entry support data and an index over support entries.
 * SupportLayerIndex is built only through its constructor, which groups one entry list two ways:
 * by support layer, and by the clip bounds found for each layer. Entries with no bounds go to a
 * separate list, and every list keeps the sort order used to build it.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.EntityFiller;
using Aura2.Geometry;

internal readonly record struct IntQuad(int First, int Second, int Third, int Fourth);

internal readonly record struct TileKey(int Row, int Column, int Depth, bool Enabled)
{
    
}

internal sealed class SupportEntry
{
    internal SupportLayerData SupportLayer { get; init; }

    internal SupportKind2 Node { get; init; }

    internal SupportKind2 ParentNode { get; set; }

    internal int Index { get; init; }

    internal List<List<List<ScaledPoint>>> Outlines { get; set; } = new List<List<List<ScaledPoint>>>();

    internal List<List<List<ScaledPoint>>> Holes { get; set; } = new List<List<List<ScaledPoint>>>();

    internal bool IsMarked { get; set; }

    internal int LayerCode => LayerCountReader2.Read(SupportLayer);

    /// <summary>
    /// The subtraction is checked, so an end and start far enough apart to overflow int throws
    /// OverflowException instead of wrapping to a wrong span.
    /// </summary>
    internal int Span => checked(SpanEndReader.Read(this) - SpanStartReader.Read(this));
}

internal sealed class SupportGroup
{
    internal int Level { get; init; }

    internal int Order { get; init; }

    internal List<List<List<ScaledPoint>>> Points { get; init; } = new List<List<List<ScaledPoint>>>();
}

internal sealed class SupportLayerIndex
{
    private readonly Dictionary<SupportLayerData, List<SupportEntry>> _entriesByLayer;
    /// <summary>
    /// Keys are compared by reference, so two distinct bounds objects that are equal in value still
    /// get separate buckets.
    /// </summary>
    private readonly Dictionary<ClipBoundsInfo, List<SupportEntry>> _entriesByBounds = new Dictionary<ClipBoundsInfo, List<SupportEntry>>(ReferenceEqualityComparer.Instance);
    private readonly List<SupportEntry> _entriesWithoutBounds = new List<SupportEntry>();

    private SupportLayerIndex(List<SupportEntry> entries)
    {
        // Within each layer, entries with a higher sort key come first, and ties go to the lower
        // kind rank.
        _entriesByLayer = entries
            .GroupBy(entry => entry.SupportLayer)
            .ToDictionary(
                group => group.Key,
                group => group
                    .OrderByDescending(entry => SupportEntrySortKey.Read(entry))
                    .ThenBy(entry => SupportKindRank.Read(ModelPartKindReader.Read(entry)))
                    .ToList());

        // Model part index comes first, with the same tie-breaks as above, so each bounds bucket
        // and the no-bounds list fill in this order.
        IEnumerable<SupportEntry> ordered = entries
            .OrderBy(entry => ModelPartIndexReader.Read(entry))
            .ThenByDescending(entry => SupportEntrySortKey.Read(entry))
            .ThenBy(entry => SupportKindRank.Read(ModelPartKindReader.Read(entry)));

        foreach (SupportEntry entry in ordered)
        {
            ClipBoundsInfo bounds = SupportDataLookup.Find(entry.SupportLayer);
            // A null lookup means the layer has no bounds.
            if (bounds == null)
            {
                _entriesWithoutBounds.Add(entry);
            }
            else
            {
                // The first entry seen for a bounds object creates its list.
                if (!_entriesByBounds.TryGetValue(bounds, out List<SupportEntry> list))
                {
                    list = new List<SupportEntry>();
                    _entriesByBounds.Add(bounds, list);
                }
                list.Add(entry);
            }
        }
    }
}
