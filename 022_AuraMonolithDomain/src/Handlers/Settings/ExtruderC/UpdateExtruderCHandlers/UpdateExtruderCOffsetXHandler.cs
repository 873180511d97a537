/*
 * Handles an update-offset-X request by forwarding its id and value to the extruder service's
 * X-offset update, and returns success, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCOffsetXHandler : IRequestHandler<RequestUpdateExtruderCOffsetX, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Without an override of the virtual service property, Handle throws inside the try and
        /// reports a failure.
        /// </summary>
        protected UpdateExtruderCOffsetXHandler() { }

        public UpdateExtruderCOffsetXHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCOffsetX request, CancellationToken cancellationToken)
        {
            try
            {
                // The value goes to the service as given, and the cancellation token is not passed
                // on.
                await _extruderCService.UpdateOffsetXAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Catching every exception keeps errors from reaching the MediatR caller as
                // throws.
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
