using System;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.Settings.Memento;

/// <summary>
/// Support memento defaults and limits: those the profile declares for its Support... settings
/// (the interface percentage as SupportInterfaceFillDensity, the starting angle as
/// SupportFillAngle, the distance from the object as SupportXYDistance).
/// </summary>
public sealed class SingletonSettingsProvider
{
    private static readonly SingletonSettingsProvider Instance = new();

    public static SingletonSettingsProvider GetInstance() => Instance;

    /// <summary>
    /// The bottom air gap and the support infill percentage are whole numbers here, but the
    /// profile declares its matching settings (SupportAirGapBottom, SupportFillDensity) as
    /// unbounded millimetre values; no setting declares them in this form, so they are not given.
    /// </summary>
    private static NotSupportedException NotDeclared(string member, string setting) =>
        new($"SingletonSettingsProvider.{member}: the profile declares {setting} in millimetres, not as the whole number this support memento keeps.");

    public int AirGapToBottom => throw NotDeclared(nameof(AirGapToBottom), nameof(ProfileSettings.SupportAirGapBottom));
    public int AirGapToUp => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportAirGapTop));
    public int BottomInterfaceLayerCount => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportBottomInterfaceLayerCount));
    public bool DoAirGap => DeclaredSetting.Default<bool>(nameof(ProfileSettings.SupportDoAirgaps));
    public double EWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.SupportEWCoeff));
    public double ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.SupportExtrusionMultP));
    public bool GenerateBottomInterface => DeclaredSetting.Default<bool>(nameof(ProfileSettings.GenerateSupportBottomInterface));
    public bool GenerateInternalSupport => DeclaredSetting.Default<bool>(nameof(ProfileSettings.GenerateInternalSupport));
    public bool GenerateTopInterface => DeclaredSetting.Default<bool>(nameof(ProfileSettings.GenerateSupportTopInterface));
    public int InfillPercent => throw NotDeclared(nameof(InfillPercent), nameof(ProfileSettings.SupportFillDensity));
    public int InfillStartingAngle => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportFillAngle));
    public double InterfaceEWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.SupportInterfaceEWCoeff));
    public double InterfaceExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.SupportInterfaceExtrusionMultrP));
    public int InterfaceInfillPercent => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportInterfaceFillDensity));
    public int InterfaceShellLoopsCount => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportInterfaceShellLoopsCount));
    public int InterfaceSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportInterfaceSpeed));
    public int MaxAirGapToBottom => throw NotDeclared(nameof(MaxAirGapToBottom), nameof(ProfileSettings.SupportAirGapBottom));
    public int MaxAirGapToUp => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportAirGapTop));
    public int MaxBottomInterfaceLayerCount => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportBottomInterfaceLayerCount));
    public double MaxEWCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.SupportEWCoeff));
    public double MaxExtrusionMultiplierP => DeclaredSetting.Max<double>(nameof(ProfileSettings.SupportExtrusionMultP));
    public int MaxInfillPercent => throw NotDeclared(nameof(MaxInfillPercent), nameof(ProfileSettings.SupportFillDensity));
    public int MaxInfillStartingAngle => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportFillAngle));
    public double MaxInterfaceEWCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.SupportInterfaceEWCoeff));
    public double MaxInterfaceExtrusionMultiplierP => DeclaredSetting.Max<double>(nameof(ProfileSettings.SupportInterfaceExtrusionMultrP));
    public int MaxInterfaceInfillPercent => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportInterfaceFillDensity));
    public int MaxInterfaceShellLoopsCount => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportInterfaceShellLoopsCount));
    public int MaxInterfaceSpeed => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportInterfaceSpeed));
    public double MaxSelfSupportDistanceCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.SelfSupportDistanceCoeff));
    public int MaxShellLoopsCount => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportShellLoopsCount));
    public int MaxSpeed => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportSpeed));
    public int MaxTopInterfaceLayerCount => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportTopInterfaceLayerCount));
    public double MaxXYDistanceFromObject => DeclaredSetting.Max<double>(nameof(ProfileSettings.SupportXYDistance));
    public int MinAirGapToBottom => throw NotDeclared(nameof(MinAirGapToBottom), nameof(ProfileSettings.SupportAirGapBottom));
    public int MinAirGapToUp => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportAirGapTop));
    public int MinBottomInterfaceLayerCount => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportBottomInterfaceLayerCount));
    public double MinEWCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.SupportEWCoeff));
    public double MinExtrusionMultiplierP => DeclaredSetting.Min<double>(nameof(ProfileSettings.SupportExtrusionMultP));
    public int MinInfillPercent => throw NotDeclared(nameof(MinInfillPercent), nameof(ProfileSettings.SupportFillDensity));
    public int MinInfillStartingAngle => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportFillAngle));
    public double MinInterfaceEWCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.SupportInterfaceEWCoeff));
    public double MinInterfaceExtrusionMultiplierP => DeclaredSetting.Min<double>(nameof(ProfileSettings.SupportInterfaceExtrusionMultrP));
    public int MinInterfaceInfillPercent => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportInterfaceFillDensity));
    public int MinInterfaceShellLoopsCount => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportInterfaceShellLoopsCount));
    public int MinInterfaceSpeed => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportInterfaceSpeed));
    public double MinSelfSupportDistanceCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.SelfSupportDistanceCoeff));
    public int MinShellLoopsCount => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportShellLoopsCount));
    public int MinSpeed => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportSpeed));
    public int MinTopInterfaceLayerCount => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportTopInterfaceLayerCount));
    public double MinXYDistanceFromObject => DeclaredSetting.Min<double>(nameof(ProfileSettings.SupportXYDistance));
    public double SelfSupportDistanceCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.SelfSupportDistanceCoeff));
    public int ShellLoopsCount => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportShellLoopsCount));
    public int Speed => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportSpeed));
    public int TopInterfaceLayerCount => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportTopInterfaceLayerCount));
    public double XYDistanceFromObject => DeclaredSetting.Default<double>(nameof(ProfileSettings.SupportXYDistance));
}
