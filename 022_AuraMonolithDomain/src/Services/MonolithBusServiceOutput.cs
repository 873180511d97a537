/*
 * Asks another service over MassTransit request/response for user and company changes. Each call
 * sends the GUIDs the caller already has and returns the reply message. The cancellation token is
 * taken from the shared cancellation service at each request.
 */
using MassTransit;
using System.Linq;
using Aura.API.Contract.Internal.Identity;
using Aura.Util;

namespace Aura.Monolith.Domain.Services;

public class MonolithBusServiceOutput: IMonolithBusServiceOutput
{
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// Read on every call rather than stored, so each request gets whatever token the service holds
    /// at that moment.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    private readonly IRequestClient<GetNewUsers> _newUsersClient;
    private readonly IRequestClient<GetNewCompanies> _newCompaniesClient;
 
    public MonolithBusServiceOutput(ICancellationService cancellationService, 
        IRequestClient<GetNewUsers> newUsersClient, IRequestClient<GetNewCompanies> newCompaniesClient)
    {
        _cancellationService = cancellationService;
        _newUsersClient = newUsersClient; 
        _newCompaniesClient = newCompaniesClient;
    }
    
    /// <summary>
    /// Materializes the IDs into an array for the GetNewUsers message. A cancelled token or a
    /// failed request makes GetResponse throw to the caller.
    /// </summary>
    public async Task<UserChangesResponse> ReadUsersChangesAsync(IEnumerable<Guid> exists)
    {
        var req = new GetNewUsers(exists.ToArray());
        var resp = await _newUsersClient.GetResponse<UserChangesResponse>(req, _cancellationToken);
        return resp.Message;
 
    }

    /// <summary>
    /// Same pattern as users: sends the known company IDs and unwraps the CompanyChangesResponse
    /// message.
    /// </summary>
    public async Task<CompanyChangesResponse> ReadCompaniesChangesAsync(IEnumerable<Guid> exists)
    {
        var req = new GetNewCompanies(exists.ToArray());
        var resp = await _newCompaniesClient.GetResponse<CompanyChangesResponse>(req, _cancellationToken);
        return resp.Message;
    }
}
