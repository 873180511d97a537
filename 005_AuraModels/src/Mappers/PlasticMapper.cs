/*
 * Converts plastic settings between the Plastic entity and PlasticDTO, carrying each setting
 * together with its Over companion in both directions. Entity to DTO always sets the company,
 * user, project and template fields to null. DTO to entity never reads those four, so they do not
 * survive a trip through the entity. Only the DTO-to-entity direction validates anything, and only
 * the maximum volumetric speed and its override; every other value is copied as given.
 * RetractBeforeWipePercent, MaxVolumetricSpeed and MaxVolumetricSpeedOver are assigned by object
 * initializer after construction in both directions.
 */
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
        /// There is no null check, so a null plastic throws NullReferenceException on the first
        /// property read. The DTO is built with named arguments, so their order does not matter,
        /// but each name must match a DTO constructor parameter. The entity's ZhopP and ZhopPOver
        /// are read into the DTO's ZHopP and ZHopPOver, since the two types spell the capital H
        /// differently. Id, Edition, Version and IsBelmetoApproved are copied unchanged, so a DTO
        /// produced here reports the entity's own version and approval flag. Nothing is validated
        /// in this direction, so the values are passed on exactly as stored.
        /// </summary>
        public virtual PlasticDTO Map(Plastic plastic)
        {
            // The four ownership and template arguments are null whatever the entity holds,
            // because nothing here reads ownership data from the entity. Every DTO returned by
            // this method therefore reports no company, user, project or template, and a caller
            // that needs them must supply them from elsewhere. The initializer below runs after
            // the constructor, so its three assignments replace whatever values the constructor
            // gave those properties.
            return new PlasticDTO(
                Id:                plastic.Id,
                CompanyId:         null,
                UserId:            null,
                ProjectId:         null,
                OriginalApTemplateId: null,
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
                ZHopP:                         plastic.ZhopP,
                ZHopPOver:                     plastic.ZhopPOver,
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
        /// Validation runs before the constructor, so a rejected speed throws before any Plastic
        /// exists. There is no null check, and a null dto throws NullReferenceException when the
        /// first validation call reads MaxVolumetricSpeed. The DTO's company, user, project and
        /// template fields are never read here. A DTO that came from the other Map therefore loses
        /// nothing the entity can hold, and extra ownership data on an incoming DTO is ignored
        /// rather than stored.
        /// </summary>
        public virtual Plastic Map(PlasticDTO dto)
        {
            // The base speed is checked on every call. Its label is "MaxVolumetricSpeed", because
            // nameof keeps only the final member name and drops the dto prefix.
            PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeed, nameof(dto.MaxVolumetricSpeed));
            // A null override skips its check, so an absent override is accepted as it is. An
            // override that has a value meets the same PlasticLimits rule as the base speed and is
            // labelled "MaxVolumetricSpeedOver". The other temperatures, speeds, lengths and their
            // overrides reach the entity here without any range check.
            if (dto.MaxVolumetricSpeedOver.HasValue)
                PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeedOver.Value, nameof(dto.MaxVolumetricSpeedOver));

            // Named arguments keep this order-independent, but the DTO spells ZHopP while the entity
            // constructor takes zhopP, so the two directions cannot be matched purely by name.
            return new Plastic(
                id:                    dto.Id,
                edition:               dto.Edition,
                isBelmetoApproved:  dto.IsBelmetoApproved,
                version:               dto.Version,
                name:                  dto.Name,
                nameOver:              dto.NameOver,
                plasticType:           dto.PlasticType,
                plasticTypeOver:       dto.PlasticTypeOver,
                manufacturer:          dto.Manufacturer,
                manufacturerOver:      dto.ManufacturerOver,
                color:                 dto.Color,
                colorOver:             dto.ColorOver,
                filamentDiameter:      dto.FilamentDiameter,
                filamentDiameterOver:  dto.FilamentDiameterOver,
                extrusionMultiplierP:  dto.ExtrusionMultiplierP,
                extrusionMultiplierPOver: dto.ExtrusionMultiplierPOver,
                temperaturePrint:      dto.TemperaturePrint,
                temperaturePrintOver:  dto.TemperaturePrintOver,
                temperatureOnFLs:      dto.TemperatureOnFLs,
                temperatureOnFLsOver:  dto.TemperatureOnFLsOver,
                temperatureWait:       dto.TemperatureWait,
                temperatureWaitOver:   dto.TemperatureWaitOver,
                enablePreheat:         dto.EnablePreheat,
                enablePreheatOver:     dto.EnablePreheatOver,
                temperaturePreheat:    dto.TemperaturePreheat,
                temperaturePreheatOver: dto.TemperaturePreheatOver,
                bedTemperature:        dto.BedTemperature,
                bedTemperatureOver:    dto.BedTemperatureOver,
                chamberTemperature:    dto.ChamberTemperature,
                chamberTemperatureOver: dto.ChamberTemperatureOver,
                bedTemperatureOnFLs:   dto.BedTemperatureOnFLs,
                bedTemperatureOnFLsOver: dto.BedTemperatureOnFLsOver,
                firstLayersHeight:     dto.FirstLayersHeight,
                firstLayersHeightOver: dto.FirstLayersHeightOver,
                retractionSpeed:       dto.RetractionSpeed,
                retractionSpeedOver:   dto.RetractionSpeedOver,
                retractionLengthOnTravel: dto.RetractionLengthOnTravel,
                retractionLengthOnTravelOver: dto.RetractionLengthOnTravelOver,
                retractionLengthOnToolChange: dto.RetractionLengthOnToolChange,
                retractionLengthOnToolChangeOver: dto.RetractionLengthOnToolChangeOver,
                retractMinimumTravelNoCrossing: dto.RetractMinimumTravelNoCrossing,
                retractMinimumTravelNoCrossingOver: dto.RetractMinimumTravelNoCrossingOver,
                retractMinimumTravelOnCrossing: dto.RetractMinimumTravelOnCrossing,
                retractMinimumTravelOnCrossingOver: dto.RetractMinimumTravelOnCrossingOver,
                coastAtEndLength:          dto.CoastAtEndLength,
                coastAtEndLengthOver:      dto.CoastAtEndLengthOver,
                wipeNozzleLength:          dto.WipeNozzleLength,
                wipeNozzleLengthOver:      dto.WipeNozzleLengthOver,
                extrusionSpeedP:           dto.ExtrusionSpeedP,
                extrusionSpeedPOver:       dto.ExtrusionSpeedPOver,
                extraLengthP:              dto.ExtraLengthP,
                extraLengthPOver:          dto.ExtraLengthPOver,
                extraLengthPOnToolChange:  dto.ExtraLengthPOnToolChange,
                extraLengthPOnToolChangeOver: dto.ExtraLengthPOnToolChangeOver,
                zhopP:                     dto.ZHopP,
                zhopPOver:                 dto.ZHopPOver,
                enablePrintCooling:        dto.EnablePrintCooling,
                enablePrintCoolingOver:    dto.EnablePrintCoolingOver,
                firstLayersFanHeight:      dto.FirstLayersFanHeight,
                firstLayersFanHeightOver:  dto.FirstLayersFanHeightOver,
                firstLayersFanSpeed:       dto.FirstLayersFanSpeed,
                firstLayersFanSpeedOver:   dto.FirstLayersFanSpeedOver,
                regularFanSpeed:           dto.RegularFanSpeed,
                regularFanSpeedOver:       dto.RegularFanSpeedOver,
                maximumFanSpeed:           dto.MaximumFanSpeed,
                maximumFanSpeedOver:       dto.MaximumFanSpeedOver,
                layerTimeForMaxCooling:        dto.LayerTimeForMaxCooling,
                layerTimeForMaxCoolingOver:    dto.LayerTimeForMaxCoolingOver,
                enableSlowDownAtShortPrintTimeLayer:      dto.EnableSlowDownAtShortPrintTimeLayer,
                enableSlowDownAtShortPrintTimeLayerOver:  dto.EnableSlowDownAtShortPrintTimeLayerOver,
                minPrintSpeedForSlowDownAtShortPrintTimeLayer:     dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                minPrintSpeedForSlowDownAtShortPrintTimeLayerOver: dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
                density:                   dto.Density,
                densityOver:               dto.DensityOver,
                costPerSpool:              dto.CostPerSpool,
                costPerSpoolOver:          dto.CostPerSpoolOver,
                spoolWeight:               dto.SpoolWeight,
                spoolWeightOver:           dto.SpoolWeightOver,
                description:               dto.Description,
                descriptionOver:           dto.DescriptionOver)
            {
                // Generic per-plastic extras map directly
                RetractBeforeWipePercent = dto.RetractBeforeWipePercent,
                MaxVolumetricSpeed       = dto.MaxVolumetricSpeed,
                MaxVolumetricSpeedOver   = dto.MaxVolumetricSpeedOver
            };
        }
    }
}
