using System;

/// <summary>
/// Labelled stand-in for the engine's hidden constant table. The table itself is not part of this
/// repository, so every lookup throws <see cref="NotSupportedException"/> naming the id asked for.
/// </summary>
internal static class ConstantProvider
{
    private static NotSupportedException Hidden(string member, int id) =>
        new NotSupportedException($"ConstantProvider.{member}({id}): hidden constant, its table is not in this repository.");

    public static int GetConstant(int id) => throw Hidden(nameof(GetConstant), id);
    public static int GetInt32(int id) => throw Hidden(nameof(GetInt32), id);
    public static long LongConstants(int id) => throw Hidden(nameof(LongConstants), id);
    public static double NumericConstants(int id) => throw Hidden(nameof(NumericConstants), id);
    public static double DoubleConstants(int id) => throw Hidden(nameof(DoubleConstants), id);
    public static double GetDouble(int id) => throw Hidden(nameof(GetDouble), id);
    public static double GetDoubleConstant(int id) => throw Hidden(nameof(GetDoubleConstant), id);
    public static float FloatConstants(int id) => throw Hidden(nameof(FloatConstants), id);
    public static float SingleConstants(int id) => throw Hidden(nameof(SingleConstants), id);
    public static float evqn(int id) => throw Hidden(nameof(evqn), id);
}

/// <summary>
/// Labelled stand-in for the engine's hidden string table. The strings are not part of this
/// repository, so every lookup throws <see cref="NotSupportedException"/> naming the id asked for.
/// </summary>
internal static class StringTable
{
    public static string GetFormatString(int id) =>
        throw new NotSupportedException($"StringTable.GetFormatString({id}): hidden string, its table is not in this repository.");
}

/// <summary>
/// Labelled stand-ins for helper classes whose member names are scrambled: what they compute is
/// not shown by any caller, so each call throws <see cref="NotSupportedException"/> naming it.
/// </summary>
internal static class HiddenMember
{
    public static NotSupportedException Of(string member) =>
        new NotSupportedException($"{member}: scrambled helper, its behaviour is not in this repository.");
}

internal static class DoubleValueConfigurer
{
    public static void edds(Aura2.SettingsDB.ValueGeneric.ValueSimple<double> value, bool flag) => throw HiddenMember.Of("DoubleValueConfigurer.edds");
}

internal static class BoolValueConfigurer
{
    public static void eduv(Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> value, bool flag) => throw HiddenMember.Of("BoolValueConfigurer.eduv");
}

internal static class agde
{
    public static Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> edux(object settings) => throw HiddenMember.Of("agde.edux");
}

internal static class SkirtLengthMeter
{
    public static Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> edxb(object settings) => throw HiddenMember.Of("SkirtLengthMeter.edxb");
}

internal static class InfillSegmentMeter
{
    public static Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> edxd(object settings) => throw HiddenMember.Of("InfillSegmentMeter.edxd");
}

internal static class InfillExtendMeter
{
    public static Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> edxf(object settings) => throw HiddenMember.Of("InfillExtendMeter.edxf");
}

internal static class StaticSlot483
{
    public static ThresholdValues.PathIndex.PathNode2 Build(ThresholdValues.PathIndex index, int start, int end) => throw HiddenMember.Of("StaticSlot483.Build");
}

internal static class Marker027
{
    public static object ekyl(NLog.LogLevel eventLevel, NLog.LogLevel level) => throw HiddenMember.Of("Marker027.ekyl");
}

internal static class InstanceHolder146
{
    public static NLog.LogLevel ejup(NLog.LogEventInfo logEvent) => throw HiddenMember.Of("InstanceHolder146.ejup");
}

internal static class Marker095
{
    public static NLog.Conditions.ConditionExpression eldr(string name, System.Func<NLog.LogEventInfo, object> condition) => throw HiddenMember.Of("Marker095.eldr");
}

internal static class Marker229
{
    public static NLog.Targets.ConsoleRowHighlightingRule elob(NLog.Conditions.ConditionExpression condition, NLog.Targets.ConsoleOutputColor foregroundColor, NLog.Targets.ConsoleOutputColor backgroundColor) => throw HiddenMember.Of("Marker229.elob");
}
