namespace Aura2.Settings.Memento;

public interface IGlobalSettingsMemento
{
    bool? AllowGenerateFiber { get; }
    double? AvoidCrossingInnerOffsetCoeff { get; }
    double? AvoidCrossingOuterOffsetCoeff { get; }
    bool? DoAvoidCrossingPerimeters { get; }
    bool? DoCoastAtEnd { get; }
    bool? DoRetractOnLayerChange { get; }
    bool? DoRetractOnlyWhenCrossingPerimeters { get; }
    bool? DoWipeNozzle { get; }
    bool? DoZHop { get; }
    bool? EnableArcFitting { get; }
    double? FLEWCoeffToNormal { get; }
    double? FLExtrusionMultiplierP { get; }
    int? FLSpeed { get; }
    double? FLThickness { get; }
    double? FiberFLEWCoeffToNormal { get; }
    double? FiberFLExtrusionMultiplierP { get; }
    double? FiberFLSpeedCoeff { get; }
    double? FiberFLThickness { get; }
    int? InfillRatioToMacro { get; }
    int? Inset0RatioToMacro { get; }
    int? InsetXPRatioToMacro { get; }
    bool? IsSpiralVase { get; }
    double? MacroLayerHeight { get; }
    int? MinLayerTimeForSlowing { get; }
    int? SupportThickRatioToMacro { get; }
    double? TrimGapRatio { get; }
}
