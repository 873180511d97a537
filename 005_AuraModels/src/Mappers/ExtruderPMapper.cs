/*
 * Converts between ExtruderP entities and ExtruderPDTO records in both directions, copying each
 * value with its paired "Over" field. It follows the same pattern as the C extruder mapper, with a
 * single nozzle diameter in place of the cut, fiber and nozzle-contact fields. The entity carries
 * no project, company or user id, so those DTO fields are cleared on the way out and dropped on
 * the way in.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;

namespace Aura.Models.Mappers;

/// <summary>
/// Provides from/to transformations between a ExtruderP entity and a DTOs.
/// </summary>
public class ExtruderPMapper
{
    /// <summary>
    /// Transforms ExtruderP entity to DTO object.
    /// </summary>
    public virtual ExtruderPDTO Map(ExtruderP extruderP)
    {
        // ProjectId, CompanyId and UserId are always null because the entity has nothing to fill
        // them from. RetractBeforeWipePercent goes through the initializer, outside the
        // constructor call.
        return new(
            Id: extruderP.Id,
            ProjectId: null,
            CompanyId: null,
            UserId: null,
            PrinterId: extruderP.PrinterId,
            Name: extruderP.Name,
            NameOver: extruderP.NameOver,
            OffsetX: extruderP.OffsetX,
            OffsetXOver: extruderP.OffsetXOver,
            OffsetY: extruderP.OffsetY,
            OffsetYOver: extruderP.OffsetYOver,
            OffsetZ: extruderP.OffsetZ,
            OffsetZOver: extruderP.OffsetZOver,
            NozzleDiameter: extruderP.NozzleDiameter,
            NozzleDiameterOver: extruderP.NozzleDiameterOver,
            HeatupSpeed: extruderP.HeatupSpeed,
            HeatupSpeedOver: extruderP.HeatupSpeedOver,
            HasFan: extruderP.HasFan,
            HasFanOver: extruderP.HasFanOver,
            FanIndex: extruderP.FanIndex,
            FanIndexOver: extruderP.FanIndexOver
        )
        { RetractBeforeWipePercent = extruderP.RetractBeforeWipePercent };
    }

    /// <summary>
    /// Transforms ExtruderP DTO to entity object.
    /// </summary>
    public virtual ExtruderP Map(ExtruderPDTO dto)
    {
        // The DTO's owner ids are discarded here, so they do not survive a DTO → entity → DTO
        // round trip.
        return new(
            id: dto.Id,
            printerId: dto.PrinterId,
            name: dto.Name,
            nameOver: dto.NameOver,
            offsetX: dto.OffsetX,
            offsetXOver: dto.OffsetXOver,
            offsetY: dto.OffsetY,
            offsetYOver: dto.OffsetYOver,
            offsetZ: dto.OffsetZ,
            offsetZOver: dto.OffsetZOver,
            nozzleDiameter: dto.NozzleDiameter,
            nozzleDiameterOver: dto.NozzleDiameterOver,
            heatupSpeed: dto.HeatupSpeed,
            heatupSpeedOver: dto.HeatupSpeedOver,
            hasFan: dto.HasFan,
            hasFanOver: dto.HasFanOver,
            fanIndex: dto.FanIndex,
            fanIndexOver: dto.FanIndexOver
        )
        { RetractBeforeWipePercent = dto.RetractBeforeWipePercent };
    }
}
