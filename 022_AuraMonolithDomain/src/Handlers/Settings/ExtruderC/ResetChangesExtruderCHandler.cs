/*
 * Handles a reset-changes request by running the extruder service's hard reset for the request's
 * id, and reports success, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC
{
    public class ResetChangesExtruderCHandler : IRequestHandler<RequestResetChangesExtruderC, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Leaves the service unset; Handle works only when a subclass overrides the virtual
        /// property.
        /// </summary>
        protected ResetChangesExtruderCHandler() { }

        public ResetChangesExtruderCHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestResetChangesExtruderC request, CancellationToken cancellationToken)
        {
            try
            {
                // The cancellation token is not passed on, so the reset is not stopped by it.
                await _extruderCService.ResetHardAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Any exception, null-reference errors included, becomes a failed response.
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _extruderCService => "_extruderCService";
        }
#line hidden
    }
}
