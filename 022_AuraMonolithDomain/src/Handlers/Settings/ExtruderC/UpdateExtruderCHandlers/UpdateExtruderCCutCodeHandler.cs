/*
 * Handles an update-cut-code request by passing its id and value to the extruder service's
 * cut-code update, and returns a success flag, or a failure flag with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCCutCodeHandler : IRequestHandler<RequestUpdateExtruderCCutCode, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// A subclass built through this constructor has to override the virtual service property,
        /// or Handle reports a failure.
        /// </summary>
        protected UpdateExtruderCCutCodeHandler() { }

        public UpdateExtruderCCutCodeHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCCutCode request, CancellationToken cancellationToken)
        {
            try
            {
                // The value is passed through unchecked; any validation is left to the service.
                await _extruderCService.UpdateCutCodeAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Every exception becomes a failed response here instead of reaching the MediatR
                // caller.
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
