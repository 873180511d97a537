/*
 * Extension checks that compare an entity's ids with a ScopedId, either in full or by scope alone.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Infrastructure.JsonStorage;

internal static class JsonScopeMatch
{
    public static bool IsMatch(this IScopedEntity entity, ScopedId id)
    {
        return entity.Id == id.Id
            && entity.CompanyId == id.CompanyId
            && entity.UserId == id.UserId
            && entity.ProjectId == id.ProjectId;
    }

    /// <summary>
    /// Ignores Id, so any entity with the same company, user and project matches.
    /// </summary>
    public static bool IsSameScope(this IScopedEntity entity, ScopedId id)
    {
        return entity.CompanyId == id.CompanyId
            && entity.UserId == id.UserId
            && entity.ProjectId == id.ProjectId;
    }
}
