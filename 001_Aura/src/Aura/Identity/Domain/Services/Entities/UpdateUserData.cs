/*
 * Positional record that carries the target user, company, email, names and role level for an
 * update. Unlike the create data, RoleLevel has no default and must always be given.
 */
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Services.Entities;

public record UpdateUserData(Guid UserId, Guid CompanyId, string Email, string FirstName,
    string SecondName, int RoleLevel)
{
    public Guid UserId { get; init; } = UserId;

    public Guid CompanyId { get; init; } = CompanyId;

    public string Email { get; init; } = Email;

    public string FirstName { get; init; } = FirstName;

    public string SecondName { get; init; } = SecondName;

    public int RoleLevel { get; init; } = RoleLevel;
}
