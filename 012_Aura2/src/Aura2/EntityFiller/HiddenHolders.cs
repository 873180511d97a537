// Scrambled helper classes that EntityFiller calls. Where a caller shows what one computes, it does
// that; where its member name and callers show nothing, each call throws NotSupportedException
// naming the member (see HiddenMember in src/HiddenValues.cs).

internal static class urs
{
    public static double dgyc(double value) => throw HiddenMember.Of("urs.dgyc");
}

/// <summary>Point2D.MMToUM ("Convert millimeters to microns") returns it cast to long: millimetres to micrometres (SingletonHolder2087.MmToScaled).</summary>
internal static class SingletonHolder2147
{
    public static double cvmy(double value) => SingletonHolder2087.MmToScaled(value);
}
