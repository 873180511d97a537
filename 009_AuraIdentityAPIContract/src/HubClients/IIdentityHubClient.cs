/*
 * Declares the callbacks an identity hub client exposes for companies, login sessions, user roles
 * and users. Each one takes a single response object and returns a Task, so each change goes out
 * as one typed message.
 */
using Aura.Identity.API.Contract.Responses;
using Aura.Util.Hubs;

namespace Aura.Identity.API.Contract.HubClients;

public interface IIdentityHubClient : IHubClient
{
    Task ReceiveUpdateCompany(ResponseCompany company);
    Task ReceiveDeleteCompany(ResponseCompany responseCompany);
    Task ReceiveCreateCompany(ResponseCompany responseCompany);

    Task ReceiveDeleteLoginSession(ResponseLoginSession responseLoginSession);
    Task ReceiveNewSignIn(ResponseLoginSession responseLoginSession);
    Task ReceiveUpdateLoginSession(ResponseLoginSession responseLoginSession);

    Task ReceiveAddUserRole(ResponseUserRole responseUserRole);
    Task ReceiveDeleteUserRole(ResponseUserRole responseUserRole);

    Task ReceiveAddUser(ResponseUser responseUser);
    Task ReceiveDeleteUser(ResponseUser responseUser);
    Task ReceiveUpdateUserEmail(ResponseUser responseUser);
    Task ReceiveUpdateInfoUser(ResponseUser responseUser);
    /// <summary>
    /// Disconnect and password-change notices carry the whole ResponseUser rather than a smaller
    /// payload.
    /// </summary>
    Task ReceiveDisconnectUser(ResponseUser responseUser);
    Task ReceiveUpdateMyPassword(ResponseUser responseUser);
}
