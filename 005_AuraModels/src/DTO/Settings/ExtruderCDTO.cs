/*
 * Holds one extruder's settings as an immutable positional record; each base value has a nullable
 * Over-suffixed companion, and PrinterId is the only required owner id.
 */
using System;
namespace Aura.Models.DTO.Settings;

public record ExtruderCDTO(
        Guid Id, Guid? CompanyId, Guid? UserId, Guid? ProjectId, Guid PrinterId,
        string Name, string? NameOver, double OffsetX, double? OffsetXOver, double OffsetY, double? OffsetYOver,
        double OffsetZ, double? OffsetZOver, double CutDistance, double? CutDistanceOver, double FiberRestartLength,
        double? FiberRestartLengthOver, double HeatupSpeed, double? HeatupSpeedOver, int FanIndex, int? FanIndexOver,
        bool HasFan, bool? HasFanOver, string CutCode, string? CutCodeOver, double NozzleContactRadius,
        double? NozzleContactRadiusOver, double NozzleContactRadiusExtended, double? NozzleContactRadiusExtendedOver,
        double? NozzleCDiameter, double? NozzleCDiameterOver)
{
    /// <summary>
    /// Defaults to 100 unless set in an object initializer; it is not a constructor parameter.
    /// </summary>
    public double RetractBeforeWipePercent { get; init; } = 100;
}
