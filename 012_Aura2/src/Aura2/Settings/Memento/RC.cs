using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.Settings.Memento;

/// <summary>
/// Global settings memento defaults and limits: those the profile declares for the setting of the
/// same name (ExtrusionMultiplierP, which the first layer multiplier uses, as FLExtrusionMultP;
/// FiberFirstLayerEWCoeff as FiberFLEWCoeffToNormal; FiberFLExtrusionMultiplierP as
/// FiberFLExtrusionMultP; Inset0XPRatioToMacro as InsetXPRatioToMacro; the macro layer height's
/// ABS_ limits as its declared limits). LF_EPS is the mementos' change tolerance (Presets).
/// </summary>
public static class RC
{
    public static double ABS_Max_MacroLayerHeight => DeclaredSetting.Max<double>(nameof(ProfileSettings.MacroLayerHeight));
    public static double ABS_Min_MacroLayerHeight => DeclaredSetting.Min<double>(nameof(ProfileSettings.MacroLayerHeight));
    public static bool Default_AllowGenerateFiber => DeclaredSetting.Default<bool>(nameof(ProfileSettings.AllowGenerateFiber));
    public static double Default_AvoidCrossingInnerOffsetCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.AvoidCrossingInnerOffsetCoeff));
    public static double Default_AvoidCrossingOuterOffsetCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.AvoidCrossingOuterOffsetCoeff));
    public static bool Default_DoAvoidCrossingPerimeters => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoAvoidCrossingPerimeters));
    public static bool Default_DoCoastAtEnd => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoCoastAtEnd));
    public static bool Default_DoRetractOnLayerChange => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoRetractOnLayerChange));
    public static bool Default_DoRetractOnlyWhenCrossingPerimeters => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoRetractOnlyWhenCrossingPerimeters));
    public static bool Default_DoWipeNozzle => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoWipeNozzle));
    public static bool Default_DoZHop => DeclaredSetting.Default<bool>(nameof(ProfileSettings.DoZHop));
    public static bool Default_EnableArcFitting => DeclaredSetting.Default<bool>(nameof(ProfileSettings.EnableArcFitting));
    public static double Default_ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.FLExtrusionMultP));
    public static double Default_FLEWCoeffToNormal => DeclaredSetting.Default<double>(nameof(ProfileSettings.FLEWCoeffToNormal));
    public static int Default_FLSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FLSpeed));
    public static double Default_FLThickness => DeclaredSetting.Default<double>(nameof(ProfileSettings.FLThickness));
    public static double Default_FiberFLExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberFLExtrusionMultP));
    public static double Default_FiberFLSpeedCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberFLSpeedCoeff));
    public static double Default_FiberFLThickness => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberFLThickness));
    public static double Default_FiberFirstLayerEWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberFLEWCoeffToNormal));
    public static int Default_InfillRatioToMacro => DeclaredSetting.Default<int>(nameof(ProfileSettings.InfillRatioToMacro));
    public static int Default_Inset0RatioToMacro => DeclaredSetting.Default<int>(nameof(ProfileSettings.Inset0RatioToMacro));
    public static int Default_Inset0XPRatioToMacro => DeclaredSetting.Default<int>(nameof(ProfileSettings.InsetXPRatioToMacro));
    public static bool Default_IsSpiralVase => DeclaredSetting.Default<bool>(nameof(ProfileSettings.IsSpiralVase));
    public static double Default_MacroLayerHeight => DeclaredSetting.Default<double>(nameof(ProfileSettings.MacroLayerHeight));
    public static int Default_MinLayerTimeForSlowing => DeclaredSetting.Default<int>(nameof(ProfileSettings.MinLayerTimeForSlowing));
    public static int Default_SupportThickRatioToMacro => DeclaredSetting.Default<int>(nameof(ProfileSettings.SupportThickRatioToMacro));
    public static double Default_TrimGapRatio => DeclaredSetting.Default<double>(nameof(ProfileSettings.TrimGapRatio));
    public static double LF_EPS => Presets.Epsilon;
    public static double Max_AvoidCrossingInnerOffsetCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.AvoidCrossingInnerOffsetCoeff));
    public static double Max_ExtrusionMultiplierP => DeclaredSetting.Max<double>(nameof(ProfileSettings.FLExtrusionMultP));
    public static double Max_FLEWCoeffToNormal => DeclaredSetting.Max<double>(nameof(ProfileSettings.FLEWCoeffToNormal));
    public static int Max_FLSpeed => DeclaredSetting.Max<int>(nameof(ProfileSettings.FLSpeed));
    public static double Max_FLThickness => DeclaredSetting.Max<double>(nameof(ProfileSettings.FLThickness));
    public static double Max_FiberFLExtrusionMultiplierP => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberFLExtrusionMultP));
    public static double Max_FiberFLSpeedCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberFLSpeedCoeff));
    public static double Max_FiberFLThickness => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberFLThickness));
    public static double Max_FiberFirstLayerEWCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberFLEWCoeffToNormal));
    public static int Max_InfillRatioToMacro => DeclaredSetting.Max<int>(nameof(ProfileSettings.InfillRatioToMacro));
    public static int Max_Inset0RatioToMacro => DeclaredSetting.Max<int>(nameof(ProfileSettings.Inset0RatioToMacro));
    public static int Max_Inset0XPRatioToMacro => DeclaredSetting.Max<int>(nameof(ProfileSettings.InsetXPRatioToMacro));
    public static int Max_MinLayerTimeForSlowing => DeclaredSetting.Max<int>(nameof(ProfileSettings.MinLayerTimeForSlowing));
    public static int Max_SupportThickRatioToMacro => DeclaredSetting.Max<int>(nameof(ProfileSettings.SupportThickRatioToMacro));
    public static double Max_TrimGapRatio => DeclaredSetting.Max<double>(nameof(ProfileSettings.TrimGapRatio));
    public static double Min_AvoidCrossingInnerOffsetCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.AvoidCrossingInnerOffsetCoeff));
    public static double Min_ExtrusionMultiplierP => DeclaredSetting.Min<double>(nameof(ProfileSettings.FLExtrusionMultP));
    public static double Min_FLEWCoeffToNormal => DeclaredSetting.Min<double>(nameof(ProfileSettings.FLEWCoeffToNormal));
    public static int Min_FLSpeed => DeclaredSetting.Min<int>(nameof(ProfileSettings.FLSpeed));
    public static double Min_FLThickness => DeclaredSetting.Min<double>(nameof(ProfileSettings.FLThickness));
    public static double Min_FiberFLExtrusionMultiplierP => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberFLExtrusionMultP));
    public static double Min_FiberFLSpeedCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberFLSpeedCoeff));
    public static double Min_FiberFLThickness => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberFLThickness));
    public static double Min_FiberFirstLayerEWCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberFLEWCoeffToNormal));
    public static int Min_InfillRatioToMacro => DeclaredSetting.Min<int>(nameof(ProfileSettings.InfillRatioToMacro));
    public static int Min_Inset0RatioToMacro => DeclaredSetting.Min<int>(nameof(ProfileSettings.Inset0RatioToMacro));
    public static int Min_Inset0XPRatioToMacro => DeclaredSetting.Min<int>(nameof(ProfileSettings.InsetXPRatioToMacro));
    public static int Min_MinLayerTimeForSlowing => DeclaredSetting.Min<int>(nameof(ProfileSettings.MinLayerTimeForSlowing));
    public static int Min_SupportThickRatioToMacro => DeclaredSetting.Min<int>(nameof(ProfileSettings.SupportThickRatioToMacro));
    public static double Min_TrimGapRatio => DeclaredSetting.Min<double>(nameof(ProfileSettings.TrimGapRatio));
}
