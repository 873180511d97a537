/*
 * Converts an ExtruderC entity to its DTO and back. Each setting and its Over counterpart are
 * copied by position, and RetractBeforeWipePercent is copied separately in an object initializer
 * after construction. The reverse direction also supplies a company id when the DTO has none, and
 * a printer key that the DTO does not carry.
 */
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// Has no fields, so one shared instance can serve every caller; its methods are virtual so
    /// that a derived mapper can override either direction.
    /// </summary>
    public class ExtruderCMapper
    {
        /// <summary>
        /// Copies the entity as read, with no defaults or checks. PrinterId is the only printer
        /// field that crosses over, because the DTO constructor takes no printer key.
        /// </summary>
        public virtual ExtruderCDTO Map(ExtruderC extruderC)
        {
            // RetractBeforeWipePercent is not a parameter of the DTO constructor, so it is
            // assigned here. If it were left out, the DTO would keep whatever value its
            // constructor gives that property. In this list FanIndex comes before HasFan, and this
            // order must match the DTO constructor.
            var dto = new ExtruderCDTO(
                extruderC.Id,
                extruderC.CompanyId,
                extruderC.UserId,
                extruderC.ProjectId,
                extruderC.PrinterId,

                extruderC.Name,
                extruderC.NameOver,
                extruderC.OffsetX,
                extruderC.OffsetXOver,
                extruderC.OffsetY,
                extruderC.OffsetYOver,
                extruderC.OffsetZ,
                extruderC.OffsetZOver,
                extruderC.CutDistance,
                extruderC.CutDistanceOver,
                extruderC.FiberRestartLength,
                extruderC.FiberRestartLengthOver,
                extruderC.HeatupSpeed,
                extruderC.HeatupSpeedOver,
                extruderC.FanIndex,
                extruderC.FanIndexOver,
                extruderC.HasFan,
                extruderC.HasFanOver,
                extruderC.CutCode,
                extruderC.CutCodeOver,
                extruderC.NozzleContactRadius,
                extruderC.NozzleContactRadiusOver,
                extruderC.NozzleContactRadiusExtended,
                extruderC.NozzleContactRadiusExtendedOver,
                extruderC.NozzleCDiameter,
                extruderC.NozzleCDiameterOver
            )
            {
                RetractBeforeWipePercent = extruderC.RetractBeforeWipePercent
            };

            return dto;
        }

        /// <summary>
        /// The printer key is always set to 0 on the way back, since the DTO has none to supply;
        /// a round trip loses any other key the record had.
        /// </summary>
        public virtual ExtruderC Map(ExtruderCDTO dto)
        {
            // A null CompanyId becomes Guid.Empty, since casting a null Guid? would throw. The
            // name printerKey marks the position that takes the literal 0, and the remaining
            // arguments follow in the same order as the DTO block. RetractBeforeWipePercent is set
            // after the constructor has run, so the constructor itself never sees the DTO's value.
            var extruderC = new ExtruderC(
                dto.Id,
                dto.CompanyId.HasValue? (Guid)dto.CompanyId : Guid.Empty,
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
                dto.CutDistance,
                dto.CutDistanceOver,
                dto.FiberRestartLength,
                dto.FiberRestartLengthOver,
                dto.HeatupSpeed,
                dto.HeatupSpeedOver,
                dto.FanIndex,
                dto.FanIndexOver,
                dto.HasFan,
                dto.HasFanOver,
                dto.CutCode,
                dto.CutCodeOver,
                dto.NozzleContactRadius,
                dto.NozzleContactRadiusOver,
                dto.NozzleContactRadiusExtended,
                dto.NozzleContactRadiusExtendedOver,
                dto.NozzleCDiameter,
                dto.NozzleCDiameterOver
            )
            {
                RetractBeforeWipePercent = dto.RetractBeforeWipePercent
            };

            // Each call returns a new entity.
            return extruderC;
        }
    }
}
