/*
 * Ensures default settings for one user within a company by forwarding the request's CompanyId and
 * UserId to the default setting service. A completed call becomes a successful BaseResponse, and
 * any exception becomes a failed one with the exception message.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.CompanyDefaults;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

namespace Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

public class EnsureCompanyUserDefaultsHandler
    : IRequestHandler<RequestEnsureCompanyUserDefaults, BaseResponse>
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
    protected EnsureCompanyUserDefaultsHandler() { }

    public EnsureCompanyUserDefaultsHandler(IDefaultSettingService defaultSettingService)
    {
        _defaultSettingService = defaultSettingService;
    }

    public async Task<BaseResponse> Handle(RequestEnsureCompanyUserDefaults request, CancellationToken cancellationToken)
    {
        try
        {
            // The company id is passed first and the user id second, the same order
            // CreateCompanyUserHandler uses.
            await _defaultSettingService.EnsureUserDefaultsAsync(request.CompanyId, request.UserId);
            return new BaseResponse(true);
        }
        catch (Exception ex)
        {
            // The exception is not rethrown, so callers see failure only through the response.
            return new BaseResponse(false, ex.Message);
        }
    }
}
