/*
 * Positional record that carries the id, company, email, names and role level for creating a user.
 * RoleLevel is 1 when the caller leaves it out.
 */
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Services.Entities;

public record CreateUserData(Guid Id, Guid CompanyId,  string Email, string FirstName, 
    string SecondName, int RoleLevel = 1)
{
    public Guid Id { get; init; } = Id;

    public Guid CompanyId { get; init; } = CompanyId;

    public string Email { get; init; } = Email;

    public string FirstName { get; init; } = FirstName;

    public string SecondName { get; init; } = SecondName;

    public int RoleLevel { get; init; } = RoleLevel;
}
