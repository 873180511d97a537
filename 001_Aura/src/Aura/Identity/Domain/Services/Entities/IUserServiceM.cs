/*
 * Declares operations on MonolithUser data: reading the first user, creating one user or a batch,
 * updating a user and updating a token.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Services.Entities;

public interface IUserServiceM
{
    Task<RequestResult<MonolithUser?>> ReadFirstUserAsync();

    Task CreateAsync(CreateUserData data);

    Task CreateAsync(IEnumerable<CreateUserData> datas);

    Task UpdateAsync(UpdateUserData data);

    Task UpdateTokenAsync(UpdateUserTokenData data);
}
