/*
 * Holds the values for creating a user in a company; RoleLevel is 1 unless the caller gives
 * another value.
 */
using Aura.Identity.API.Contract.Responses;
using Aura.Util;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Printing.Domain.Repositories;

namespace Aura.Monolith.Domain.Services.Entities;

public record CreateUserData(
    Guid Id,
    Guid CompanyId,
    string Email,
    string FirstName,
    string SecondName,
    int RoleLevel = 1);
