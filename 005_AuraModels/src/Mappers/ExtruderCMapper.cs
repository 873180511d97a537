/*
 * Converts between ExtruderC entities and ExtruderCDTO records in both directions, copying each
 * value together with its paired "Over" field. The DTO has ProjectId, CompanyId and UserId, but
 * the entity side neither supplies nor receives them. An entity → DTO → entity round trip keeps
 * every field the entity holds. A DTO → entity → DTO round trip comes back with those three ids
 * null. Both methods are virtual, so a subclass can replace either direction.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;

namespace Aura.Models.Mappers;

/// <summary>
/// Provides from/to transformations between a ExtruderC entity and a DTOs.
/// </summary>
public class ExtruderCMapper
{
    /// <summary>
    /// Transforms ExtruderC entity to DTO object.
    /// </summary>
    public virtual ExtruderCDTO Map(ExtruderC extruderC)
    {
        // The three owner ids are always null here because nothing on the entity is read for them.
        // RetractBeforeWipePercent is set by an object initializer, not a constructor argument, so
        // a new field of that kind must be added to the initializer too, or it keeps the record's
        // default.
        return new(
            Id: extruderC.Id,
            ProjectId: null,
            CompanyId: null,
            UserId: null,
            PrinterId: extruderC.PrinterId,
            Name: extruderC.Name,
            NameOver: extruderC.NameOver,
            OffsetX: extruderC.OffsetX,
            OffsetXOver: extruderC.OffsetXOver,
            OffsetY: extruderC.OffsetY,
            OffsetYOver: extruderC.OffsetYOver,
            OffsetZ: extruderC.OffsetZ,
            OffsetZOver: extruderC.OffsetZOver,
            CutDistance: extruderC.CutDistance,
            CutDistanceOver: extruderC.CutDistanceOver,
            FiberRestartLength: extruderC.FiberRestartLength,
            FiberRestartLengthOver: extruderC.FiberRestartLengthOver,
            HeatupSpeed: extruderC.HeatupSpeed,
            HeatupSpeedOver: extruderC.HeatupSpeedOver,
            FanIndex: extruderC.FanIndex,
            FanIndexOver: extruderC.FanIndexOver,
            HasFan: extruderC.HasFan,
            HasFanOver: extruderC.HasFanOver,
            CutCode: extruderC.CutCode,
            CutCodeOver: extruderC.CutCodeOver,
            NozzleContactRadius: extruderC.NozzleContactRadius,
            NozzleContactRadiusOver: extruderC.NozzleContactRadiusOver,
            NozzleContactRadiusExtended: extruderC.NozzleContactRadiusExtended,
            NozzleContactRadiusExtendedOver: extruderC.NozzleContactRadiusExtendedOver,
            NozzleCDiameter: extruderC.NozzleCDiameter,
            NozzleCDiameterOver: extruderC.NozzleCDiameterOver
        )
        { RetractBeforeWipePercent = extruderC.RetractBeforeWipePercent };
    }

    /// <summary>
    /// Transforms ExtruderC DTO to entity object.
    /// </summary>
    public virtual ExtruderC Map(ExtruderCDTO dto)
    {
        // ProjectId, CompanyId and UserId from the DTO are not passed on and are lost. Any field
        // added to the constructor must be listed here and in the other overload, or one direction
        // silently drops it.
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
            cutDistance: dto.CutDistance,
            cutDistanceOver: dto.CutDistanceOver,
            fiberRestartLength: dto.FiberRestartLength,
            fiberRestartLengthOver: dto.FiberRestartLengthOver,
            heatupSpeed: dto.HeatupSpeed,
            heatupSpeedOver: dto.HeatupSpeedOver,
            fanIndex: dto.FanIndex,
            fanIndexOver: dto.FanIndexOver,
            hasFan: dto.HasFan,
            hasFanOver: dto.HasFanOver,
            cutCode: dto.CutCode,
            cutCodeOver: dto.CutCodeOver,
            nozzleContactRadius: dto.NozzleContactRadius,
            nozzleContactRadiusOver: dto.NozzleContactRadiusOver,
            nozzleContactRadiusExtended: dto.NozzleContactRadiusExtended,
            nozzleContactRadiusExtendedOver: dto.NozzleContactRadiusExtendedOver,
            nozzleCDiameter: dto.NozzleCDiameter,
            nozzleCDiameterOver: dto.NozzleCDiameterOver
        )
        { RetractBeforeWipePercent = dto.RetractBeforeWipePercent };
    }
}
