/*
 * Immutable positional record that bundles one profile group with a material list and three typed
 * profile lists. Record equality compares these lists by reference.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Responses
{
    public record ImportProfileGroupResponse(
        ProfileGroupDTO ProfileGroup,
        List<ProfileMaterialDTO> ProfileMaterials,
        List<SpeedyProfileDTO> SpeedyProfiles,
        List<ReinForcedProfileDTO> ReinForcedProfiles,
        List<FortifiedProfileDTO> FortifiedProfiles);
}
