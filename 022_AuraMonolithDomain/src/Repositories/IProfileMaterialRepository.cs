/*
 * Defines persistence for profile materials, which link a profile group to a plastic and a
 * composite by their ids. Lookups by group, plastic or composite, and the unfiltered ReadAll, are
 * synchronous. Lookups by company and by id are asynchronous.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IProfileMaterialRepository
{
    /// <summary>
    /// Takes plasticId and compositeId as nullable Guids, and profileGroupKey defaults to 0 when it
    /// is omitted.
    /// </summary>
    Task<ProfileMaterial> CreateAsync(ScopedId targetId, Guid profileGroupId, Guid? plasticId, Guid? compositeId, int profileGroupKey = 0);

    Task UpdateAsync(ProfileMaterial profileMaterial);
    Task UpdateAsync(IEnumerable<ProfileMaterial> profileMaterials);
    Task DeleteAsync(ProfileMaterial profileMaterial);
    Task DeleteAsync(IEnumerable<ProfileMaterial> profileMaterial);

    IEnumerable<ProfileMaterial> ReadAll();
    IEnumerable<ProfileMaterial> ReadByProfileGroupId(ScopedId profileGroupId);
    IEnumerable<ProfileMaterial> ReadByPlasticId(ScopedId plasticId);
    IEnumerable<ProfileMaterial> ReadByCompositeId(ScopedId compositeId);

    Task<IEnumerable<ProfileMaterial>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<ProfileMaterial>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    Task<ProfileMaterial> ReadByIdAsync(ScopedId id);
}
