/*
 * A positional record identifying a settings set by Id and linking optional printer, profile,
 * group and per-feature Sem ids.
 */
namespace Aura.Models.DTO.Project;

public record SettingsSetDTO(
    Guid Id,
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
    Guid? InfillFSemId);
