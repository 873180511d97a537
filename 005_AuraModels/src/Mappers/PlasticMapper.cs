using Aura.Models.DTO.Settings;
using Aura.Models.Entities;
using Aura.Models.Limits;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// Maps between a full <see cref="Plastic"/> DB entity and the full
    /// <see cref="PlasticDTO"/> — including all per-profile override columns.
    /// No overrides are dropped in either direction.
    /// </summary>
    public class PlasticMapper
    {
        /// <summary>
        /// The profile, layer profile, printing and cooling link ids are always null, because a
        /// bare Plastic entity has none of them.
        /// </summary>
        public virtual PlasticDTO Map(Plastic plastic)
        {
            // Every setting is copied together with its Over companion; a field added on one side
            // must be added here and in the reverse map.
            return new PlasticDTO(
                Id:                plastic.Id,
                ProfileDtoId:      null,
                LayerProfileDtoId: null,
                PrintingDtoId:     null,
                CoolingDtoId:      null,
                Edition:                      plastic.Edition,
                Name:                          plastic.Name,
                NameOver:                      plastic.NameOver,
                PlasticType:                   plastic.PlasticType,
                PlasticTypeOver:               plastic.PlasticTypeOver,
                Manufacturer:                  plastic.Manufacturer,
                ManufacturerOver:              plastic.ManufacturerOver,
                Color:                         plastic.Color,
                ColorOver:                     plastic.ColorOver,
                FilamentDiameter:              plastic.FilamentDiameter,
                FilamentDiameterOver:          plastic.FilamentDiameterOver,
                ExtrusionMultiplierP:          plastic.ExtrusionMultiplierP,
                ExtrusionMultiplierPOver:      plastic.ExtrusionMultiplierPOver,
                TemperaturePrint:              plastic.TemperaturePrint,
                TemperaturePrintOver:          plastic.TemperaturePrintOver,
                TemperatureOnFLs:              plastic.TemperatureOnFLs,
                TemperatureOnFLsOver:          plastic.TemperatureOnFLsOver,
                TemperatureWait:               plastic.TemperatureWait,
                TemperatureWaitOver:           plastic.TemperatureWaitOver,
                EnablePreheat:                 plastic.EnablePreheat,
                EnablePreheatOver:             plastic.EnablePreheatOver,
                TemperaturePreheat:            plastic.TemperaturePreheat,
                TemperaturePreheatOver:        plastic.TemperaturePreheatOver,
                BedTemperature:                plastic.BedTemperature,
                BedTemperatureOver:            plastic.BedTemperatureOver,
                ChamberTemperature:            plastic.ChamberTemperature,
                ChamberTemperatureOver:        plastic.ChamberTemperatureOver,
                BedTemperatureOnFLs:           plastic.BedTemperatureOnFLs,
                BedTemperatureOnFLsOver:       plastic.BedTemperatureOnFLsOver,
                FirstLayersHeight:             plastic.FirstLayersHeight,
                FirstLayersHeightOver:         plastic.FirstLayersHeightOver,
                RetractionSpeed:               plastic.RetractionSpeed,
                RetractionSpeedOver:           plastic.RetractionSpeedOver,
                RetractionLengthOnTravel:      plastic.RetractionLengthOnTravel,
                RetractionLengthOnTravelOver:  plastic.RetractionLengthOnTravelOver,
                RetractionLengthOnToolChange:  plastic.RetractionLengthOnToolChange,
                RetractionLengthOnToolChangeOver: plastic.RetractionLengthOnToolChangeOver,
                RetractMinimumTravelNoCrossing:       plastic.RetractMinimumTravelNoCrossing,
                RetractMinimumTravelNoCrossingOver:   plastic.RetractMinimumTravelNoCrossingOver,
                RetractMinimumTravelOnCrossing:       plastic.RetractMinimumTravelOnCrossing,
                RetractMinimumTravelOnCrossingOver:   plastic.RetractMinimumTravelOnCrossingOver,
                CoastAtEndLength:              plastic.CoastAtEndLength,
                CoastAtEndLengthOver:          plastic.CoastAtEndLengthOver,
                WipeNozzleLength:              plastic.WipeNozzleLength,
                WipeNozzleLengthOver:          plastic.WipeNozzleLengthOver,
                ExtrusionSpeedP:               plastic.ExtrusionSpeedP,
                ExtrusionSpeedPOver:           plastic.ExtrusionSpeedPOver,
                ExtraLengthP:                  plastic.ExtraLengthP,
                ExtraLengthPOver:              plastic.ExtraLengthPOver,
                ExtraLengthPOnToolChange:      plastic.ExtraLengthPOnToolChange,
                ExtraLengthPOnToolChangeOver:  plastic.ExtraLengthPOnToolChangeOver,
                ZhopP:                         plastic.ZhopP,
                ZhopPOver:                     plastic.ZhopPOver,
                EnablePrintCooling:            plastic.EnablePrintCooling,
                EnablePrintCoolingOver:        plastic.EnablePrintCoolingOver,
                FirstLayersFanHeight:          plastic.FirstLayersFanHeight,
                FirstLayersFanHeightOver:      plastic.FirstLayersFanHeightOver,
                FirstLayersFanSpeed:           plastic.FirstLayersFanSpeed,
                FirstLayersFanSpeedOver:       plastic.FirstLayersFanSpeedOver,
                RegularFanSpeed:               plastic.RegularFanSpeed,
                RegularFanSpeedOver:           plastic.RegularFanSpeedOver,
                MaximumFanSpeed:               plastic.MaximumFanSpeed,
                MaximumFanSpeedOver:           plastic.MaximumFanSpeedOver,
                LayerTimeForMaxCooling:        plastic.LayerTimeForMaxCooling,
                LayerTimeForMaxCoolingOver:    plastic.LayerTimeForMaxCoolingOver,
                EnableSlowDownAtShortPrintTimeLayer:          plastic.EnableSlowDownAtShortPrintTimeLayer,
                EnableSlowDownAtShortPrintTimeLayerOver:      plastic.EnableSlowDownAtShortPrintTimeLayerOver,
                MinPrintSpeedForSlowDownAtShortPrintTimeLayer:     plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver: plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
                Density:                       plastic.Density,
                DensityOver:                   plastic.DensityOver,
                CostPerSpool:                  plastic.CostPerSpool,
                CostPerSpoolOver:              plastic.CostPerSpoolOver,
                SpoolWeight:                   plastic.SpoolWeight,
                SpoolWeightOver:               plastic.SpoolWeightOver,
                Description:                   plastic.Description,
                DescriptionOver:               plastic.DescriptionOver,
                Version:                       plastic.Version,
                IsBelmetoApproved:          plastic.IsBelmetoApproved)
            {
                // Generic per-plastic extras populated directly
                RetractBeforeWipePercent = plastic.RetractBeforeWipePercent,
                MaxVolumetricSpeed       = plastic.MaxVolumetricSpeed,
                MaxVolumetricSpeedOver   = plastic.MaxVolumetricSpeedOver
            };
        }

        /// <summary>
        /// MaxVolumetricSpeed is always checked, and its override only when one is present, before
        /// any entity is built. An invalid value throws and nothing is returned.
        /// </summary>
        public virtual Plastic Map(PlasticDTO dto)
        {
            PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeed, nameof(dto.MaxVolumetricSpeed));
            if (dto.MaxVolumetricSpeedOver.HasValue)
                PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeedOver.Value, nameof(dto.MaxVolumetricSpeedOver));

            // Named arguments keep this order-independent, but the DTO spells ZHopP while the DTO
            // constructor above takes ZhopP, so the two directions cannot be matched purely by
            // name.
            return new Plastic(
                Id:                    dto.Id,
                Edition:               dto.Edition,
                IsBelmetoApproved:  dto.IsBelmetoApproved,
                Version:               dto.Version,
                Name:                  dto.Name,
                NameOver:              dto.NameOver,
                PlasticType:           dto.PlasticType,
                PlasticTypeOver:       dto.PlasticTypeOver,
                Manufacturer:          dto.Manufacturer,
                ManufacturerOver:      dto.ManufacturerOver,
                Color:                 dto.Color,
                ColorOver:             dto.ColorOver,
                FilamentDiameter:      dto.FilamentDiameter,
                FilamentDiameterOver:  dto.FilamentDiameterOver,
                ExtrusionMultiplierP:  dto.ExtrusionMultiplierP,
                ExtrusionMultiplierPOver: dto.ExtrusionMultiplierPOver,
                TemperaturePrint:      dto.TemperaturePrint,
                TemperaturePrintOver:  dto.TemperaturePrintOver,
                TemperatureOnFLs:      dto.TemperatureOnFLs,
                TemperatureOnFLsOver:  dto.TemperatureOnFLsOver,
                TemperatureWait:       dto.TemperatureWait,
                TemperatureWaitOver:   dto.TemperatureWaitOver,
                EnablePreheat:         dto.EnablePreheat,
                EnablePreheatOver:     dto.EnablePreheatOver,
                TemperaturePreheat:    dto.TemperaturePreheat,
                TemperaturePreheatOver: dto.TemperaturePreheatOver,
                BedTemperature:        dto.BedTemperature,
                BedTemperatureOver:    dto.BedTemperatureOver,
                ChamberTemperature:    dto.ChamberTemperature,
                ChamberTemperatureOver: dto.ChamberTemperatureOver,
                BedTemperatureOnFLs:   dto.BedTemperatureOnFLs,
                BedTemperatureOnFLsOver: dto.BedTemperatureOnFLsOver,
                FirstLayersHeight:     dto.FirstLayersHeight,
                FirstLayersHeightOver: dto.FirstLayersHeightOver,
                RetractionSpeed:       dto.RetractionSpeed,
                RetractionSpeedOver:   dto.RetractionSpeedOver,
                RetractionLengthOnTravel: dto.RetractionLengthOnTravel,
                RetractionLengthOnTravelOver: dto.RetractionLengthOnTravelOver,
                RetractionLengthOnToolChange: dto.RetractionLengthOnToolChange,
                RetractionLengthOnToolChangeOver: dto.RetractionLengthOnToolChangeOver,
                RetractMinimumTravelNoCrossing: dto.RetractMinimumTravelNoCrossing,
                RetractMinimumTravelNoCrossingOver: dto.RetractMinimumTravelNoCrossingOver,
                RetractMinimumTravelOnCrossing: dto.RetractMinimumTravelOnCrossing,
                RetractMinimumTravelOnCrossingOver: dto.RetractMinimumTravelOnCrossingOver,
                CoastAtEndLength:          dto.CoastAtEndLength,
                CoastAtEndLengthOver:      dto.CoastAtEndLengthOver,
                WipeNozzleLength:          dto.WipeNozzleLength,
                WipeNozzleLengthOver:      dto.WipeNozzleLengthOver,
                ExtrusionSpeedP:           dto.ExtrusionSpeedP,
                ExtrusionSpeedPOver:       dto.ExtrusionSpeedPOver,
                ExtraLengthP:              dto.ExtraLengthP,
                ExtraLengthPOver:          dto.ExtraLengthPOver,
                ExtraLengthPOnToolChange:  dto.ExtraLengthPOnToolChange,
                ExtraLengthPOnToolChangeOver: dto.ExtraLengthPOnToolChangeOver,
                ZHopP:                     dto.ZHopP,
                ZHopPOver:                 dto.ZHopPOver,
                EnablePrintCooling:        dto.EnablePrintCooling,
                EnablePrintCoolingOver:    dto.EnablePrintCoolingOver,
                FirstLayersFanHeight:      dto.FirstLayersFanHeight,
                FirstLayersFanHeightOver:  dto.FirstLayersFanHeightOver,
                FirstLayersFanSpeed:       dto.FirstLayersFanSpeed,
                FirstLayersFanSpeedOver:   dto.FirstLayersFanSpeedOver,
                RegularFanSpeed:           dto.RegularFanSpeed,
                RegularFanSpeedOver:       dto.RegularFanSpeedOver,
                MaximumFanSpeed:           dto.MaximumFanSpeed,
                MaximumFanSpeedOver:       dto.MaximumFanSpeedOver,
                LayerTimeForMaxCooling:        dto.LayerTimeForMaxCooling,
                LayerTimeForMaxCoolingOver:    dto.LayerTimeForMaxCoolingOver,
                EnableSlowDownAtShortPrintTimeLayer:      dto.EnableSlowDownAtShortPrintTimeLayer,
                EnableSlowDownAtShortPrintTimeLayerOver:  dto.EnableSlowDownAtShortPrintTimeLayerOver,
                MinPrintSpeedForSlowDownAtShortPrintTimeLayer:     dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver: dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
                Density:                   dto.Density,
                DensityOver:               dto.DensityOver,
                CostPerSpool:              dto.CostPerSpool,
                CostPerSpoolOver:          dto.CostPerSpoolOver,
                SpoolWeight:               dto.SpoolWeight,
                SpoolWeightOver:           dto.SpoolWeightOver,
                Description:               dto.Description,
                DescriptionOver:           dto.DescriptionOver)
            {
                // Generic per-plastic extras map directly
                RetractBeforeWipePercent = dto.RetractBeforeWipePercent,
                MaxVolumetricSpeed       = dto.MaxVolumetricSpeed,
                MaxVolumetricSpeedOver   = dto.MaxVolumetricSpeedOver
            };
        }
    }
}
