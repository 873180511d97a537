using System;

namespace Aura2.SettingsDB.Models;

/// <summary>
/// Length units of the calculated profile: millimetre values are multiplied by fmm to give
/// micrometres (the ...UM members).
/// </summary>
public static class Units
{
    public static class UnitsDef
    {
        public const double fmm = 1000d;
    }
}

/// <summary>
/// Two values taken together.
/// </summary>
public sealed class Pair<TFirst, TSecond>
{
    public TFirst First { get; }
    public TSecond Second { get; }

    public Pair(TFirst first, TSecond second)
    {
        First = first;
        Second = second;
    }
}

/// <summary>
/// The support values a print-quality override may set over a profile; a null value leaves the
/// profile's own value in force.
/// </summary>
public class QualityOverrideProfile
{
    public Aura2.Aura.Models.Enums.SupportType? SupportType { get; set; }
    public double? SupportObjectXYDistance { get; set; }
    public int? SupportInfillLayerCount { get; set; }

    /// <summary>
    /// True, with the value, when the override exists and sets the selected value. The last
    /// argument is passed by every caller as false and changes nothing here.
    /// </summary>
    public static bool HasValueTotal<T>(QualityOverrideProfile profile, Func<QualityOverrideProfile, T?> selector,
        out T value, bool flag) where T : struct
    {
        var selected = profile == null ? null : selector(profile);
        value = selected.GetValueOrDefault();
        return selected.HasValue;
    }
}
