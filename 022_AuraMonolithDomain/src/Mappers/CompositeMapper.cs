/*
 * Converts a composite setting between its domain entity and its settings DTO, with one method for
 * each direction. Each setting travels as a pair, the value and its matching Over counterpart, and
 * both are copied unchanged. Both directions pass their arguments by position, so each block must
 * follow the parameter order of the constructor it calls. The two constructors order their leading
 * arguments differently, which is why the two blocks are not mirror images. The entity-to-DTO
 * direction only copies values, while the DTO-to-entity direction also fills in a missing company
 * id and marks the result as coming from the database.
 */
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// Has no fields, so one instance can serve every caller. Both methods are virtual, so a
    /// derived mapper can replace either direction without touching the other.
    /// </summary>
    public class CompositeMapper
    {
        /// <summary>
        /// Reads every property of the entity as it stands, with no checks and no defaults. A null
        /// composite fails on the first property read, before any DTO is built.
        /// </summary>
        public virtual CompositeDTO Map(Composite composite)
        {
            // The arguments are positional, so swapping two neighbouring arguments of the same
            // type would still compile but would silently move one setting's value into another.
            // OriginalApTemplateId sits fifth here, right after ProjectId, while the reverse
            // direction passes it by name at the very end. A setting added to both types needs its
            // pair inserted at the matching position in both blocks.
            var dto = new CompositeDTO(
                composite.Id,
                composite.CompanyId,
                composite.UserId,
                composite.ProjectId,
                composite.OriginalApTemplateId,
                composite.Edition,
                composite.Name,
                composite.NameOver,
                composite.FiberName,
                composite.FiberNameOver,
                composite.FiberType,
                composite.FiberTypeOver,
                composite.FiberManufacturer,
                composite.FiberManufacturerOver,
                composite.PlasticName,
                composite.PlasticNameOver,
                composite.PlasticType,
                composite.PlasticTypeOver,
                composite.PlasticManufacturer,
                composite.PlasticManufacturerOver,
                composite.Color,
                composite.ColorOver,
                composite.FiberDiameter,
                composite.FiberDiameterOver,
                composite.PlasticDiameter,
                composite.PlasticDiameterOver,
                composite.ExtrusionMultiplierP,
                composite.ExtrusionMultiplierPOver,
                composite.TemperaturePrint,
                composite.TemperaturePrintOver,
                composite.EnablePreheat,
                composite.EnablePreheatOver,
                composite.TemperaturePreheat,
                composite.TemperaturePreheatOver,
                composite.BedTemperature,
                composite.BedTemperatureOver,
                composite.ChamberTemperature,
                composite.ChamberTemperatureOver,
                composite.TemperatureWait,
                composite.TemperatureWaitOver,
                composite.FirstLayersHeight,
                composite.FirstLayersHeightOver,
                composite.TemperatureOnFLs,
                composite.TemperatureOnFLsOver,
                composite.BedTemperatureOnFLs,
                composite.BedTemperatureOnFLsOver,
                composite.EnablePrintCooling,
                composite.EnablePrintCoolingOver,
                composite.RegularFanSpeed,
                composite.RegularFanSpeedOver,
                composite.FirstLayersFanHeight,
                composite.FirstLayersFanHeightOver,
                composite.FirstLayersFanSpeed,
                composite.FirstLayersFanSpeedOver,
                composite.RetractionLengthOnTravel,
                composite.RetractionLengthOnTravelOver,
                composite.RetractionLengthOnToolChange,
                composite.RetractionLengthOnToolChangeOver,
                composite.ExtrusionSpeedP,
                composite.ExtrusionSpeedPOver,
                composite.ExtraLengthP,
                composite.ExtraLengthPOver,
                composite.ExtraLengthPOnToolChange,
                composite.ExtraLengthPOnToolChangeOver,
                composite.RetractionSpeed,
                composite.RetractionSpeedOver,
                composite.ExtrusionSpeedF,
                composite.ExtrusionSpeedFOver,
                composite.ZHopF,
                composite.ZHopFOver,
                composite.ZHopFPauseAdhesion,
                composite.ZHopFPauseAdhesionOver,
                composite.FinishIroningDistance,
                composite.FinishIroningDistanceOver,
                composite.LinearDensity,
                composite.LinearDensityOver,
                composite.CostPerSpool,
                composite.CostPerSpoolOver,
                composite.FiberSpoolLength,
                composite.FiberSpoolLengthOver,
                composite.PrimingLineHeight,
                composite.PrimingLineHeightOver,
                composite.PlasticDensity,
                composite.PlasticDensityOver,
                composite.PlasticCostPerSpool,
                composite.PlasticCostPerSpoolOver,
                composite.PlasticSpoolWeight,
                composite.PlasticSpoolWeightOver,
                composite.Description,
                composite.DescriptionOver,
                composite.Version,
                composite.IsBelmetoApproved
            );

            // Version and IsBelmetoApproved are passed last here, whereas the Composite
            // constructor takes them right after Edition.
            return dto;
        }

        /// <summary>
        /// Rebuilds an entity from a DTO. When the DTO has no CompanyId, Guid.Empty is used in its
        /// place, because casting a null Guid? to Guid would throw. For example, a DTO with
        /// CompanyId null yields an entity whose CompanyId is Guid.Empty, and every other field is
        /// copied as given.
        /// </summary>
        public virtual Composite Map(CompositeDTO dto)
        {
            // The entity constructor takes Edition, the approval flag and Version as a group ahead
            // of the Name pair, in that order. Every mapped DTO gets the source type FromDb,
            // whatever its origin. OriginalApTemplateId is passed by name after that positional
            // source argument.
            var composite = new Composite(
                dto.Id,
                dto.CompanyId.HasValue ? (Guid)dto.CompanyId : Guid.Empty,
                dto.UserId,
                dto.ProjectId,

                dto.Edition,
                dto.IsBelmetoApproved,
                dto.Version,

                dto.Name,
                dto.NameOver,
                dto.FiberName,
                dto.FiberNameOver,
                dto.FiberType,
                dto.FiberTypeOver,
                dto.FiberManufacturer,
                dto.FiberManufacturerOver,
                dto.PlasticName,
                dto.PlasticNameOver,
                dto.PlasticType,
                dto.PlasticTypeOver,
                dto.PlasticManufacturer,
                dto.PlasticManufacturerOver,
                dto.Color,
                dto.ColorOver,
                dto.FiberDiameter,
                dto.FiberDiameterOver,
                dto.PlasticDiameter,
                dto.PlasticDiameterOver,
                dto.ExtrusionMultiplierP,
                dto.ExtrusionMultiplierPOver,
                dto.TemperaturePrint,
                dto.TemperaturePrintOver,
                dto.EnablePreheat,
                dto.EnablePreheatOver,
                dto.TemperaturePreheat,
                dto.TemperaturePreheatOver,
                dto.BedTemperature,
                dto.BedTemperatureOver,
                dto.ChamberTemperature,
                dto.ChamberTemperatureOver,
                dto.TemperatureWait,
                dto.TemperatureWaitOver,
                dto.FirstLayersHeight,
                dto.FirstLayersHeightOver,
                dto.TemperatureOnFLs,
                dto.TemperatureOnFLsOver,
                dto.BedTemperatureOnFLs,
                dto.BedTemperatureOnFLsOver,
                dto.EnablePrintCooling,
                dto.EnablePrintCoolingOver,
                dto.RegularFanSpeed,
                dto.RegularFanSpeedOver,
                dto.FirstLayersFanHeight,
                dto.FirstLayersFanHeightOver,
                dto.FirstLayersFanSpeed,
                dto.FirstLayersFanSpeedOver,
                dto.RetractionLengthOnTravel,
                dto.RetractionLengthOnTravelOver,
                dto.RetractionLengthOnToolChange,
                dto.RetractionLengthOnToolChangeOver,
                dto.ExtrusionSpeedP,
                dto.ExtrusionSpeedPOver,
                dto.ExtraLengthP,
                dto.ExtraLengthPOver,
                dto.ExtraLengthPOnToolChange,
                dto.ExtraLengthPOnToolChangeOver,
                dto.RetractionSpeed,
                dto.RetractionSpeedOver,
                dto.ExtrusionSpeedF,
                dto.ExtrusionSpeedFOver,
                dto.ZHopF,
                dto.ZHopFOver,
                dto.ZHopFPauseAdhesion,
                dto.ZHopFPauseAdhesionOver,
                dto.FinishIroningDistance,
                dto.FinishIroningDistanceOver,
                dto.LinearDensity,
                dto.LinearDensityOver,
                dto.CostPerSpool,
                dto.CostPerSpoolOver,
                dto.FiberSpoolLength,
                dto.FiberSpoolLengthOver,
                dto.PrimingLineHeight,
                dto.PrimingLineHeightOver,
                dto.PlasticDensity,
                dto.PlasticDensityOver,
                dto.PlasticCostPerSpool,
                dto.PlasticCostPerSpoolOver,
                dto.PlasticSpoolWeight,
                dto.PlasticSpoolWeightOver,
                dto.Description,
                dto.DescriptionOver,
                Composite.CompositeSourceType.FromDb,
                originalApTemplateId: dto.OriginalApTemplateId
            );

            // Each call builds and returns a new entity; nothing is cached or reused between
            // calls.
            return composite;
        }
    }
}
