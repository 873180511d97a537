/*
 * Carries one filament profile as an immutable positional record: identity and ownership keys (Id
 * plus optional company, user, project and template ids), an Edition from the imported enums
 * namespace, the paired base and override print settings, and a Version with an approval flag.
 * Nothing here combines a base value with its override, so code that uses the profile reads both
 * members and decides. Three settings sit outside the constructor as init-only properties. Callers
 * set them in an object initializer or a with-expression, and the generated Deconstruct does not
 * return them.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// Each setting comes as a pair: a base value and a nullable "Over" value for the user override.
/// The nullable booleans, such as EnablePreheatOver, have three states, and false is an override
/// just as true is. Because this is a record, equality compares every member, so two copies
/// differing only in Version or IsBelmetoApproved are not equal.
/// </summary>
public record PlasticDTO(Guid Id,
                         Guid? CompanyId,
                         Guid? UserId,
                         Guid? ProjectId,
                         Guid? OriginalApTemplateId,
                         Edition Edition,

                         string Name,
                         string? NameOver,

                         string PlasticType,
                         string? PlasticTypeOver,

                         string Manufacturer,
                         string? ManufacturerOver,

                         string Color,
                         string? ColorOver,

                         double FilamentDiameter,
                         double? FilamentDiameterOver,

                         double ExtrusionMultiplierP,
                         double? ExtrusionMultiplierPOver,

                         int TemperaturePrint,
                         int? TemperaturePrintOver,

                         int TemperatureOnFLs,
                         int? TemperatureOnFLsOver,

                         int TemperatureWait,
                         int? TemperatureWaitOver,

                         bool EnablePreheat,
                         bool? EnablePreheatOver,

                         int TemperaturePreheat,
                         int? TemperaturePreheatOver,

                         int BedTemperature,
                         int? BedTemperatureOver,

                         int ChamberTemperature,
                         int? ChamberTemperatureOver,

                         int BedTemperatureOnFLs,
                         int? BedTemperatureOnFLsOver,

                         double FirstLayersHeight,
                         double? FirstLayersHeightOver,

                         int RetractionSpeed,
                         int? RetractionSpeedOver,

                         double RetractionLengthOnTravel,
                         double? RetractionLengthOnTravelOver,

                         double RetractionLengthOnToolChange,
                         double? RetractionLengthOnToolChangeOver,

                         double RetractMinimumTravelNoCrossing,
                         double? RetractMinimumTravelNoCrossingOver,

                         double RetractMinimumTravelOnCrossing,
                         double? RetractMinimumTravelOnCrossingOver,

                         double CoastAtEndLength,
                         double? CoastAtEndLengthOver,

                         double WipeNozzleLength,
                         double? WipeNozzleLengthOver,

                         int ExtrusionSpeedP,
                         int? ExtrusionSpeedPOver,

                         double ExtraLengthP,
                         double? ExtraLengthPOver,

                         double ExtraLengthPOnToolChange,
                         double? ExtraLengthPOnToolChangeOver,

                         double ZHopP,
                         double? ZHopPOver,

                         bool EnablePrintCooling,
                         bool? EnablePrintCoolingOver,

                         double FirstLayersFanHeight,
                         double? FirstLayersFanHeightOver,

                         int FirstLayersFanSpeed,
                         int? FirstLayersFanSpeedOver,

                         int RegularFanSpeed,
                         int? RegularFanSpeedOver,

                         int MaximumFanSpeed,
                         int? MaximumFanSpeedOver,

                         int LayerTimeForMaxCooling,
                         int? LayerTimeForMaxCoolingOver,

                         bool EnableSlowDownAtShortPrintTimeLayer,
                         bool? EnableSlowDownAtShortPrintTimeLayerOver,

                         double MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                         double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,

                         double Density,
                         double? DensityOver,

                         double CostPerSpool,
                         double? CostPerSpoolOver,

                         double SpoolWeight,
                         double? SpoolWeightOver,

                         string Description,
                         string? DescriptionOver,

                         int Version,
                         bool IsBelmetoApproved
)
{
    // Unlike the other settings, this one has no separate override member and no default, so it
    // stays null unless an initializer or with-expression sets it. Being a declared property, it
    // still takes part in record equality and ToString, so two profiles differing only here
    // compare unequal.
    public double? RetractBeforeWipePercent { get; init; }

    // The 25 comes from the property initializer, which runs inside the positional constructor. So
    // new PlasticDTO(...) with no object initializer yields 25, while an initializer such as {
    // MaxVolumetricSpeed = 12 } replaces it. A with-expression goes through the copy constructor,
    // so it keeps the source's current value instead of resetting it to 25.
    public double MaxVolumetricSpeed { get; init; } = 25;
    // Unlike the base value beside it, this has no default, so a newly built profile carries no
    // override here until one is assigned. A value of 0 is a set value and is not the same as
    // null.
    public double? MaxVolumetricSpeedOver { get; init; }
}
