using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// Converts a SettingSet to its SettingSetDTO; the entity's InfillPSemId travels as the DTO's
    /// InfillPSolidSemId, as the printer import reads it back.
    /// </summary>
    public class SettingSetMapper
    {
        public virtual SettingSetDTO Map(SettingSet settingSet)
        {
            return new SettingSetDTO(
                settingSet.Id,
                settingSet.CompanyId,
                settingSet.UserId,
                settingSet.ProjectId,
                settingSet.PrinterId,
                settingSet.ProfileId,
                settingSet.ProfileGroupId,
                settingSet.Inset0SemId,
                settingSet.InsetXPSemId,
                settingSet.InfillPSemId,
                settingSet.InfillPCellularSemId,
                settingSet.SupportSemId,
                settingSet.SupportInterfaceSemId,
                settingSet.BrimSemId,
                settingSet.SkirtSemId,
                settingSet.InsetXFSemId,
                settingSet.InfillFSemId);
        }
    }
}
