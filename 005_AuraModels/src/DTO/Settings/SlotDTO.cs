/*
 * Immutable records describing a slot: nullable owner scopes, a required printer Guid and int key,
 * plus Index and Type with nullable IndexOver and TypeOver counterparts.
 */
using Aura2.Aura.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.DTO.Settings
{
    public record SlotDTO(
        Guid Id,
        Guid? CompanyId,
        Guid? UserId,
        Guid? ProjectId,
        Guid PrinterId,
        int PrinterKey,
        int Index,
        int? IndexOver,
        SlotType Type,
        SlotType? TypeOver
    );

    public record SlotDTOs(
        List<SlotDTO> Items
    );
}
