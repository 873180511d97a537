/*
 * Converts profile groups in both directions between the ProfileGroup entity and ProfileGroupDTO,
 * each with one constructor call.
 */
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers;

public class ProfileGroupMapper
{
    public virtual ProfileGroup Map(ProfileGroupDTO dto)
    {
        return new(
            dto.Id,
            dto.CompanyId ?? Guid.Empty,
            dto.UserId,
            dto.ProjectId,
            dto.Name,
            dto.PrinterType,
            dto.IsBelmetoApproved,
            default(ProfileGroupSourceType),
            null,
            dto.OriginalApTemplateId);
    }

    public virtual ProfileGroupDTO Map(ProfileGroup profileGroup)
    {
        return new(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId, profileGroup.ProjectId, profileGroup.OriginalApTemplateId, profileGroup.Name, profileGroup.PrinterType,
            profileGroup.IsBelmetoApproved);
    }
}
