/*
 * Handles an update-offset-Z request by forwarding its id and value to the extruder service's
 * Z-offset update, and returns success, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCOffsetZHandler : IRequestHandler<RequestUpdateExtruderCOffsetZ, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Leaves the service null; Handle works only if a subclass overrides the virtual property.
        /// </summary>
        protected UpdateExtruderCOffsetZHandler() { }

        public UpdateExtruderCOffsetZHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCOffsetZ request, CancellationToken cancellationToken)
        {
            try
            {
                // The value passes through without a check, and the cancellation token is not
                // forwarded.
                await _extruderCService.UpdateOffsetZAsync(request.Id, request.Value);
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
            /// Returns the property's name as text, which has to be kept in step by hand if the
            /// property is renamed.
            /// </summary>
            public static string _extruderCService => "_extruderCService";
        }
#line hidden
    }
}
