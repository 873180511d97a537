using System;
using System.Reflection;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Settings;

namespace Aura2.Settings.Memento;

/// <summary>
/// The default and the limits an extruder memento keeps its numbers within: those the extruder
/// settings declare (Default, MinValue and MaxValue of ExtruderPSettings): counts as FanIndex,
/// offsets as OffsetX, diameters as NozzleDiameter, speeds as HeatupSpeed.
/// </summary>
public static class NumberRules
{
    private static T Read<T, TAttribute>(string property) where TAttribute : ValueAttributeObject =>
        (T)Convert.ChangeType(typeof(ExtruderPSettings).GetProperty(property)!.GetCustomAttribute<TAttribute>()!.Value, typeof(T));

    public static int GetDefaultCount() => Read<int, DefaultAttribute>(nameof(ExtruderPSettings.FanIndex));
    public static int GetMinCount() => Read<int, MinValueAttribute>(nameof(ExtruderPSettings.FanIndex));
    public static int GetMaxCount() => Read<int, MaxValueAttribute>(nameof(ExtruderPSettings.FanIndex));

    public static double GetDefaultOffset() => Read<double, DefaultAttribute>(nameof(ExtruderPSettings.OffsetX));
    public static double GetMinOffset() => Read<double, MinValueAttribute>(nameof(ExtruderPSettings.OffsetX));
    public static double GetMaxOffset() => Read<double, MaxValueAttribute>(nameof(ExtruderPSettings.OffsetX));

    public static double GetDefaultDiameter() => Read<double, DefaultAttribute>(nameof(ExtruderPSettings.NozzleDiameter));
    public static double GetMinDiameter() => Read<double, MinValueAttribute>(nameof(ExtruderPSettings.NozzleDiameter));
    public static double GetMaxDiameter() => Read<double, MaxValueAttribute>(nameof(ExtruderPSettings.NozzleDiameter));

    public static double GetDefaultSpeed() => Read<double, DefaultAttribute>(nameof(ExtruderPSettings.HeatupSpeed));
    public static double GetMinSpeed() => Read<double, MinValueAttribute>(nameof(ExtruderPSettings.HeatupSpeed));
    public static double GetMaxSpeed() => Read<double, MaxValueAttribute>(nameof(ExtruderPSettings.HeatupSpeed));
}

/// <summary>
/// The default of an extruder memento's flag: the extruder settings' HasFan default.
/// </summary>
public static class FlagRules
{
    public static bool GetDefaultStatus() =>
        (bool)typeof(ExtruderPSettings).GetProperty(nameof(ExtruderPSettings.HasFan))!.GetCustomAttribute<DefaultAttribute>()!.Value;
}
