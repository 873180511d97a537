/*
 * Handles an update-fiber-restart-length request by forwarding its id and value to the matching
 * extruder service update, and returns success, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCFiberRestartLengthHandler : IRequestHandler<RequestUpdateExtruderCFiberRestartLength, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Leaves the service null; without an override of the virtual property, Handle throws
        /// inside the try and returns a failed response.
        /// </summary>
        protected UpdateExtruderCFiberRestartLengthHandler() { }

        public UpdateExtruderCFiberRestartLengthHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCFiberRestartLength request, CancellationToken cancellationToken)
        {
            try
            {
                // The value is passed through without any check, and the cancellation token is not
                // used.
                await _extruderCService.UpdateFiberRestartLengthAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Because every exception is caught here, a caller only learns of a problem from
                // the flag and message.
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
