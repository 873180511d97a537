using Aura2.Settings.Memento;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Factory
{
    /// <summary>
    /// The machine-wide settings (top and bottom solid layers, what is generated, the wipe tower)
    /// as the global variable settings memento reads them: each the default and limits the
    /// profile declares for the setting of the same name (WT...LoopsCount as WipeTower...LoopsCount).
    /// </summary>
    public static class MachineSettingsFactory
    {
        public static Settings MachineSettings { get; } = new();

        public sealed class Settings
        {
            public Declared<int> InfillSTopLayerCount => Declared<int>.Of(nameof(ProfileSettings.InfillSTopLayerCount));
            public Declared<int> InfillSBottomLayerCount => Declared<int>.Of(nameof(ProfileSettings.InfillSBottomLayerCount));
            public Declared<bool> GenerateSupport => Declared<bool>.DefaultOnly(nameof(ProfileSettings.GenerateSupport));
            public Declared<bool> GenerateSkirt => Declared<bool>.DefaultOnly(nameof(ProfileSettings.GenerateSkirt));
            public Declared<bool> GenerateWipeTower => Declared<bool>.DefaultOnly(nameof(ProfileSettings.GenerateWipeTower));
            public Declared<bool> GenerateBrim => Declared<bool>.DefaultOnly(nameof(ProfileSettings.GenerateBrim));
            public Declared<double> WipeTowerPosX => Declared<double>.Of(nameof(ProfileSettings.WipeTowerPosX));
            public Declared<double> WipeTowerPosY => Declared<double>.Of(nameof(ProfileSettings.WipeTowerPosY));
            public Declared<double> WipeTowerLength => Declared<double>.Of(nameof(ProfileSettings.WipeTowerLength));
            public Declared<double> WipeTowerWidth => Declared<double>.Of(nameof(ProfileSettings.WipeTowerWidth));
            public Declared<int> WipeTowerPrintSpeed => Declared<int>.Of(nameof(ProfileSettings.WipeTowerPrintSpeed));
            public Declared<int> WTLoopsCount => Declared<int>.Of(nameof(ProfileSettings.WipeTowerLoopsCount));
            public Declared<int> WTBrimLoopsCount => Declared<int>.Of(nameof(ProfileSettings.WipeTowerBrimLoopsCount));
        }

        public sealed record Declared<T>(T DefaultValue, T MinValue, T MaxValue)
        {
            public static Declared<T> Of(string property) =>
                new(DeclaredSetting.Default<T>(property), DeclaredSetting.Min<T>(property), DeclaredSetting.Max<T>(property));

            public static Declared<T> DefaultOnly(string property) =>
                new(DeclaredSetting.Default<T>(property), default!, default!);
        }
    }
}
