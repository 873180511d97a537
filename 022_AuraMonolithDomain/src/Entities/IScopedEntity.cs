using Aura.API.Contract;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Entities owned by a company and, optionally, narrowed to a user and a project.
/// </summary>
public interface IScopedEntity
{
    Guid Id { get; }
    Guid CompanyId { get; }
    Guid? UserId { get; }
    Guid? ProjectId { get; }

    /// <summary>
    /// Default interface member; callers must hold the value as IScopedEntity to reach it.
    /// </summary>
    public ScopedId GetScopedId() => new(Id, CompanyId, UserId, ProjectId);
}

/// <summary>
/// Makes GetScopedId callable on the entity types themselves, as their callers use it; a default
/// interface member is reachable only through the interface.
/// </summary>
public static class ScopedEntityExtensions
{
    public static ScopedId GetScopedId(this IScopedEntity entity) => entity.GetScopedId();
}
