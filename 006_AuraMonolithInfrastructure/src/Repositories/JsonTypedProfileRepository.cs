/*
 * Keeps three kinds of typed profile in separate JSON tables and serves them through an async
 * repository interface, while doing all the work synchronously. Each call reads a whole table into
 * memory and filters or edits that list. Calls that change data then write the full list back.
 * Reads return only rows with no ProjectId. Adds replace rows that share Id, UserId, ProjectId and
 * ProfileGroupId. Deletes sweep all three tables for one scoped group.
 */
using Aura.API.Contract;
using Aura.Models.Entities.TypedProfiles;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonTypedProfileRepository : ITypedProfileRepository
{
    private readonly JsonTableStore<SpeedyProfileEntity> _speedyStore;
    private readonly JsonTableStore<ReinForcedProfileEntity> _reinForcedStore;
    private readonly JsonTableStore<FortifiedProfileEntity> _fortifiedStore;

    /// <summary>
    /// Each profile type gets its own store, addressed through the shared path resolver by table
    /// name, so rows of different types never share a table.
    /// </summary>
    public JsonTypedProfileRepository(JsonStoragePathResolver pathResolver)
    {
        _speedyStore = new JsonTableStore<SpeedyProfileEntity>(pathResolver, "SpeedyProfiles");
        _reinForcedStore = new JsonTableStore<ReinForcedProfileEntity>(pathResolver, "ReinForcedProfiles");
        _fortifiedStore = new JsonTableStore<FortifiedProfileEntity>(pathResolver, "FortifiedProfiles");
    }

    /// <summary>
    /// Returns a materialized list of the group's rows and leaves out rows tied to a project; the
    /// other read methods follow the same pattern.
    /// </summary>
    public Task<IEnumerable<SpeedyProfileEntity>> ReadSpeedyByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<SpeedyProfileEntity>>(_speedyStore.ReadAll()
            .Where(a => a.ProfileGroupId == profileGroupId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<IEnumerable<ReinForcedProfileEntity>> ReadReinForcedByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<ReinForcedProfileEntity>>(_reinForcedStore.ReadAll()
            .Where(a => a.ProfileGroupId == profileGroupId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<IEnumerable<FortifiedProfileEntity>> ReadFortifiedByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<FortifiedProfileEntity>>(_fortifiedStore.ReadAll()
            .Where(a => a.ProfileGroupId == profileGroupId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    /// <summary>
    /// Company and user must both match, so a row with the right user under another company is not
    /// returned.
    /// </summary>
    public Task<IEnumerable<SpeedyProfileEntity>> ReadSpeedyByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<SpeedyProfileEntity>>(_speedyStore.ReadAll()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<IEnumerable<ReinForcedProfileEntity>> ReadReinForcedByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<ReinForcedProfileEntity>>(_reinForcedStore.ReadAll()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    public Task<IEnumerable<FortifiedProfileEntity>> ReadFortifiedByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        return Task.FromResult<IEnumerable<FortifiedProfileEntity>>(_fortifiedStore.ReadAll()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToList());
    }

    /// <summary>
    /// The returned task is already complete, because AddProfiles has rewritten the table before it
    /// is returned.
    /// </summary>
    public Task AddSpeedyAsync(IEnumerable<SpeedyProfileEntity> profiles)
    {
        AddProfiles(_speedyStore, profiles);
        return Task.CompletedTask;
    }

    public Task AddReinForcedAsync(IEnumerable<ReinForcedProfileEntity> profiles)
    {
        AddProfiles(_reinForcedStore, profiles);
        return Task.CompletedTask;
    }

    public Task AddFortifiedAsync(IEnumerable<FortifiedProfileEntity> profiles)
    {
        AddProfiles(_fortifiedStore, profiles);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Each table is read, filtered and written on its own, so the three tables change one after
    /// another.
    /// </summary>
    public Task DeleteByProfileGroupIdAsync(ScopedId profileGroupId)
    {
        DeleteByProfileGroupId(_speedyStore, profileGroupId);
        DeleteByProfileGroupId(_reinForcedStore, profileGroupId);
        DeleteByProfileGroupId(_fortifiedStore, profileGroupId);
        return Task.CompletedTask;
    }

    private static void DeleteByProfileGroupId<TProfile>(JsonTableStore<TProfile> store, ScopedId profileGroupId)
        where TProfile : ProfileBaseEntity
    {
        var profiles = store.ReadAll();
        // A row is deleted only when group, company, user and ProjectId all match the scoped id,
        // so a null ProjectId removes only rows without a project. Rows with IsBelmetoApproved
        // set are never removed here.
        profiles.RemoveAll(profile =>
            profile.ProfileGroupId == profileGroupId.Id
            && profile.CompanyId == profileGroupId.CompanyId
            && profile.UserId == profileGroupId.UserId
            && profile.ProjectId == profileGroupId.ProjectId
            && !profile.IsBelmetoApproved);
        // The whole remaining list replaces the table, even when no row matched.
        store.WriteAll(profiles);
    }

    private static void AddProfiles<TProfile>(JsonTableStore<TProfile> store, IEnumerable<TProfile> profiles)
        where TProfile : ProfileBaseEntity
    {
        // Keys are computed against this in-memory list, which grows as the batch is added, so new
        // keys stay unique within one call.
        var all = store.ReadAll();

        foreach (var profile in profiles)
        {
            // A missing or non-positive key becomes one more than the highest stored key, with
            // null keys counted as 0. Example: with keys 3 and 7 stored, two new profiles without
            // keys get 8 and then 9; an empty table starts at 1.
            if (profile.Key is null or <= 0)
                profile.Key = all.Count == 0 ? 1 : all.Max(a => a.Key ?? 0) + 1;

            // Replaces any stored row with the same Id, UserId, ProjectId and ProfileGroupId. The
            // old row's key is not carried over, and a later duplicate in the same batch replaces
            // an earlier one.
            all.RemoveAll(a =>
                a.Id == profile.Id
                && a.UserId == profile.UserId
                && a.ProjectId == profile.ProjectId
                && a.ProfileGroupId == profile.ProfileGroupId);

            all.Add(profile);
        }

        // Written once after the loop, so an exception while adding leaves the stored table as it
        // was.
        store.WriteAll(all);
    }
}
