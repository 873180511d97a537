using Aura2.SettingsDB.Settings;

namespace Aura2.Settings.Memento;

/// <summary>
/// The default and the limits an extruder memento keeps its numbers within: those the extruder
/// settings declare (ExtruderPSettings): counts as FanIndex, offsets as OffsetX, diameters as
/// NozzleDiameter, speeds as HeatupSpeed.
/// </summary>
public static class NumberRules
{
    private static readonly System.Type Extruder = typeof(ExtruderPSettings);

    public static int GetDefaultCount() => DeclaredSetting.Default<int>(Extruder, nameof(ExtruderPSettings.FanIndex));
    public static int GetMinCount() => DeclaredSetting.Min<int>(Extruder, nameof(ExtruderPSettings.FanIndex));
    public static int GetMaxCount() => DeclaredSetting.Max<int>(Extruder, nameof(ExtruderPSettings.FanIndex));

    public static double GetDefaultOffset() => DeclaredSetting.Default<double>(Extruder, nameof(ExtruderPSettings.OffsetX));
    public static double GetMinOffset() => DeclaredSetting.Min<double>(Extruder, nameof(ExtruderPSettings.OffsetX));
    public static double GetMaxOffset() => DeclaredSetting.Max<double>(Extruder, nameof(ExtruderPSettings.OffsetX));

    public static double GetDefaultDiameter() => DeclaredSetting.Default<double>(Extruder, nameof(ExtruderPSettings.NozzleDiameter));
    public static double GetMinDiameter() => DeclaredSetting.Min<double>(Extruder, nameof(ExtruderPSettings.NozzleDiameter));
    public static double GetMaxDiameter() => DeclaredSetting.Max<double>(Extruder, nameof(ExtruderPSettings.NozzleDiameter));

    public static double GetDefaultSpeed() => DeclaredSetting.Default<double>(Extruder, nameof(ExtruderPSettings.HeatupSpeed));
    public static double GetMinSpeed() => DeclaredSetting.Min<double>(Extruder, nameof(ExtruderPSettings.HeatupSpeed));
    public static double GetMaxSpeed() => DeclaredSetting.Max<double>(Extruder, nameof(ExtruderPSettings.HeatupSpeed));
}

/// <summary>
/// The default of an extruder memento's flag: the extruder settings' HasFan default.
/// </summary>
public static class FlagRules
{
    public static bool GetDefaultStatus() => DeclaredSetting.Default<bool>(typeof(ExtruderPSettings), nameof(ExtruderPSettings.HasFan));
}
