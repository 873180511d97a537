// Labelled stand-ins for the scrambled helper classes that EntityFiller calls: their member names
// show nothing of what they compute, so each call throws NotSupportedException naming the member
// (see HiddenMember in src/HiddenValues.cs).

internal static class urs
{
    public static double dgyc(double value) => throw HiddenMember.Of("urs.dgyc");
}

internal static class SingletonHolder2147
{
    public static double cvmy(double value) => throw HiddenMember.Of("SingletonHolder2147.cvmy");
}
