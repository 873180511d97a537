/*
 * Handles the MediatR request that creates an ExtruderC entry. It passes the ParentId of the
 * wrapped outer request to ExtruderCService.CreateAsync. When that call completes it returns
 * BaseResponse(true); if anything throws, it returns a failed response with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC;

public class CreateExtruderCHandler : IRequestHandler<RequestCreateExtruderCInner, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }
    protected CreateExtruderCHandler() { }
    public CreateExtruderCHandler(ExtruderCService extruderCService) => _extruderCService = extruderCService;

    public async Task<BaseResponse> Handle(RequestCreateExtruderCInner request, CancellationToken cancellationToken)
    {
        try
        {
            // Only Outer.ParentId is forwarded. If Outer is null, the exception is raised here and
            // the catch turns it into a failed response.
            await _extruderCService.CreateAsync(request.Outer.ParentId);
            return new BaseResponse(true);
        }
        catch(Exception ex)
        {
            return new(false,ex.Message);
        }
    }
    public static class PrivateNames
    {
        /// <summary>
        /// Yields the property name as a string, "_extruderCService", for code that needs to refer
        /// to the member by name.
        /// </summary>
        public static string _extruderCService => nameof(_extruderCService);
    }
}
