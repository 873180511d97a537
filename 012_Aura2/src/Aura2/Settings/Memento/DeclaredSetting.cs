using System;
using System.Reflection;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.Settings.Memento;

/// <summary>
/// The default and the limits a settings property declares (its Default, MinValue and MaxValue
/// attributes). The mementos keep their values within those of the profile or extruder setting
/// they stand for.
/// </summary>
public static class DeclaredSetting
{
    public static T Default<T>(string property) => Default<T>(typeof(ProfileSettings), property);
    public static T Min<T>(string property) => Min<T>(typeof(ProfileSettings), property);
    public static T Max<T>(string property) => Max<T>(typeof(ProfileSettings), property);

    public static T Default<T>(Type settings, string property) => Read<T, DefaultAttribute>(settings, property);
    public static T Min<T>(Type settings, string property) => Read<T, MinValueAttribute>(settings, property);
    public static T Max<T>(Type settings, string property) => Read<T, MaxValueAttribute>(settings, property);

    private static T Read<T, TAttribute>(Type settings, string property) where TAttribute : ValueAttributeObject
    {
        var value = settings.GetProperty(property)!.GetCustomAttribute<TAttribute>()!.Value;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return (T)(type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
    }
}

/// <summary>
/// The tolerance under which a memento counts a normalized value as unchanged: the same hidden
/// constant the extruder memento compares with (NumericConstants(10)).
/// </summary>
public static class Presets
{
    public static double Epsilon => ConstantProvider.NumericConstants(10);
}

public static class Constants
{
    public static double Precision => Presets.Epsilon;
    public static double Epsilon => Presets.Epsilon;
}

/// <summary>
/// Brim memento limits: those of the profile's BrimEWCoeff, BrimExtrusionMultP and BrimLoops.
/// </summary>
public static class MachineLimits
{
    public static double BrimCoeffDefault => DeclaredSetting.Default<double>(nameof(ProfileSettings.BrimEWCoeff));
    public static double BrimCoeffMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.BrimEWCoeff));
    public static double BrimCoeffMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.BrimEWCoeff));
    public static double BrimExturionMultiplierPDefault => DeclaredSetting.Default<double>(nameof(ProfileSettings.BrimExtrusionMultP));
    public static double BrimExtrusionMultiplierPMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.BrimExtrusionMultP));
    public static double BrimExtrusionMultiplierPMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.BrimExtrusionMultP));
    public static int BrimLoopsDefault => DeclaredSetting.Default<int>(nameof(ProfileSettings.BrimLoops));
    public static int BrimLoopsMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.BrimLoops));
    public static int BrimLoopsMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.BrimLoops));
}

/// <summary>
/// Skirt memento defaults and ranges: those of the profile's SkirtDistance, SkirtExtrusionMultP
/// and SkirtLoops.
/// </summary>
public static class Defaults
{
    public static double SkirtDistance => DeclaredSetting.Default<double>(nameof(ProfileSettings.SkirtDistance));
    public static double SkirtExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.SkirtExtrusionMultP));
    public static int SkirtLoops => DeclaredSetting.Default<int>(nameof(ProfileSettings.SkirtLoops));
}

public static class Validations
{
    public static Range<double> SkirtDistance => Range<double>.Of(nameof(ProfileSettings.SkirtDistance));
    public static Range<double> SkirtExtrusionMultiplierP => Range<double>.Of(nameof(ProfileSettings.SkirtExtrusionMultP));
    public static Range<int> SkirtLoops => Range<int>.Of(nameof(ProfileSettings.SkirtLoops));

    public sealed record Range<T>(T Minimum, T Maximum)
    {
        public static Range<T> Of(string property) =>
            new(DeclaredSetting.Min<T>(property), DeclaredSetting.Max<T>(property));
    }
}

/// <summary>
/// Overhang inset memento defaults and ranges: those of the profile's GenerateOverhangInsets,
/// OverhangInsetPFlowMultiplier and OverhangInsetPSpeed.
/// </summary>
public static class PrintOverhangInsetSettingDefaults
{
    public static bool GENERATE_OVERHANG_PERIMETERS => DeclaredSetting.Default<bool>(nameof(ProfileSettings.GenerateOverhangInsets));
    public static double PRINT_FLOW_MULTIPLIER => DeclaredSetting.Default<double>(nameof(ProfileSettings.OverhangInsetPFlowMultiplier));
    public static double MIN_PRINT_FLOW_MULTIPLIER => DeclaredSetting.Min<double>(nameof(ProfileSettings.OverhangInsetPFlowMultiplier));
    public static double MAX_PRINT_FLOW_MULTIPLIER => DeclaredSetting.Max<double>(nameof(ProfileSettings.OverhangInsetPFlowMultiplier));
    public static int PRINT_SPEED => DeclaredSetting.Default<int>(nameof(ProfileSettings.OverhangInsetPSpeed));
    public static int MIN_PRINT_SPEED => DeclaredSetting.Min<int>(nameof(ProfileSettings.OverhangInsetPSpeed));
    public static int MAX_PRINT_SPEED => DeclaredSetting.Max<int>(nameof(ProfileSettings.OverhangInsetPSpeed));
}

