/*
 * Ensures defaults that are not tied to a company or user by calling the default setting service
 * with no arguments. The request's contents are not read. A completed call becomes a successful
 * BaseResponse, and any exception becomes a failed one with its message.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.CompanyDefaults;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

namespace Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

public class EnsureDefaultsHandler
    : IRequestHandler<RequestEnsureDefaults, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _defaultSettingService => nameof(_defaultSettingService);
    }

    /// <summary>
    /// Virtual, so a derived class can supply the service; the protected parameterless constructor
    /// leaves it unset.
    /// </summary>
    protected virtual IDefaultSettingService _defaultSettingService { get; }
    protected EnsureDefaultsHandler() { }

    public EnsureDefaultsHandler(IDefaultSettingService defaultSettingService)
    {
        _defaultSettingService = defaultSettingService;
    }

    public async Task<BaseResponse> Handle(RequestEnsureDefaults request, CancellationToken cancellationToken)
    {
        try
        {
            await _defaultSettingService.EnsureDefaultsAsync();
            return new BaseResponse(true);
        }
        catch (Exception ex)
        {
            // The exception is not rethrown, so callers see failure only through the response.
            return new BaseResponse(false, ex.Message);
        }
    }
}
