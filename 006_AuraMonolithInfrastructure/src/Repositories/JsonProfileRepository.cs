/*
 * Profiles are kept in a JSON table that is loaded whole for every call, filtered or changed in
 * memory, and written back in full after each change. Every read goes through ReadAllNormalized.
 * Adding a profile sets its key and replaces any stored profile with the same Id, UserId,
 * ProjectId and ProfileGroupId, so both UpdateAsync overloads simply add. Deletes never remove a
 * profile whose IsBelmetoApproved flag is set. No method uses its isDeep flag, and every task is
 * already completed when it is returned.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonProfileRepository : IProfileRepository
{
    private readonly JsonTableStore<Profile> _profileStore;

    public JsonProfileRepository(JsonStoragePathResolver pathResolver)
    {
        _profileStore = new JsonTableStore<Profile>(pathResolver, "Profiles");
    }

    /// <summary>
    /// Each call reads a new list from the store and normalizes it, so callers may change the list
    /// and write it back.
    /// </summary>
    private List<Profile> ReadAllNormalized()
    {
        var items = _profileStore.ReadAll();
        Profile.NormalizeAfterJsonRead(items);
        return items;
    }

    public Task<Profile> CreateAsync(ScopedId targetId)
    {
        var profile = Profile.Create(targetId);
        return AddAsync(profile);
    }

    public async Task<Profile> DuplicateAsync(ScopedId originId, ScopedId targetId)
    {
        var originProfile = await ReadByIdAsync(originId, isDeep: true);
        if (originProfile == null)
        {
            throw new KeyNotFoundException("No profile matches the origin id.");
        }
        // Materials are not copied. isAP is null when the origin and target share Id and
        // CompanyId, and false otherwise.
        var duplicated = originProfile.DeepCopy(targetId, copyProfileMaterials: false,
            isAP: originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false, applyDefaultsIfMissing: true);
        // The origin's name is copied only when the Id changes.
        if (originId.Id != targetId.Id)
        {
            duplicated.Name = originProfile.Name;
        }

        return await AddAsync(duplicated);
    }

    public Task<Profile> AddAsync(Profile profile)
    {
        var all = ReadAllNormalized();
        // A positive key is kept as given. Otherwise the key is the highest stored key plus one:
        // with stored keys 3 and 7 it becomes 8, and with an empty table it becomes 1.
        if (profile.Key <= 0)
        {
            profile.Key = all.Count == 0 ? 1 : all.Max(a => a.Key) + 1;
        }

        // The replaced entry is removed after the key is computed. A replacement that arrives with
        // key 0 therefore gets a new key, not the key of the entry it replaces.
        all.RemoveAll(a => a.Id == profile.Id
                           && a.UserId == profile.UserId
                           && a.ProjectId == profile.ProjectId
                           && a.ProfileGroupId == profile.ProfileGroupId);
        all.Add(profile);
        _profileStore.WriteAll(all);
        return Task.FromResult(profile);
    }

    /// <summary>
    /// Each profile causes its own full read and write of the table.
    /// </summary>
    public async Task AddAsync(IEnumerable<Profile> profiles)
    {
        foreach (var profile in profiles)
        {
            await AddAsync(profile);
        }
    }

    public Task ApplyChangesAsync(Profile profile, Profile changes)
    {
        var all = ReadAllNormalized();
        // When no stored profile matches, nothing is written and the call still completes.
        var index = all.FindIndex(a => JsonScopeMatch.IsMatch(a,
            new ScopedId(profile.Id, profile.CompanyId, profile.UserId, profile.ProjectId)));
        if (index >= 0)
        {
            // The stored key is carried over only when changes has no positive key. The changes
            // object then replaces the stored entry whole.
            if (changes.Key <= 0)
            {
                changes.Key = all[index].Key;
            }

            all[index] = changes;
            _profileStore.WriteAll(all);
        }

        return Task.CompletedTask;
    }

    public Task UpdateAsync(Profile profile)
    {
        return AddAsync(profile);
    }

    public async Task UpdateAsync(IEnumerable<Profile> profiles)
    {
        foreach (var profile in profiles)
        {
            await AddAsync(profile);
        }
    }

    public Task DeleteAsync(Profile profile)
    {
        var all = ReadAllNormalized();
        // The table is written back even when nothing matched.
        all.RemoveAll(a => IsMatch(a, profile) && !a.IsBelmetoApproved);
        _profileStore.WriteAll(all);
        return Task.CompletedTask;
    }

    private bool IsMatch(Profile stored, Profile target)
    {
        return stored.Id == target.Id
               && stored.UserId == target.UserId
               && stored.ProjectId == target.ProjectId
               && stored.ProfileGroupId == target.ProfileGroupId;
    }

    public Task DeleteAsync(IEnumerable<Profile> profiles)
    {
        // The targets are materialized once so that the check for each stored profile does not
        // enumerate the caller's sequence again.
        var targets = profiles.ToList();
        var all = ReadAllNormalized();
        all.RemoveAll(a => targets.Any(t => IsMatch(a, t)) && !a.IsBelmetoApproved);
        _profileStore.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task<IEnumerable<Profile>> ReadByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false)
    {
        // Only profiles that have no ProjectId are returned.
        return Task.FromResult<IEnumerable<Profile>>(ReadAllNormalized()
            .Where(a => a.ProfileGroupId != null && a.ProfileGroupId == profileGroupId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public IEnumerable<Profile> ReadByProfileGroupId(ScopedId profileGroupId)
    {
        return ReadAllNormalized()
            .Where(a => a.ProfileGroupId != null
                   && a.ProfileGroupId == profileGroupId.Id
                   && JsonScopeMatch.IsSameScope(a, profileGroupId))
            .ToList();
    }

    public Task<IEnumerable<Profile>> ReadByCompanyIdAsync(Guid companyId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<Profile>>(ReadAllNormalized()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<IEnumerable<Profile>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<Profile>>(ReadAllNormalized()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<Profile> ReadByIdAsync(ScopedId id, bool isDeep = false)
    {
        // SingleOrDefault throws InvalidOperationException when more than one stored profile
        // matches the scope.
        return Task.FromResult(ReadAllNormalized().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id)));
    }

    public Task<Profile> ReadByIdAndGroupIdAsync(ScopedId id, bool isDeep = false)
    {
        // In this lookup, the CompanyId field of the scoped id is compared against ProfileGroupId.
        // The first match is returned.
        return Task.FromResult(ReadAllNormalized()
            .Where(a => a.Id == id.Id)
            .Where(a => a.UserId == id.UserId)
            .Where(a => a.ProfileGroupId == id.CompanyId)
            .Where(a => a.ProjectId == id.ProjectId)
            .FirstOrDefault());
    }
}
