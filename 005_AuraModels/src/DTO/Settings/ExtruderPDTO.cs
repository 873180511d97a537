/*
 * Positional records carry extruder settings scoped by optional company, user and project ids,
 * plus a list wrapper.
 */
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// Each setting is paired with an "Over" counterpart, nullable for value types.
    /// </summary>
    public record ExtruderPDTO(Guid Id, Guid? CompanyId, Guid? UserId, Guid? ProjectId, Guid PrinterId, string Name, string NameOver, double OffsetX, double? OffsetXOver, double OffsetY, double? OffsetYOver, double OffsetZ, double? OffsetZOver,
                            double NozzleDiameter, double? NozzleDiameterOver, double HeatupSpeed, double? HeatupSpeedOver, bool HasFan, bool? HasFanOver, int FanIndex, int? FanIndexOver)
    {
        /// <summary>
        /// Not a constructor parameter, so it stays 100 unless set in an object initializer or
        /// with-expression.
        /// </summary>
        public double RetractBeforeWipePercent { get; init; } = 100;
    }

    public record ExtruderPDTOs(List<ExtruderPDTO> Items);
}
