// The scrambled readers SupportEntry and SupportLayerIndex call. Where the field read is shown (the
// one field of the type asked for) it is read; the others are labelled stand-ins (see HiddenMember in
// src/HiddenValues.cs) that throw NotSupportedException naming them.

using Aura2.EntityFiller;

internal static class SpanStartReader
{
    public static int Read(SupportEntry entry) => throw HiddenMember.Of("SpanStartReader.Read");
}

internal static class SpanEndReader
{
    public static int Read(SupportEntry entry) => throw HiddenMember.Of("SpanEndReader.Read");
}

internal static class SupportEntrySortKey
{
    public static int Read(SupportEntry entry) => throw HiddenMember.Of("SupportEntrySortKey.Read");
}

internal static class SupportKindRank
{
    public static int Read(SupportKind2 kind) => throw HiddenMember.Of("SupportKindRank.Read");
}

internal static class ModelPartKindReader
{
    public static SupportKind2 Read(SupportEntry entry) => throw HiddenMember.Of("ModelPartKindReader.Read");
}

/// <summary>The entry's part index, by which SupportLayerIndex fills its buckets part by part: SupportEntry.Index (its one stored int).</summary>
internal static class ModelPartIndexReader
{
    public static int Read(SupportEntry entry) => entry.Index;
}

/// <summary>The clip bounds of the entry's layer, null when it has none: SupportLayerData.SupportPathData (its one ClipBoundsInfo).</summary>
internal static class SupportDataLookup
{
    public static ClipBoundsInfo Find(SupportLayerData layer) => layer.SupportPathData;
}

internal static class LayerCountReader2
{
    public static int Read(SupportLayerData layer) => throw HiddenMember.Of("LayerCountReader2.Read");
}
