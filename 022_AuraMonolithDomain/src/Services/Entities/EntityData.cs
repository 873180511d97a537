/*
 * Records that carry the inputs of user update, token update and user deletion calls; a deletion
 * pairs the removed user with the user who takes over their data.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Services.Entities;

public record UpdateUserData(Guid UserId, Guid CompanyId, string Email, string FirstName, string SecondName, int RoleLevel);
public record UpdateUserTokenData(Guid UserId, Guid CompanyId, string Email, string FirstName, string SecondName, string Token, string RefreshToken);

public record DeleteUserServiceData(Guid UserId, Guid NewUserId);
