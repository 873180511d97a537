/*
 * Creates and deletes profile materials, the records that tie a profile group to a plastic id
 * and/or a composite id, and reports each change to the settings hub after the repository write.
 * Creation stamps the material with its group's key. Deletion works on a single id or on all
 * materials matching a plastic, a composite or a profile group.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Services.SettingServices;

public class ProfileMaterialService
{
    protected virtual ISettingsHubService _hubService { get; }

    protected virtual IProfileRepository _profileRepository { get; }

    protected virtual IPlasticRepository _plasticRepository { get; }

    protected virtual ICompositeRepository _compositeRepository { get; }

    protected virtual IProfileGroupRepository _profileGroupRepository { get; }

    protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }

    /// <summary>
    /// Leaves every dependency null unless a subclass overrides the virtual properties.
    /// </summary>
    protected ProfileMaterialService()
    {
    }

    public ProfileMaterialService(
        ISettingsHubService hubService,
        IProfileRepository profileRepository,
        IPlasticRepository plasticRepository,
        ICompositeRepository compositeRepository,
        IProfileGroupRepository profileGroupRepository,
        IProfileMaterialRepository profileMaterialRepository)
    {
        _hubService = hubService;
        _profileRepository = profileRepository;
        _plasticRepository = plasticRepository;
        _compositeRepository = compositeRepository;
        _profileGroupRepository = profileGroupRepository;
        _profileMaterialRepository = profileMaterialRepository;
    }

    public virtual async Task CreateAsync(
        ScopedId targetId,
        Guid profileGroupId,
        Guid? plasticId,
        Guid? compositeId)
    {
        // The new material gets a fresh Id, and the group is looked up in the same company, user
        // and project scope under profileGroupId; the method throws if the group isn't there.
        targetId = targetId with { Id = Guid.NewGuid() };
        var profileGroup = await _profileGroupRepository.ReadByIdAsync(targetId with { Id = profileGroupId });

        if (profileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        // The group's key is copied onto the material, and plasticId and compositeId are passed as
        // given, so either may be null.
        var profileMaterial = await _profileMaterialRepository.CreateAsync(
            targetId,
            profileGroupId,
            plasticId,
            compositeId,
            profileGroup.Key
        );

        // The hub is told only after the repository create has returned the new entity.
        _hubService.OnCreateProfileMaterialAsync(profileMaterial);
    }

    /// <summary>
    /// Throws when nothing exists at id; otherwise it deletes the material and notifies the hub
    /// with the same id.
    /// </summary>
    public virtual async Task DeleteAsync(ScopedId id)
    {
        var profileMaterial = await _profileMaterialRepository.ReadByIdAsync(id);
        if (profileMaterial == null)
        {
            throw new Exception($"Can't read {nameof(ProfileMaterial)}");
        }

        await _profileMaterialRepository.DeleteAsync(profileMaterial);
        _hubService.OnDeletePMAsync(id);
    }

    /// <summary>
    /// With no matching materials, nothing is deleted and the hub is not notified. Otherwise the
    /// hub receives the scoped ids of the deleted materials.
    /// </summary>
    public virtual async Task DeletePMsByPlasticIdAsync(ScopedId plasticId)
    {
        var entities = _profileMaterialRepository.ReadByPlasticId(plasticId);
        if (entities.Any())
        {
            await _profileMaterialRepository.DeleteAsync(entities);
            _hubService.OnDeletePMsAsync(entities.Select(a => a.GetScopedId()).ToList());
        }
    }

    /// <summary>
    /// Same flow as the plastic variant, matching on the composite instead.
    /// </summary>
    public virtual async Task DeletePMsByCompositeIdAsync(ScopedId compositeId)
    {
        var entities = _profileMaterialRepository.ReadByCompositeId(compositeId);
        if (entities.Any())
        {
            await _profileMaterialRepository.DeleteAsync(entities);
            _hubService.OnDeletePMsAsync(entities.Select(a => a.GetScopedId()).ToList());
        }
    }

    /// <summary>
    /// Same flow again, matching every material of the given group in that scope.
    /// </summary>
    public virtual async Task DeletePMsByProfileGroupIdAsync(ScopedId profileGroupId)
    {
        var entities = _profileMaterialRepository.ReadByProfileGroupId(profileGroupId);
        if (entities.Any())
        {
            await _profileMaterialRepository.DeleteAsync(entities);
            _hubService.OnDeletePMsAsync(entities.Select(a => a.GetScopedId()).ToList());
        }
    }
}
