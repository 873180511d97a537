// Labelled stand-ins for scrambled helpers (see HiddenMember in src/HiddenValues.cs and
// EntityFiller/HiddenHolders.cs): each call throws NotSupportedException naming the member.

// Helpers of SupportHelper.Point2D.cs (Point2D, ArcCursor). The unit conversions do what the members
// that call them are named for (UMToMM, the micron target length of Normalized, DotMM/CrossMM);
// the arc index lookup shows nothing and throws.

internal static class DeltaConverter
{
    /// <summary>Micrometres to millimetres.</summary>
    public static double cuig(long valueUM) => valueUM / 1000.0;
}

internal static class GridSnapper
{
    /// <summary>Millimetres to whole micrometres.</summary>
    public static long cxoc(double valueMM) => (long)System.Math.Round(valueMM * 1000.0);
}

internal static class AreaCalculator3
{
    /// <summary>Square micrometres to square millimetres.</summary>
    public static double cxoe(long valueUM2) => valueUM2 / 1_000_000.0;
}

internal static class ArcIndexLookup
{
    public static int cure(Aura2.EntityFiller.SupportHelper.ArcPathBuilder builder, int head) => throw HiddenMember.Of("ArcIndexLookup.cure");
}
