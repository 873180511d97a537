/*
 * Handles an update-fan-index request by passing its id and value to the extruder service's
 * fan-index update, and reports the result as a success or failure response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCFanIndexHandler : IRequestHandler<RequestUpdateExtruderCFanIndex, BaseResponse>
    {
        /// <summary>
        /// Virtual so a subclass made through the protected constructor can supply the service.
        /// </summary>
        protected virtual ExtruderCService _extruderCService { get; }

        protected UpdateExtruderCFanIndexHandler() { }

        public UpdateExtruderCFanIndexHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCFanIndex request, CancellationToken cancellationToken)
        {
            try
            {
                // Both the id and the value are forwarded unchanged; range checks, if any, belong
                // to the service.
                await _extruderCService.UpdateFanIndexAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the caller; its type and stack trace are
                // dropped.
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
