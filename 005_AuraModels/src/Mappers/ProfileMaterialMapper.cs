/*
 * Converts a profile material entity into its DTO, copying the id and the group, composite and
 * plastic references while leaving the three middle fields null.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;

namespace Aura.Models.Mappers;

public class ProfileMaterialMapper
{
    public virtual ProfileMaterialDTO Map(ProfileMaterial profileMaterial)
    {
        return new ProfileMaterialDTO(
            profileMaterial.Id,
            null,
            null,
            null,
            profileMaterial.ProfileGroupId,
            profileMaterial.CompositeId,
            profileMaterial.PlasticId);
    }
}
