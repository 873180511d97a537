namespace Aura2.Aura.Models.Entities.Total;

// Labelled stand-ins for the default readers the totals fall back on when a stored setting is
// null (the "...ReflectionXGetter" and "...Fallback" helpers). Their defaults come from the limit
// tables, whose values are hidden (ConstantProvider / StringTable) or not in this repository, so
// each call throws NotSupportedException naming the helper.

internal sealed class ExtruderPReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionNameGetter.Invoke");
}

internal sealed class ExtruderPReflectionOffsetXGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionOffsetXGetter.Invoke");
}

internal sealed class ExtruderPReflectionOffsetYGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionOffsetYGetter.Invoke");
}

internal sealed class ExtruderPReflectionOffsetZGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionOffsetZGetter.Invoke");
}

internal sealed class ExtruderPReflectionRetractBeforeWipePercentGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionRetractBeforeWipePercentGetter.Invoke");
}

internal sealed class ExtruderPReflectionNozzleDiameterGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionNozzleDiameterGetter.Invoke");
}

internal sealed class ExtruderPReflectionHeatupSpeedGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionHeatupSpeedGetter.Invoke");
}

internal sealed class ExtruderPReflectionHasFanGetter
{
    public bool Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionHasFanGetter.Invoke");
}

internal sealed class ExtruderPReflectionFanIndexGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionFanIndexGetter.Invoke");
}

internal sealed class ExtruderCReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionNameGetter.Invoke");
}

internal sealed class ExtruderCReflectionOffsetXGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionOffsetXGetter.Invoke");
}

internal sealed class ExtruderCReflectionOffsetYGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionOffsetYGetter.Invoke");
}

internal sealed class ExtruderCReflectionOffsetZGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionOffsetZGetter.Invoke");
}

internal sealed class ExtruderCReflectionCutDistanceGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionCutDistanceGetter.Invoke");
}

internal sealed class ExtruderCReflectionFiberRestartLengthGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionFiberRestartLengthGetter.Invoke");
}

internal sealed class ExtruderCReflectionHeatupSpeedGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionHeatupSpeedGetter.Invoke");
}

internal sealed class ExtruderCReflectionFanIndexGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionFanIndexGetter.Invoke");
}

internal sealed class ExtruderCReflectionHasFanGetter
{
    public bool Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionHasFanGetter.Invoke");
}

internal sealed class ExtruderCReflectionCutCodeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionCutCodeGetter.Invoke");
}

internal sealed class ExtruderCReflectionNozzleContantRadiusGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionNozzleContantRadiusGetter.Invoke");
}

internal sealed class ExtruderCReflectionNozzleContactRadiusExtendedGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionNozzleContactRadiusExtendedGetter.Invoke");
}

internal sealed class CompositeReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("CompositeReflectionNameGetter.Invoke");
}

internal sealed class FiberReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionNameGetter.Invoke");
}

internal sealed class FiberReflectionTypeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionTypeGetter.Invoke");
}

internal sealed class FiberReflectionManufacturerGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionManufacturerGetter.Invoke");
}

internal sealed class PlasticReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionNameGetter.Invoke");
}

internal sealed class PlasticReflectionTypeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTypeGetter.Invoke");
}

internal sealed class PlasticReflectionManufacturerGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionManufacturerGetter.Invoke");
}

internal sealed class PlasticReflectionColorGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionColorGetter.Invoke");
}

internal sealed class FiberReflectionDiameterGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionDiameterGetter.Invoke");
}

internal sealed class PlasticReflectionDiameterGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionDiameterGetter.Invoke");
}

internal sealed class PlasticReflectionExtrusionMultiplierGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionExtrusionMultiplierGetter.Invoke");
}

internal sealed class PlasticReflectionTemperaturePrintGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTemperaturePrintGetter.Invoke");
}

internal sealed class PlasticReflectionEnablePreheatGetter
{
    public bool Invoke(object source) => throw HiddenMember.Of("PlasticReflectionEnablePreheatGetter.Invoke");
}

