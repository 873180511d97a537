// The holders SupportPathCache's constructor calls. PathCopier5 copies, as its name says; the
// layer path readers and converters are scrambled: labelled stand-ins that throw
// NotSupportedException naming them (see HiddenMember in src/HiddenValues.cs).

using System.Linq;
using Aura2.EntityFiller;
using Clipper2Lib;

internal static class PathCopier5
{
    public static Paths64 dfdy(Paths64 paths) => new Paths64(paths.Select(path => new Path64(path)));
}

internal static class ExtraPathSource
{
    public static object cuhw(SupportLayerData layer) => throw HiddenMember.Of("ExtraPathSource.cuhw");
}

internal static class AltLayerPathConverter
{
    public static object cuhy(SupportLayerData layer) => throw HiddenMember.Of("AltLayerPathConverter.cuhy");
}

internal static class twc
{
    public static object dfha(object paths) => throw HiddenMember.Of("twc.dfha");
}

internal static class tvj
{
    public static Paths64 dffo(object paths) => throw HiddenMember.Of("tvj.dffo");
}
