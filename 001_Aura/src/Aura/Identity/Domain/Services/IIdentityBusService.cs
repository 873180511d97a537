/*
 * Declares notifications for identity changes. They cover disconnecting a user, company creation,
 * update and deletion, user creation, update and deletion, single role additions and removals, and
 * bulk role updates. Every method takes a cancellation token and returns a Task with no result.
 */
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Services;

public interface IIdentityBusService
{
    Task DisconnectUserAsync(Guid userId, CancellationToken cancellationToken);

    Task OnCreateCompanyAsync(Company company, CancellationToken cancellationToken);

    Task OnUpdateCompanyAsync(Company company, CancellationToken cancellationToken);

    Task OnDeleteCompanyAsync(Company company, CancellationToken cancellationToken);

    Task OnCreateUserAsync(User user, CancellationToken cancellationToken);

    Task OnUpdateUserAsync(User user, CancellationToken cancellationToken);

    /// <summary>
    /// Besides the deleted user, a second user id is passed.
    /// </summary>
    Task OnDeleteUserAsync(User user, Guid newUserId, CancellationToken cancellationToken);

    /// <summary>
    /// Role changes are identified by role name rather than by id.
    /// </summary>
    Task OnUserRoleAddedAsync(User user, string roleName, CancellationToken cancellationToken);

    Task OnUserRoleRemovedAsync(User user, string roleName, CancellationToken cancellationToken);

    Task OnUpdateUserRolesAsync(User user, CancellationToken cancellationToken);
}
