using Aura2.SettingsDB.Settings;

namespace Aura2.Settings.Memento;

/// <summary>
/// The current project's printer as the plastic-and-fiber extruder memento reads it: only its
/// default extruder, whose values and limits are those the fiber extruder settings declare
/// (ExtruderCSettings).
/// </summary>
public sealed class Project
{
    public static Project Instance { get; } = new();

    public PrinterDefaults CurrentPrinterMemento { get; } = new();

    public sealed class PrinterDefaults
    {
        public DefaultExtruder DefaultExtruderMemento() => new();
    }

    /// <summary>
    /// The extruder index keeps the count rule of the plastic extruder memento (NumberRules, the
    /// FanIndex declaration); ExtraLengthF is the fiber restart length.
    /// </summary>
    public sealed class DefaultExtruder
    {
        private static readonly System.Type Extruder = typeof(ExtruderCSettings);

        private static T Default<T>(string property) => DeclaredSetting.Default<T>(Extruder, property);
        private static T Min<T>(string property) => DeclaredSetting.Min<T>(Extruder, property);
        private static T Max<T>(string property) => DeclaredSetting.Max<T>(Extruder, property);

        public int ExtruderIndex => NumberRules.GetDefaultCount();
        public int ExtruderIndexMin => NumberRules.GetMinCount();
        public int ExtruderIndexMax => NumberRules.GetMaxCount();

        public double NozzleOffsetX => Default<double>(nameof(ExtruderCSettings.OffsetX));
        public double NozzleOffsetMinX => Min<double>(nameof(ExtruderCSettings.OffsetX));
        public double NozzleOffsetMaxX => Max<double>(nameof(ExtruderCSettings.OffsetX));
        public double NozzleOffsetY => Default<double>(nameof(ExtruderCSettings.OffsetY));
        public double NozzleOffsetMinY => Min<double>(nameof(ExtruderCSettings.OffsetY));
        public double NozzleOffsetMaxY => Max<double>(nameof(ExtruderCSettings.OffsetY));
        public double NozzleOffsetZ => Default<double>(nameof(ExtruderCSettings.OffsetZ));
        public double NozzleOffsetMinZ => Min<double>(nameof(ExtruderCSettings.OffsetZ));
        public double NozzleOffsetMaxZ => Max<double>(nameof(ExtruderCSettings.OffsetZ));

        public double CutDistance => Default<double>(nameof(ExtruderCSettings.CutDistance));
        public double CutDistanceMin => Min<double>(nameof(ExtruderCSettings.CutDistance));
        public double CutDistanceMax => Max<double>(nameof(ExtruderCSettings.CutDistance));

        public double ExtraLengthF => Default<double>(nameof(ExtruderCSettings.FiberRestartLength));
        public double ExtraLengthFMin => Min<double>(nameof(ExtruderCSettings.FiberRestartLength));
        public double ExtraLengthFMax => Max<double>(nameof(ExtruderCSettings.FiberRestartLength));

        public double HeatupSpeed => Default<double>(nameof(ExtruderCSettings.HeatupSpeed));
        public double HeatupSpeedMin => Min<double>(nameof(ExtruderCSettings.HeatupSpeed));
        public double HeatupSpeedMax => Max<double>(nameof(ExtruderCSettings.HeatupSpeed));

        public bool HasFan => Default<bool>(nameof(ExtruderCSettings.HasFan));
        public int FanIndex => Default<int>(nameof(ExtruderCSettings.FanIndex));
        public int FanIndexMin => Min<int>(nameof(ExtruderCSettings.FanIndex));
        public int FanIndexMax => Max<int>(nameof(ExtruderCSettings.FanIndex));

        public string CutCode => Default<string>(nameof(ExtruderCSettings.CutCode));

        public double NozzleContactRadius => Default<double>(nameof(ExtruderCSettings.NozzleContactRadius));
        public double NozzleContactRadiusMin => Min<double>(nameof(ExtruderCSettings.NozzleContactRadius));
        public double NozzleContactRadiusMax => Max<double>(nameof(ExtruderCSettings.NozzleContactRadius));
        public double NozzleContactRadiusExtended => Default<double>(nameof(ExtruderCSettings.NozzleContactRadiusExtended));
        public double NozzleContactRadiusExtendedMin => Min<double>(nameof(ExtruderCSettings.NozzleContactRadiusExtended));
        public double NozzleContactRadiusExtendedMax => Max<double>(nameof(ExtruderCSettings.NozzleContactRadiusExtended));
    }
}
