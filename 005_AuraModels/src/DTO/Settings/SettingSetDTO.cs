/*
 * Immutable records carrying a setting set's Id, nullable owner-scope Guids (company, user,
 * project, printer, profile, profile group) and one nullable Guid reference per Sem field.
 */
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    public record SettingSetDTO(
        Guid Id,
        Guid? CompanyId,
        Guid? UserId,
        Guid? ProjectId,
        Guid? PrinterId,
        Guid? ProfileId,
        Guid? ProfileGroupId,
        Guid? Inset0SemId,
        Guid? InsetXPSemId,
        Guid? InfillPSolidSemId,
        Guid? InfillPCellularSemId,
        Guid? SupportSemId,
        Guid? SupportInterfaceSemId,
        Guid? BrimSemId,
        Guid? SkirtSemId,
        Guid? InsetXFSemId,
        Guid? InfillFSemId
    );

    /// <summary>
    /// Wraps a list of setting sets as one payload; the list itself stays mutable.
    /// </summary>
    public record SettingSetDTOs(
        List<SettingSetDTO> Items
    );
}
