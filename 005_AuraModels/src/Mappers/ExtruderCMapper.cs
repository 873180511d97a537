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
        // Ownership ids other than the printer are always null in the produced DTO.
        return new(
            id: extruderC.Id,
            projectId: null,
            customSettingProfileId: null,
            customSettingProfileOverId: null,
            printerId: extruderC.PrinterId,
            name: extruderC.Name,
            nameOver: extruderC.NameOver,
            offsetX: extruderC.OffsetX,
            offsetXOver: extruderC.OffsetXOver,
            offsetY: extruderC.OffsetY,
            offsetYOver: extruderC.OffsetYOver,
            offsetZ: extruderC.OffsetZ,
            offsetZOver: extruderC.OffsetZOver,
            cutDistance: extruderC.CutDistance,
            cutDistanceOver: extruderC.CutDistanceOver,
            fiberRestartLength: extruderC.FiberRestartLength,
            fiberRestartLengthOver: extruderC.FiberRestartLengthOver,
            heatupSpeed: extruderC.HeatupSpeed,
            heatupSpeedOver: extruderC.HeatupSpeedOver,
            fanIndex: extruderC.FanIndex,
            fanIndexOver: extruderC.FanIndexOver,
            hasFan: extruderC.HasFan,
            hasFanOver: extruderC.HasFanOver,
            cutCode: extruderC.CutCode,
            cutCodeOver: extruderC.CutCodeOver,
            nozzleContactRadius: extruderC.NozzleContactRadius,
            nozzleContactRadiusOver: extruderC.NozzleContactRadiusOver,
            nozzleContactRadiusExtended: extruderC.NozzleContactRadiusExtended,
            nozzleContactRadiusExtendedOver: extruderC.NozzleContactRadiusExtendedOver,
            nozzleCDiameter: extruderC.NozzleCDiameter,
            nozzleCDiameterOver: extruderC.NozzleCDiameterOver
        )
        { RetractBeforeWipePercent = extruderC.RetractBeforeWipePercent };
    }

    /// <summary>
    /// Transforms ExtruderC DTO to entity object.
    /// </summary>
    public virtual ExtruderC Map(ExtruderCDTO dto)
    {
        // Project and profile ids on the DTO are dropped; only the printer link reaches the
        // entity.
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
