/*
 * Converts a ProfileMaterialDTO into a ProfileMaterial entity and back, one overload per
 * direction, both virtual so they can be overridden.
 */
using System;
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    public class ProfileMaterialMapper
    {
        public virtual ProfileMaterial Map(ProfileMaterialDTO dto)
        {
            // A null CompanyId becomes Guid.Empty, and the sixth constructor argument is always 0,
            // whatever the DTO holds.
            return new ProfileMaterial(
                dto.Id,
                dto.CompanyId.HasValue ? dto.CompanyId.Value : Guid.Empty,
                dto.UserId,
                dto.ProjectId,
                dto.ProfileGroupId,
                0,
                dto.CompositeId,
                dto.PlasticId
            );
        }

        /// <summary>
        /// The DTO gets no counterpart of that sixth entity argument, so entity-to-DTO-to-entity
        /// mapping resets it to 0.
        /// </summary>
        public virtual ProfileMaterialDTO Map(ProfileMaterial profileMaterial)
        {
            return new ProfileMaterialDTO(
                profileMaterial.Id,
                profileMaterial.CompanyId,
                profileMaterial.UserId,
                profileMaterial.ProjectId,
                profileMaterial.ProfileGroupId,
                profileMaterial.CompositeId,
                profileMaterial.PlasticId
             );
        }
    }
}
