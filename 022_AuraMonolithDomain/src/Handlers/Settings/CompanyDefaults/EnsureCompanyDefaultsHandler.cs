/*
 * Ensures default settings for one company by passing the request's CompanyId to the default
 * setting service. Success becomes a successful BaseResponse, and any exception becomes a failed
 * one carrying the exception message.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.CompanyDefaults;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

namespace Aura.Monolith.Domain.Handlers.Settings.CompanyDefaults;

public class EnsureCompanyDefaultsHandler
    : IRequestHandler<RequestEnsureCompanyDefaults, BaseResponse>
{
    /// <summary>
    /// The property returns its own name, "_defaultSettingService".
    /// </summary>
    public static class PrivateNames
    {
        public static string _defaultSettingService => nameof(_defaultSettingService);
    }

    /// <summary>
    /// Virtual, so a derived class can supply the service; the protected parameterless constructor
    /// leaves it unset.
    /// </summary>
    protected virtual IDefaultSettingService _defaultSettingService { get; }
    protected EnsureCompanyDefaultsHandler() { }

    public EnsureCompanyDefaultsHandler(IDefaultSettingService defaultSettingService)
    {
        _defaultSettingService = defaultSettingService;
    }

    public async Task<BaseResponse> Handle(RequestEnsureCompanyDefaults request, CancellationToken cancellationToken)
    {
        try
        {
            await _defaultSettingService.EnsureCompanyDefaultsAsync(request.CompanyId);
            return new BaseResponse(true);
        }
        catch (Exception ex)
        {
            // The exception is not rethrown, so callers see failure only through the response.
            return new BaseResponse(false, ex.Message);
        }
    }
}
