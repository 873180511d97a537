// Labelled stand-ins for the scrambled readers SupportEntry and SupportLayerIndex call (see
// HiddenMember in src/HiddenValues.cs): which field each reads is not shown, so each call throws
// NotSupportedException naming it.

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

internal static class ModelPartIndexReader
{
    public static int Read(SupportEntry entry) => throw HiddenMember.Of("ModelPartIndexReader.Read");
}

internal static class SupportDataLookup
{
    public static ClipBoundsInfo Find(SupportLayerData layer) => throw HiddenMember.Of("SupportDataLookup.Find");
}

internal static class LayerCountReader2
{
    public static int Read(SupportLayerData layer) => throw HiddenMember.Of("LayerCountReader2.Read");
}
