// Labelled stand-ins for scrambled helpers (see HiddenMember in src/HiddenValues.cs and
// EntityFiller/HiddenHolders.cs): each call throws NotSupportedException naming the member.

// Helpers of SupportHelper.SupportNodeIterators.cs (OverhangGroup). The outline's first value shows what it is; the
// rest show nothing and throw.

/// <summary>The first value of a new group's Outline, before any region is added: an empty set of polygons.</summary>
internal static partial class Holder0842
{
    public static Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons bzto() => CreateExPolygons();
}

internal static class InstanceHolder3022
{
    public static void cyzu(Aura2.EntityFiller.SupportHelper.OverhangGroup group, Aura2.EntityFiller.OverhangRegion region, int layer) => throw HiddenMember.Of("InstanceHolder3022.cyzu");
}

internal static class InstanceHolder3032
{
    public static System.Collections.Generic.List<Aura2.EntityFiller.OverhangRegion> cyzw(Aura2.EntityFiller.SupportHelper.OverhangGroup group) => throw HiddenMember.Of("InstanceHolder3032.cyzw");
}

internal static class InstanceHolder3062
{
    public static int czac(Aura2.EntityFiller.SupportHelper.OverhangGroup group) => throw HiddenMember.Of("InstanceHolder3062.czac");
}

internal static class InstanceHolder3082
{
    public static int czag(Aura2.EntityFiller.SupportHelper.OverhangGroup group) => throw HiddenMember.Of("InstanceHolder3082.czag");
}
