/*
 * Converts a plastic material setting between its entity and its DTO. Each value and its Over
 * counterpart move by position. RetractBeforeWipePercent, MaxVolumetricSpeed and
 * MaxVolumetricSpeedOver are set in object initializers, because neither constructor takes them.
 * Only the DTO-to-entity direction checks anything: both volumetric speed values go through
 * PlasticLimits before the entity is built, while the entity-to-DTO direction copies without any
 * checks.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// Has no fields and both of its methods are virtual, so a derived mapper can override one
    /// direction and keep the other.
    /// </summary>
    public class PlasticMapper
    {
        /// <summary>
        /// Reads the entity as it stands, and no limits are applied on the way out. An entity
        /// holding a volumetric speed outside the limits therefore still produces a DTO.
        /// </summary>
        public virtual PlasticDTO Map(Plastic plastic)
        {
            // OriginalApTemplateId travels by position right after ProjectId, and Version and the
            // approval flag come last. The entity constructor instead wants them right after
            // Edition, so each block must follow its own constructor's order. The entity's ZhopP
            // pair lines up with the DTO's ZHopP pair by position; the names differ only in case.
            var dto = new PlasticDTO(
                plastic.Id,
                plastic.CompanyId,
                plastic.UserId,
                plastic.ProjectId,
                plastic.OriginalApTemplateId,

                plastic.Edition,
                plastic.Name,
                plastic.NameOver,
                plastic.PlasticType,
                plastic.PlasticTypeOver,
                plastic.Manufacturer,
                plastic.ManufacturerOver,
                plastic.Color,
                plastic.ColorOver,
                plastic.FilamentDiameter,
                plastic.FilamentDiameterOver,
                plastic.ExtrusionMultiplierP,
                plastic.ExtrusionMultiplierPOver,
                plastic.TemperaturePrint,
                plastic.TemperaturePrintOver,
                plastic.TemperatureOnFLs,
                plastic.TemperatureOnFLsOver,
                plastic.TemperatureWait,
                plastic.TemperatureWaitOver,
                plastic.EnablePreheat,
                plastic.EnablePreheatOver,
                plastic.TemperaturePreheat,
                plastic.TemperaturePreheatOver,
                plastic.BedTemperature,
                plastic.BedTemperatureOver,
                plastic.ChamberTemperature,
                plastic.ChamberTemperatureOver,
                plastic.BedTemperatureOnFLs,
                plastic.BedTemperatureOnFLsOver,
                plastic.FirstLayersHeight,
                plastic.FirstLayersHeightOver,
                plastic.RetractionSpeed,
                plastic.RetractionSpeedOver,
                plastic.RetractionLengthOnTravel,
                plastic.RetractionLengthOnTravelOver,
                plastic.RetractionLengthOnToolChange,
                plastic.RetractionLengthOnToolChangeOver,
                plastic.RetractMinimumTravelNoCrossing,
                plastic.RetractMinimumTravelNoCrossingOver,
                plastic.RetractMinimumTravelOnCrossing,
                plastic.RetractMinimumTravelOnCrossingOver,
                plastic.CoastAtEndLength,
                plastic.CoastAtEndLengthOver,
                plastic.WipeNozzleLength,
                plastic.WipeNozzleLengthOver,
                plastic.ExtrusionSpeedP,
                plastic.ExtrusionSpeedPOver,
                plastic.ExtraLengthP,
                plastic.ExtraLengthPOver,
                plastic.ExtraLengthPOnToolChange,
                plastic.ExtraLengthPOnToolChangeOver,
                plastic.ZhopP,
                plastic.ZhopPOver,
                plastic.EnablePrintCooling,
                plastic.EnablePrintCoolingOver,
                plastic.FirstLayersFanHeight,
                plastic.FirstLayersFanHeightOver,
                plastic.FirstLayersFanSpeed,
                plastic.FirstLayersFanSpeedOver,
                plastic.RegularFanSpeed,
                plastic.RegularFanSpeedOver,
                plastic.MaximumFanSpeed,
                plastic.MaximumFanSpeedOver,
                plastic.LayerTimeForMaxCooling,
                plastic.LayerTimeForMaxCoolingOver,
                plastic.EnableSlowDownAtShortPrintTimeLayer,
                plastic.EnableSlowDownAtShortPrintTimeLayerOver,
                plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
                plastic.Density,
                plastic.DensityOver,
                plastic.CostPerSpool,
                plastic.CostPerSpoolOver,
                plastic.SpoolWeight,
                plastic.SpoolWeightOver,
                plastic.Description,
                plastic.DescriptionOver,
                plastic.Version,
                plastic.IsBelmetoApproved
            )
            {
                // These three properties are not parameters of the DTO constructor, so each is
                // copied here. Leaving one out would leave the DTO with that property's default
                // instead of the entity's value.
                RetractBeforeWipePercent = plastic.RetractBeforeWipePercent,
                MaxVolumetricSpeed = plastic.MaxVolumetricSpeed,
                MaxVolumetricSpeedOver = plastic.MaxVolumetricSpeedOver
            };

            return dto;
        }

        /// <summary>
        /// The checks run before any Plastic is constructed, and nameof passes each property's name
        /// so the two checks can be told apart.
        /// </summary>
        public virtual Plastic Map(PlasticDTO dto)
        {
            // Validate MaxVolumetricSpeed values
            PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeed, nameof(dto.MaxVolumetricSpeed));

            // The base value is always checked, and the Over value only when it is present. For
            // example, a DTO whose MaxVolumetricSpeedOver is null gets one check. With the Over
            // value set it gets two, the second labelled "MaxVolumetricSpeedOver".
            if (dto.MaxVolumetricSpeedOver.HasValue)
            {
                // .Value is read only inside the HasValue branch, so reading it cannot fail here.
                PlasticLimits.ValidateMaxVolumetricSpeed(dto.MaxVolumetricSpeedOver.Value, nameof(dto.MaxVolumetricSpeedOver));
            }

            // A null CompanyId becomes Guid.Empty, sourceType is FromDb on every call, and
            // originalApTemplateId is passed by name at the end. The DTO's ZHopP pair feeds the
            // constructor's slot for the entity's ZhopP pair by position.
            var plastic = new Plastic(
                dto.Id,
                dto.CompanyId.HasValue ? (Guid)dto.CompanyId : Guid.Empty,
                dto.UserId,
                dto.ProjectId,

                dto.Edition,
                dto.IsBelmetoApproved,
                dto.Version,

                dto.Name,
                dto.NameOver,
                dto.PlasticType,
                dto.PlasticTypeOver,
                dto.Manufacturer,
                dto.ManufacturerOver,
                dto.Color,
                dto.ColorOver,
                dto.FilamentDiameter,
                dto.FilamentDiameterOver,
                dto.ExtrusionMultiplierP,
                dto.ExtrusionMultiplierPOver,
                dto.TemperaturePrint,
                dto.TemperaturePrintOver,
                dto.TemperatureOnFLs,
                dto.TemperatureOnFLsOver,
                dto.TemperatureWait,
                dto.TemperatureWaitOver,
                dto.EnablePreheat,
                dto.EnablePreheatOver,
                dto.TemperaturePreheat,
                dto.TemperaturePreheatOver,
                dto.BedTemperature,
                dto.BedTemperatureOver,
                dto.ChamberTemperature,
                dto.ChamberTemperatureOver,
                dto.BedTemperatureOnFLs,
                dto.BedTemperatureOnFLsOver,
                dto.FirstLayersHeight,
                dto.FirstLayersHeightOver,
                dto.RetractionSpeed,
                dto.RetractionSpeedOver,
                dto.RetractionLengthOnTravel,
                dto.RetractionLengthOnTravelOver,
                dto.RetractionLengthOnToolChange,
                dto.RetractionLengthOnToolChangeOver,
                dto.RetractMinimumTravelNoCrossing,
                dto.RetractMinimumTravelNoCrossingOver,
                dto.RetractMinimumTravelOnCrossing,
                dto.RetractMinimumTravelOnCrossingOver,
                dto.CoastAtEndLength,
                dto.CoastAtEndLengthOver,
                dto.WipeNozzleLength,
                dto.WipeNozzleLengthOver,
                dto.ExtrusionSpeedP,
                dto.ExtrusionSpeedPOver,
                dto.ExtraLengthP,
                dto.ExtraLengthPOver,
                dto.ExtraLengthPOnToolChange,
                dto.ExtraLengthPOnToolChangeOver,
                dto.ZHopP,
                dto.ZHopPOver,
                dto.EnablePrintCooling,
                dto.EnablePrintCoolingOver,
                dto.FirstLayersFanHeight,
                dto.FirstLayersFanHeightOver,
                dto.FirstLayersFanSpeed,
                dto.FirstLayersFanSpeedOver,
                dto.RegularFanSpeed,
                dto.RegularFanSpeedOver,
                dto.MaximumFanSpeed,
                dto.MaximumFanSpeedOver,
                dto.LayerTimeForMaxCooling,
                dto.LayerTimeForMaxCoolingOver,
                dto.EnableSlowDownAtShortPrintTimeLayer,
                dto.EnableSlowDownAtShortPrintTimeLayerOver,
                dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayer,
                dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
                dto.Density,
                dto.DensityOver,
                dto.CostPerSpool,
                dto.CostPerSpoolOver,
                dto.SpoolWeight,
                dto.SpoolWeightOver,
                dto.Description,
                dto.DescriptionOver,
                sourceType: Plastic.PlasticSourceType.FromDb,
                originalApTemplateId: dto.OriginalApTemplateId
            )
            {
                // Assigned after the constructor has run, so the constructor itself never sees
                // these three DTO values. The volumetric speed values stored here are the same
                // ones that were checked at the top of the method.
                RetractBeforeWipePercent = dto.RetractBeforeWipePercent,
                MaxVolumetricSpeed = dto.MaxVolumetricSpeed,
                MaxVolumetricSpeedOver = dto.MaxVolumetricSpeedOver
            };

            // Each call returns a new entity; none is cached.
            return plastic;
        }
    }
}
