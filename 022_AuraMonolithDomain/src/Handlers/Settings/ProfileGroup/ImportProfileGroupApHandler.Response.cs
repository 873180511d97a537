using System.Linq;
using System.Threading.Tasks;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public partial class ImportProfileGroupApHandler
    {
        /// <summary>
        /// The group as stored after the import, with its materials and typed profiles, as
        /// ImportProfileGroupHandler answers.
        /// </summary>
        private async Task<ImportProfileGroupResponse> BuildImportResponseAsync(Domain.Entities.ProfileGroup profileGroup)
        {
            var speedyProfiles = await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(profileGroup.Id);
            var reinForcedProfiles = await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(profileGroup.Id);
            var fortifiedProfiles = await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(profileGroup.Id);

            return new ImportProfileGroupResponse(
                _profileGroupMapper.Map(profileGroup),
                _profileMaterialRepository.ReadByProfileGroupId(profileGroup.GetScopedId()).Select(pm => _profileMaterialMapper.Map(pm)).ToList(),
                speedyProfiles.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList(),
                reinForcedProfiles.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList(),
                fortifiedProfiles.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList());
        }
    }
}
