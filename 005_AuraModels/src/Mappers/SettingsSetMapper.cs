/*
 * Converts a settings set between its entity and DTO forms, one method per direction, by passing
 * each id positionally to the target constructor.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers
{
    public class SettingsSetMapper
    {
        public SettingsSetDTO Map(SettingsSet settingsSet)
        {
            // Arguments are positional, so their order must follow the constructor's parameter
            // order; swapping two ids of the same type would still compile.
            return new SettingsSetDTO(
                settingsSet.Id,
                settingsSet.PrinterId,
                settingsSet.ProfileId,
                settingsSet.ProfileGroupId,
                settingsSet.Inset0SemId,
                settingsSet.InsetXpSemId,
                settingsSet.InfillPSemId,
                settingsSet.InfillPCellularSemId,
                settingsSet.SupportSemId,
                settingsSet.SupportInterfaceSemId,
                settingsSet.BrimSemId,
                settingsSet.SkirtSemId,
                settingsSet.InsetXfSemId,
                settingsSet.InfillFSemId);
        }

        /// <summary>
        /// The DTO's InsetXPSemId, InfillPSolidSemId and InsetXFSemId fill the positions that the
        /// opposite method reads from InsetXpSemId, InfillPSemId and InsetXfSemId.
        /// </summary>
        public SettingsSet Map(SettingsSetDTO dto)
        {
            return new SettingsSet(
                dto.Id,
                dto.PrinterId,
                dto.ProfileId,
                dto.ProfileGroupId,
                dto.Inset0SemId,
                dto.InsetXPSemId,
                dto.InfillPSolidSemId,
                dto.InfillPCellularSemId,
                dto.SupportSemId,
                dto.SupportInterfaceSemId,
                dto.BrimSemId,
                dto.SkirtSemId,
                dto.InsetXFSemId,
                dto.InfillFSemId);
        }
    }
}
