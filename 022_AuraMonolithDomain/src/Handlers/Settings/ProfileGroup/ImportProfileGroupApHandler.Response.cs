using System.Threading.Tasks;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public partial class ImportProfileGroupApHandler
    {
        /// <summary>
        /// The group as stored after the import, with its materials and typed profiles, as
        /// ImportProfileGroupHandler answers.
        /// </summary>
        private Task<ImportProfileGroupResponse> BuildImportResponseAsync(Domain.Entities.ProfileGroup profileGroup) =>
            new ImportProfileGroupHandler(_profileGroupRepository, _profileRepository, _typedProfileRepository, _profileMaterialRepository,
                _profileGroupMapper, _profileMapper, _profileMaterialMapper).BuildImportResponseAsync(profileGroup);
    }
}
