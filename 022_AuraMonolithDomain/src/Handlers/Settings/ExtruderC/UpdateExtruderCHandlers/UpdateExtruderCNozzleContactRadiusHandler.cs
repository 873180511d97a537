/*
 * Handles an update-nozzle-contact-radius request by passing its id and value to the extruder
 * service's nozzle-contact-radius update, and wraps the result in a response with a success flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCNozzleContactRadiusHandler : IRequestHandler<RequestUpdateExtruderCNozzleContactRadius, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Leaves the service null; a subclass needs to override the virtual property, or Handle
        /// reports a failure.
        /// </summary>
        protected UpdateExtruderCNozzleContactRadiusHandler() { }

        public UpdateExtruderCNozzleContactRadiusHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCNozzleContactRadius request, CancellationToken cancellationToken)
        {
            try
            {
                // Forwards the value unchanged; the cancellation token does not reach the service.
                await _extruderCService.UpdateNozzleContactRadiusAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // The caller sees only the flag and the message, because the exception is not
                // rethrown.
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
