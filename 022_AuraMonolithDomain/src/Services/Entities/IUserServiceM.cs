/*
 * Declares user lifecycle calls: reading the first user, creating, updating data, token and role,
 * deleting and disconnecting. Only ReadFirstUserAsync and the single CreateAsync return a
 * RequestResult.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Util;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Aura.Printing.Domain.Entities;

namespace Aura.Monolith.Domain.Services.Entities;

public interface IUserServiceM
{
    Task<RequestResult<MonolithUser>> ReadFirstUserAsync();
    Task<RequestResult<MonolithUser>> CreateAsync(CreateUserData data);
    Task CreateAsync(IEnumerable<CreateUserData> datas);
    Task UpdateAsync(UpdateUserData data);
    Task UpdateTokenAsync(UpdateUserTokenData data);
    /// <summary>
    /// The role is an int level for one user within one company.
    /// </summary>
    Task UpdateRoleTypeAsync(Guid userId, Guid companyId, int roleLevel);
    Task DeleteAsync(DeleteUserServiceData data);
    Task DeleteAsync(IEnumerable<DeleteUserServiceData> datas);
    Task DisconnectUserAsync(Guid id);
}