internal sealed class PlasticReflectionTemperaturePreheatGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTemperaturePreheatGetter.Invoke");
}

internal sealed class PlasticReflectionBedTemperatureGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionBedTemperatureGetter.Invoke");
}

internal sealed class PlasticReflectionChamberTemperatureGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionChamberTemperatureGetter.Invoke");
}

internal sealed class PlasticReflectionTemperatureWaitGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTemperatureWaitGetter.Invoke");
}

internal sealed class PlasticReflectionFirstLayersHeightGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionFirstLayersHeightGetter.Invoke");
}

internal sealed class PlasticReflectionTemperatureOnFLsGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTemperatureOnFLsGetter.Invoke");
}

internal sealed class PlasticReflectionBedTemperatureOnFLsGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionBedTemperatureOnFLsGetter.Invoke");
}

internal sealed class PlasticReflectionEnablePrintCoolingGetter
{
    public bool Invoke(object source) => throw HiddenMember.Of("PlasticReflectionEnablePrintCoolingGetter.Invoke");
}

internal sealed class PlasticReflectionRegularFanSpeedGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionRegularFanSpeedGetter.Invoke");
}

internal sealed class PlasticReflectionFirstLayersFanHeightGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionFirstLayersFanHeightGetter.Invoke");
}

internal sealed class PlasticReflectionFirstLayersFanSpeedGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionFirstLayersFanSpeedGetter.Invoke");
}

internal sealed class PlasticReflectionRetractionLengthOnTravelGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionRetractionLengthOnTravelGetter.Invoke");
}

internal sealed class PlasticReflectionRetractionLengthOnToolChangeGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionRetractionLengthOnToolChangeGetter.Invoke");
}

internal sealed class PlasticReflectionExtrusionSpeedGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionExtrusionSpeedGetter.Invoke");
}

internal sealed class PlasticReflectionExtraLengthGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionExtraLengthGetter.Invoke");
}

internal sealed class PlasticReflectionExtraLengthOnToolChangeGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionExtraLengthOnToolChangeGetter.Invoke");
}

internal sealed class PlasticReflectionRetractionSpeedGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("PlasticReflectionRetractionSpeedGetter.Invoke");
}

internal sealed class FiberReflectionExtrusionSpeedGetter
{
    public int Invoke(object source) => throw HiddenMember.Of("FiberReflectionExtrusionSpeedGetter.Invoke");
}

internal sealed class FiberReflectionZHopGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionZHopGetter.Invoke");
}

internal sealed class FiberReflectionZHopPauseAdhesionGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionZHopPauseAdhesionGetter.Invoke");
}

internal sealed class FiberReflectionFinishIroningDistanceGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionFinishIroningDistanceGetter.Invoke");
}

internal sealed class FiberReflectionLinearDensityGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionLinearDensityGetter.Invoke");
}

internal sealed class FiberReflectionCostPerSpoolGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionCostPerSpoolGetter.Invoke");
}

internal sealed class FiberReflectionSpoolLengthGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionSpoolLengthGetter.Invoke");
}

internal sealed class FiberReflectionPrimingLineHeightGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("FiberReflectionPrimingLineHeightGetter.Invoke");
}

internal sealed class PlasticReflectionDensityGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionDensityGetter.Invoke");
}

internal sealed class PlasticReflectionCostPerSpoolGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionCostPerSpoolGetter.Invoke");
}

internal sealed class PlasticReflectionSpoolWeightGetter
{
    public double Invoke(object source) => throw HiddenMember.Of("PlasticReflectionSpoolWeightGetter.Invoke");
}

internal static class PlasticNameFallback
{
    public static string Get(object source) => throw HiddenMember.Of("PlasticNameFallback.Get");
}

internal static class PlasticTypeFallback
{
    public static string Get(object source) => throw HiddenMember.Of("PlasticTypeFallback.Get");
}

internal static class PlasticManufacturerFallback
{
    public static string Get(object source) => throw HiddenMember.Of("PlasticManufacturerFallback.Get");
}

internal static class PlasticColorFallback
{
    public static string Get(object source) => throw HiddenMember.Of("PlasticColorFallback.Get");
}

internal static class PlasticFilamentDiameterFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticFilamentDiameterFallback.Get");
}

internal static class PlasticExtrusionMultiplierFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticExtrusionMultiplierFallback.Get");
}

internal static class PlasticTemperaturePrintFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticTemperaturePrintFallback.Get");
}

internal static class PlasticTemperatureOnFLsFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticTemperatureOnFLsFallback.Get");
}

internal static class PlasticTemperatureWaitFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticTemperatureWaitFallback.Get");
}

internal static class PlasticEnablePreheatFallback
{
    public static bool Get(object source) => throw HiddenMember.Of("PlasticEnablePreheatFallback.Get");
}

internal static class PlasticTemperaturePreheatFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticTemperaturePreheatFallback.Get");
}

internal static class PlasticBedTemperatureFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticBedTemperatureFallback.Get");
}

internal static class PlasticChamberTemperatureFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticChamberTemperatureFallback.Get");
}

internal static class PlasticBedTemperatureOnFLsFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticBedTemperatureOnFLsFallback.Get");
}

internal static class PlasticFirstLayersHeightFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticFirstLayersHeightFallback.Get");
}

internal static class PlasticRetractionSpeedFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticRetractionSpeedFallback.Get");
}

internal static class PlasticRetractionLengthOnTravelFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticRetractionLengthOnTravelFallback.Get");
}

internal static class PlasticRetractionLengthOnToolChangeFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticRetractionLengthOnToolChangeFallback.Get");
}

internal static class PlasticRetractMinimumTravelNoCrossingFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticRetractMinimumTravelNoCrossingFallback.Get");
}

internal static class PlasticRetractMinimumTravelOnCrossingFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticRetractMinimumTravelOnCrossingFallback.Get");
}

internal static class PlasticCoastAtEndLengthFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticCoastAtEndLengthFallback.Get");
}

internal static class PlasticRetractBeforeWipePercentFallback
{
    public static double? Get(object source) => throw HiddenMember.Of("PlasticRetractBeforeWipePercentFallback.Get");
}

internal static class PlasticWipeNozzleLengthFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticWipeNozzleLengthFallback.Get");
}

internal static class PlasticExtrusionSpeedPFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticExtrusionSpeedPFallback.Get");
}

internal static class PlasticExtraLengthPFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticExtraLengthPFallback.Get");
}

internal static class PlasticExtraLengthPOnToolChangeFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticExtraLengthPOnToolChangeFallback.Get");
}

internal static class PlasticZHopPFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticZHopPFallback.Get");
}

internal static class PlasticEnablePrintCoolingFallback
{
    public static bool Get(object source) => throw HiddenMember.Of("PlasticEnablePrintCoolingFallback.Get");
}

internal static class PlasticFirstLayersFanHeightFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticFirstLayersFanHeightFallback.Get");
}

internal static class PlasticFirstLayersFanSpeedFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticFirstLayersFanSpeedFallback.Get");
}

internal static class PlasticRegularFanSpeedFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticRegularFanSpeedFallback.Get");
}

internal static class PlasticMaximumFanSpeedFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticMaximumFanSpeedFallback.Get");
}

internal static class PlasticEnableSlowDownAtShortPrintTimeLayerFallback
{
    public static bool Get(object source) => throw HiddenMember.Of("PlasticEnableSlowDownAtShortPrintTimeLayerFallback.Get");
}

internal static class PlasticLayerTimeForMaxCoolingFallback
{
    public static int Get(object source) => throw HiddenMember.Of("PlasticLayerTimeForMaxCoolingFallback.Get");
}

internal static class PlasticMinPrintSpeedForSlowDownFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticMinPrintSpeedForSlowDownFallback.Get");
}

internal static class PlasticDensityFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticDensityFallback.Get");
}

internal static class PlasticCostPerSpoolFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticCostPerSpoolFallback.Get");
}

internal static class PlasticSpoolWeightFallback
{
    public static double Get(object source) => throw HiddenMember.Of("PlasticSpoolWeightFallback.Get");
}
