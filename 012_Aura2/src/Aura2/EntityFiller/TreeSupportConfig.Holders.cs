// Labelled stand-ins for scrambled helpers (see HiddenMember in src/HiddenValues.cs and
// EntityFiller/HiddenHolders.cs): each call throws NotSupportedException naming the member.

// Scrambled helpers that TreeSupportConfig.GetDetailedReport and ToString call (src/Aura2/EntityFiller/SupportHelper.TreeSupportConfigReport.cs).

internal static class InstanceHolder0032
{
    public static double cycu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0032.cycu");
}

internal static class InstanceHolder0042
{
    public static double cycw(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0042.cycw");
}

internal static class InstanceHolder0052
{
    public static double cycy(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0052.cycy");
}

internal static class InstanceHolder0062
{
    public static double cyda(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0062.cyda");
}

internal static class InstanceHolder0082
{
    public static double cyde(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0082.cyde");
}

internal static class InstanceHolder0102
{
    public static double cydi(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0102.cydi");
}

internal static class InstanceHolder0122
{
    public static double cydm(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0122.cydm");
}

internal static class InstanceHolder0142
{
    public static double cydq(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0142.cydq");
}

internal static class InstanceHolder0202
{
    public static int cyec(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0202.cyec");
}

internal static class InstanceHolder0232
{
    public static double cyei(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0232.cyei");
}

internal static class InstanceHolder0252
{
    public static double cyem(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0252.cyem");
}

internal static class InstanceHolder0422
{
    public static double cyfu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0422.cyfu");
}

internal static class InstanceHolder0432
{
    public static double cyfw(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0432.cyfw");
}

internal static class InstanceHolder0442
{
    public static double cyfy(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0442.cyfy");
}

internal static class InstanceHolder0452
{
    public static double cyga(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0452.cyga");
}

internal static class InstanceHolder0462
{
    public static double cygc(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0462.cygc");
}

internal static class InstanceHolder0482
{
    public static bool cygg(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0482.cygg");
}

internal static class InstanceHolder0492
{
    public static double cygi(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0492.cygi");
}

internal static class InstanceHolder0522
{
    public static double cygo(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0522.cygo");
}

internal static class InstanceHolder0552
{
    /// <summary>GetDetailedReport keeps the result as the config's validation, run "each time the report is built": TreeSupportConfig.ValidateConfig.</summary>
    public static Aura2.EntityFiller.SupportHelper.TreeSupportConfig.ValidationResult cygu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => config.ValidateConfig();
}

internal static class InstanceHolder0682
{
    public static double cyhu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0682.cyhu");
}

internal static class InstanceHolder0692
{
    public static double cyhw(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0692.cyhw");
}

internal static class InstanceHolder0702
{
    public static double cyhy(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0702.cyhy");
}

internal static class InstanceHolder0722
{
    public static double cyic(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0722.cyic");
}

internal static class InstanceHolder0742
{
    public static bool cyig(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0742.cyig");
}

internal static class InstanceHolder0752
{
    public static double cyii(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0752.cyii");
}

internal static class InstanceHolder0762
{
    public static double cyik(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0762.cyik");
}

internal static class InstanceHolder0772
{
    public static double cyim(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0772.cyim");
}

internal static class InstanceHolder0782
{
    public static double cyio(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0782.cyio");
}

internal static class InstanceHolder0792
{
    public static double cyiq(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0792.cyiq");
}

internal static class InstanceHolder0802
{
    public static double cyis(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0802.cyis");
}

internal static class InstanceHolder0812
{
    public static double cyiu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0812.cyiu");
}

internal static class InstanceHolder0882
{
    public static bool cyji(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder0882.cyji");
}

internal static class InstanceHolder1052
{
    public static bool cykq(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1052.cykq");
}

internal static class InstanceHolder1062
{
    public static bool cyks(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1062.cyks");
}

internal static class InstanceHolder1072
{
    public static bool cyku(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1072.cyku");
}

internal static class InstanceHolder1162
{
    public static bool cylm(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1162.cylm");
}

internal static class InstanceHolder1172
{
    public static double cylo(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1172.cylo");
}

internal static class InstanceHolder1202
{
    public static bool cylu(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1202.cylu");
}

internal static class InstanceHolder1222
{
    public static double cyly(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config, double value) => throw HiddenMember.Of("InstanceHolder1222.cyly");
}

internal static class InstanceHolder1232
{
    public static double cyma(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config, double value) => throw HiddenMember.Of("InstanceHolder1232.cyma");
}

internal static class InstanceHolder1242
{
    public static string cymc(Aura2.EntityFiller.SupportHelper.TreeSupportConfig config) => throw HiddenMember.Of("InstanceHolder1242.cymc");
}