/// <summary>
/// Defaults and ranges of the overhang infill memento (the profile's GenerateOverhangInfill and
/// OverhangInfillP... settings) and of the plastic cellular infill memento (its
/// InfillPCellular... settings).
/// </summary>
public static class Default
{
    public static bool GenerateOverhangInfill => DeclaredSetting.Default<bool>(nameof(ProfileSettings.GenerateOverhangInfill));
    public static bool NeedOverrideFanSpeed => DeclaredSetting.Default<bool>(nameof(ProfileSettings.OverhangInfillPOverrideFanSpeed));
    public static double InfillFlowMultiplier => DeclaredSetting.Default<double>(nameof(ProfileSettings.OverhangInfillPExtrusionMult));
    public static double InfillFlowMultiplierMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.OverhangInfillPExtrusionMult));
    public static double InfillFlowMultiplierMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.OverhangInfillPExtrusionMult));
    public static int InfillPrintSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.OverhangInfillPSpeed));
    public static int InfillPrintSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.OverhangInfillPSpeed));
    public static int InfillPrintSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.OverhangInfillPSpeed));
    public static int InfillFanSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.OverhangInfillPFanSpeed));
    public static int InfillFanSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.OverhangInfillPFanSpeed));
    public static int InfillFanSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.OverhangInfillPFanSpeed));

    public static double EWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPCellularEWCoeff));
    public static double EWCoeffMinimum => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPCellularEWCoeff));
    public static double EWCoeffMaximum => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPCellularEWCoeff));
    public static double ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPCellularExtrusionMultP));
    public static double ExtrusionMultiplierPMinimum => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPCellularExtrusionMultP));
    public static double ExtrusionMultiplierPMaximum => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPCellularExtrusionMultP));
    public static int Speed => DeclaredSetting.Default<int>(nameof(ProfileSettings.InfillPCellularSpeed));
    public static int SpeedMinimum => DeclaredSetting.Min<int>(nameof(ProfileSettings.InfillPCellularSpeed));
    public static int SpeedMaximum => DeclaredSetting.Max<int>(nameof(ProfileSettings.InfillPCellularSpeed));
    public static Aura2.Aura.Models.Enums.InfillType InfillCType =>
        DeclaredSetting.Default<Aura2.Aura.Models.Enums.InfillType>(nameof(ProfileSettings.InfillPCellularFillType));
    public static double StartingAngle => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPCellularFillAngle));
    public static double StartingAngleMinimum => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPCellularFillAngle));
    public static double StartingAngleMaximum => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPCellularFillAngle));
    public static double AngleStep => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPCellularFillAngleStep));
    public static double AngleStepMinimum => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPCellularFillAngleStep));
    public static double AngleStepMaximum => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPCellularFillAngleStep));
}

/// <summary>
/// Inner plastic wall memento defaults and ranges: those of the profile's InsetXPEWCoeff,
/// InsetXPExtrusionMultP and InsetXPSpeed.
/// </summary>
public static class SettingsConstants
{
    public static class InsetXPlastic
    {
        public static double EWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.InsetXPEWCoeff));
        public static double EWCoeffMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.InsetXPEWCoeff));
        public static double EWCoeffMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.InsetXPEWCoeff));
        public static double ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.InsetXPExtrusionMultP));
        public static double ExtrusionMultiplierPMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.InsetXPExtrusionMultP));
        public static double ExtrusionMultiplierPMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.InsetXPExtrusionMultP));
        public static int Speed => DeclaredSetting.Default<int>(nameof(ProfileSettings.InsetXPSpeed));
        public static int SpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.InsetXPSpeed));
        public static int SpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.InsetXPSpeed));
    }
}

/// <summary>
/// Fiber wall memento defaults and ranges: those of the profile's InsetXFEW, InsetXFExtrusionFPercent
/// and InsetXFSpeedCoeff.
/// </summary>
public static class InsetXFiberSettings
{
    public static Defaults GetDefault() => new();

