/*
 * Handles an update-cut-distance request by forwarding its id and value to the extruder service's
 * cut-distance update, and wraps the result in a response with a success flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCCutDistanceHandler : IRequestHandler<RequestUpdateExtruderCCutDistance, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// With no service supplied, Handle's call throws unless the virtual property is
        /// overridden; the catch then reports a failure.
        /// </summary>
        protected UpdateExtruderCCutDistanceHandler() { }

        public UpdateExtruderCCutDistanceHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCCutDistance request, CancellationToken cancellationToken)
        {
            try
            {
                // No check on the value happens here, and the cancellation token is not forwarded
                // to the service.
                await _extruderCService.UpdateCutDistanceAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Holds the property's name as text; it has to be updated by hand if the property is
            /// renamed.
            /// </summary>
            public static string _extruderCService => "_extruderCService";
        }
#line hidden
    }
}
