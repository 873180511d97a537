/*
 * Publishes identity change events through MassTransit's publish endpoint, with one method for
 * each kind of change: user disconnects, company and user create, update and delete, and role
 * changes. Each method maps the entity to a contract message and awaits the publish with the
 * caller's token. Nothing is stored or returned.
 */
using Aura.API.Contract.Internal.Identity;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Services;
using MassTransit;

namespace Aura.Identity.Infrastructure.Services;

public class IdentityBusService : IIdentityBusService
{
    private readonly IPublishEndpoint _publishEndpoint;

    public IdentityBusService(IPublishEndpoint publishEndpoint)
    {
        _publishEndpoint = publishEndpoint;
    }

    public async Task DisconnectUserAsync(Guid userId, CancellationToken cancellationToken)
    {
        await _publishEndpoint.Publish(new UserDisconnected(userId), cancellationToken);
    }

    public async Task OnCreateCompanyAsync(Company company, CancellationToken cancellationToken)
    {
        await _publishEndpoint.Publish(new CompanyCreated(company.Id, company.Name, (int)company.Country, company.Address, company.Email), cancellationToken);
    }

    public async Task OnUpdateCompanyAsync(Company company, CancellationToken cancellationToken)
    {
        // Only Id and Name are sent on update, while create also carries country, address and
        // email.
        await _publishEndpoint.Publish(new CompanyUpdated(company.Id, company.Name), cancellationToken);
    }

    public async Task OnDeleteCompanyAsync(Company company, CancellationToken cancellationToken)
    {
        await _publishEndpoint.Publish(new CompanyDeleted(company.Id), cancellationToken);
    }

    /// <summary>
    /// Virtual, like the delete and role-list methods, so a subclass can override it.
    /// </summary>
    public virtual async Task OnCreateUserAsync(User user, CancellationToken cancellationToken)
    {
        // The null-forgiving Email means callers must pass a user whose email is set.
        await _publishEndpoint.Publish(new UserCreated(user.Id, user.CompanyId, user.Email!)
        {
            FirstName = user.FirstName,
            SecondName = user.SecondName,
            Roles = user.UserRolesMessage(),
            RoleLevel = user.RoleLevel,
        }, cancellationToken);
    }

    public async Task OnUpdateUserAsync(User user, CancellationToken cancellationToken)
    {
        // Unlike create, the update message carries no roles. Role changes go out through
        // OnUpdateUserRolesAsync or the RoleAdded/RoleRemoved messages.
        await _publishEndpoint.Publish(new UserUpdated(user.Id, user.CompanyId, user.Email!)
        {
            FirstName = user.FirstName,
            SecondName = user.SecondName,
            RoleLevel = user.RoleLevel,
        }, cancellationToken);
    }

    public virtual async Task OnDeleteUserAsync(User user, Guid newUserId, CancellationToken cancellationToken)
    {
        // newUserId travels with the deleted user's id and its current role message.
        await _publishEndpoint.Publish(new UserDeleted(user.Id, newUserId, user.UserRolesMessage()), cancellationToken);
    }

    public virtual async Task OnUpdateUserRolesAsync(User user, CancellationToken cancellationToken)
    {
        // Publishes the object returned by UserRolesMessage directly, so its type decides which
        // consumers receive it.
        await _publishEndpoint.Publish(user.UserRolesMessage(), cancellationToken);
    }

    public async Task OnUserRoleAddedAsync(User user, string roleName, CancellationToken cancellationToken)
    {
        // Sends only the one role name that changed, not the full role list.
        await _publishEndpoint.Publish(new RoleAdded()
        {
            Id = user.Id,
            CompanyId = user.CompanyId,
            RoleName = roleName,
        }, cancellationToken);
    }

    public async Task OnUserRoleRemovedAsync(User user, string roleName, CancellationToken cancellationToken)
    {
        await _publishEndpoint.Publish(new RoleRemoved()
        {
            Id = user.Id,
            CompanyId = user.CompanyId,
            RoleName = roleName,
        }, cancellationToken);
    }
}
