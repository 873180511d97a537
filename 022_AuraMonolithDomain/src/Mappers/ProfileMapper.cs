using Aura.API.Contract;
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// The shared profile mapping, with the stored profile's scope: the DTO carries the owner ids,
    /// and a DTO becomes a stored profile in the scope it names.
    /// </summary>
    public class ProfileMapper : Aura.Models.Mappers.ProfileMapper
    {
        public virtual ProfileDTO Map(Profile profile)
        {
            return base.Map(profile) with { CompanyId = profile.CompanyId, UserId = profile.UserId, ProjectId = profile.ProjectId };
        }

        public new virtual Profile Map(ProfileDTO dto)
        {
            return Profile.FromAuraModel(new ScopedId(dto.Id, dto.CompanyId ?? Guid.Empty, dto.UserId, dto.ProjectId), base.Map(dto));
        }
    }
}