    public sealed class Defaults
    {
        public double TrueEW => DeclaredSetting.Default<double>(nameof(ProfileSettings.InsetXFEW));
        public double EWMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.InsetXFEW));
        public double EWMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.InsetXFEW));
        public double TrueExtrusionFiberRegularPercent => DeclaredSetting.Default<double>(nameof(ProfileSettings.InsetXFExtrusionFPercent));
        public double ExtrusionFiberRegularPercentMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.InsetXFExtrusionFPercent));
        public double ExtrusionFiberRegularPercentMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.InsetXFExtrusionFPercent));
        public double TrueSpeedCoefficient => DeclaredSetting.Default<double>(nameof(ProfileSettings.InsetXFSpeedCoeff));
        public double SpeedCoefficientMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.InsetXFSpeedCoeff));
        public double SpeedCoefficientMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.InsetXFSpeedCoeff));
    }
}

/// <summary>
/// Cellular fiber infill memento defaults and ranges: those of the profile's InfillFCellular...
/// settings and InfillFAnisogridRibPlacement.
/// </summary>
public static class DefaultValueManager
{
    public static Values Load() => new();

    public sealed class Values
    {
        public double DefaultEw => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillFCellularEW));
        public double MinEw => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillFCellularEW));
        public double MaxEw => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillFCellularEW));
        public double DefaultExtendIntoPerimeters => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillFCellularExtendIntoPerimeters));
        public double MinExtendIntoPerimeters => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillFCellularExtendIntoPerimeters));
        public double MaxExtendIntoPerimeters => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillFCellularExtendIntoPerimeters));
        public double DefaultExtrusionFiberRegularPercent => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillFCellularExtrusionFPercent));
        public double MinExtrusionFiberRegularPercent => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillFCellularExtrusionFPercent));
        public double MaxExtrusionFiberRegularPercent => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillFCellularExtrusionFPercent));
        public double DefaultMinSegmentLength => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillFCellularMinSegmentLength));
        public double MinMinSegmentLength => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillFCellularMinSegmentLength));
        public double MaxMinSegmentLength => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillFCellularMinSegmentLength));
        public double DefaultSpeedCoefficient => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillFCellularSpeedCoeff));
        public double MinSpeedCoefficient => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillFCellularSpeedCoeff));
        public double MaxSpeedCoefficient => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillFCellularSpeedCoeff));
        public Aura2.Aura.Models.Enums.AnisogridRibPlacement DefaultAnisogridRibPlacement =>
            DeclaredSetting.Default<Aura2.Aura.Models.Enums.AnisogridRibPlacement>(nameof(ProfileSettings.InfillFAnisogridRibPlacement));
    }
}

/// <summary>
/// Solid fiber infill memento defaults and ranges: those of the profile's InfillFSolid... settings,
/// each default given as a ranged value (its DefaultValue).
/// </summary>
public sealed class InfillXFiberSettingsManager
{
    public static InfillXFiberSettingsManager Instance { get; } = new();

    private static ValueMaxMin<double> Ranged(string property) =>
        new(DeclaredSetting.Default<double>(property), null, DeclaredSetting.Max<double>(property),
            DeclaredSetting.Min<double>(property), DeclaredSetting.Default<double>(property));

    public ValueMaxMin<double> EW => Ranged(nameof(ProfileSettings.InfillFSolidEW));
    public double EWMin => EW.MinValue;
    public double EWMax => EW.MaxValue;
    public ValueMaxMin<double> ExtendIntoPerimeters => Ranged(nameof(ProfileSettings.InfillFSolidExtendIntoPerimeters));
    public double ExtendIntoPerimetersMin => ExtendIntoPerimeters.MinValue;
    public double ExtendIntoPerimetersMax => ExtendIntoPerimeters.MaxValue;
    public ValueMaxMin<double> ExtrusionFiberRegularPercent => Ranged(nameof(ProfileSettings.InfillFSolidExtrusionFPercent));
    public double ExtrusionFiberRegularPercentMin => ExtrusionFiberRegularPercent.MinValue;
    public double ExtrusionFiberRegularPercentMax => ExtrusionFiberRegularPercent.MaxValue;
    public ValueMaxMin<double> MinSegmentLength => Ranged(nameof(ProfileSettings.InfillFSolidMinSegmentLength));
    public double MinSegmentLengthMin => MinSegmentLength.MinValue;
    public double MinSegmentLengthMax => MinSegmentLength.MaxValue;
    public ValueMaxMin<double> SpeedCoefficient => Ranged(nameof(ProfileSettings.InfillFSolidSpeedCoeff));
    public double SpeedCoefficientMin => SpeedCoefficient.MinValue;
    public double SpeedCoefficientMax => SpeedCoefficient.MaxValue;
}
