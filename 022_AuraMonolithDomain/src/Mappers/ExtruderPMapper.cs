/*
 * Converts an ExtruderP entity to its DTO and back, following the same pattern as the ExtruderC
 * mapper but with fewer settings: nozzle diameter takes the place of the cutting settings. Each
 * value and its Over counterpart are copied by position, and RetractBeforeWipePercent goes through
 * an object initializer because neither constructor takes it.
 */
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// Has no fields, and both of its methods are virtual.
    /// </summary>
    public class ExtruderPMapper
    {
        /// <summary>
        /// Copies the entity as read, with no defaults or checks; PrinterId is the only printer
        /// link that is carried over.
        /// </summary>
        public virtual ExtruderPDTO Map(ExtruderP extruderP)
        {
            // The argument order must match the DTO constructor exactly. Here HasFan comes before
            // FanIndex, unlike the ExtruderC mapper, where FanIndex comes first.
            var dto = new ExtruderPDTO(
                extruderP.Id,
                extruderP.CompanyId,
                extruderP.UserId,
                extruderP.ProjectId,
                extruderP.PrinterId,

                extruderP.Name,
                extruderP.NameOver,
                extruderP.OffsetX,
                extruderP.OffsetXOver,
                extruderP.OffsetY,
                extruderP.OffsetYOver,
                extruderP.OffsetZ,
                extruderP.OffsetZOver,
                extruderP.NozzleDiameter,
                extruderP.NozzleDiameterOver,
                extruderP.HeatupSpeed,
                extruderP.HeatupSpeedOver,
                extruderP.HasFan,
                extruderP.HasFanOver,
                extruderP.FanIndex,
                extruderP.FanIndexOver
            )
            {
                RetractBeforeWipePercent = extruderP.RetractBeforeWipePercent
            };

            return dto;
        }

        /// <summary>
        /// The printer key is always set to 0 here because the DTO holds none, and a missing
        /// CompanyId becomes Guid.Empty.
        /// </summary>
        public virtual ExtruderP Map(ExtruderPDTO dto)
        {
            // RetractBeforeWipePercent is assigned after construction, so any logic in the
            // constructor sees that property's default and not the DTO's value. Each call returns
            // a new entity.
            var extruderP = new ExtruderP(
                dto.Id,
                dto.CompanyId.HasValue ? (Guid)dto.CompanyId : Guid.Empty,
                dto.UserId,
                dto.ProjectId,
                dto.PrinterId,
                printerKey: 0,

                dto.Name,
                dto.NameOver,
                dto.OffsetX,
                dto.OffsetXOver,
                dto.OffsetY,
                dto.OffsetYOver,
                dto.OffsetZ,
                dto.OffsetZOver,
                dto.NozzleDiameter,
                dto.NozzleDiameterOver,
                dto.HeatupSpeed,
                dto.HeatupSpeedOver,
                dto.HasFan,
                dto.HasFanOver,
                dto.FanIndex,
                dto.FanIndexOver
            )
            {
                RetractBeforeWipePercent = dto.RetractBeforeWipePercent
            };

            return extruderP;
        }
    }
}
