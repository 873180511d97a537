/*
 * Notification callbacks raised when companies, login sessions, user roles, users or passwords
 * change, or when a user is forced to disconnect.
 */
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Hub;

public interface IIdentityHubService
{
    Task OnUpdateCompany(Company company);
    Task OnDeleteCompany(Company company);
    Task OnCreateCompany(Company company);

    /// <summary>
    /// Login session callbacks take the company id separately, since LoginSession carries only a
    /// user id.
    /// </summary>
    Task OnDeleteLoginSession(LoginSession loginSession, Guid companyId);
    Task OnAddLoginSession(LoginSession loginSession, Guid companyId);
    Task OnUpdateLoginSession(LoginSession loginSession, Guid companyId);
    
    
    Task OnAddUserRole(User user, Guid roleId);
    Task OnDeleteUserRole(User user, Guid roleId);
    
    
    Task OnAddUser(User user);
    Task OnDeleteUser(User user);
    Task OnUpdateUserEmail(User user);
    Task OnUpdateUserInfo(User user);

    Task OnUserForceDisconnect(User user);
    
    Task OnUpdateMyPassword(User user);
}
