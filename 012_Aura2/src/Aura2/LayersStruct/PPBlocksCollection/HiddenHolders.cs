// The scrambled helper classes that PreheatCommitBoundary calls: where the name or the callers show
// what a member reads it does that, the others (setting values, the boundary search) throw
// NotSupportedException naming the member (see HiddenMember in src/HiddenValues.cs).

using System.Collections.Generic;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;

internal static class PostprocessorSelector
{
    public static Aura2.Aura.Models.Enums.PostprocessorType Get(SessionSet session) => session.PPType;
}

internal static class SessionMaterialSelector
{
    public static List<ISEMPPPlastic> Get(SessionSet session) => session.CurrentSessionPSEMs;
}

internal static class SessionCompositeSelector
{
    public static List<ISEMPPComposite> Get(SessionSet session) => session.CurrentSessionCSEMs;
}

/// <summary>The material of the slot, whose durations and flag the preheat reads (as SingletonHolder1058.dlpu).</summary>
internal static partial class SingletonHolder1058
{
    public static IMaterial Get(ISEMPP slot) => dlpu(slot);
}

/// <summary>The extruder of the slot, whose feed rate the heat-up time divides by (as ExtruderResolver.dbac).</summary>
internal static partial class ExtruderResolver
{
    public static IExtruder Get(ISEMPP slot) => dbac(slot);
}

internal static class SlotDurationSource
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SlotDurationSource.Get");
}

internal static class PreheatDurationSource
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PreheatDurationSource.Get");
}

internal static class FeedRateSource
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("FeedRateSource.Get");
}

internal static class SlotFlagSource
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SlotFlagSource.Get");
}

/// <summary>
/// GetStableEnd takes each enabled slot's duration from it and keeps the longest: the slot's
/// heat-up time, PreheatCommitBoundary.GetHeatupTime (same slot in, duration out; nothing else calls it).
/// </summary>
internal static class SlotValueSource
{
    public static double Get(ISEMPP slot) => Aura2.LayersStruct.PPBlocksCollection.PreheatCommitBoundary.GetHeatupTime(slot);
}

internal static class BoundaryIndexCalculator
{
    public static int Get(params object[] args) => throw HiddenMember.Of("BoundaryIndexCalculator.Get");
}

internal static class SessionLengthSource
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SessionLengthSource.Get");
}

internal static class SessionMapper
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SessionMapper.Get");
}
