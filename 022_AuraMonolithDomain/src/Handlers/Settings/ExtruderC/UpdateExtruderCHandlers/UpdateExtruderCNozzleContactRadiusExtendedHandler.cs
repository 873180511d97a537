/*
 * Handles an update-extended-nozzle-contact-radius request by forwarding its id and value to the
 * matching extruder service update, and reports success, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCNozzleContactRadiusExtendedHandler : IRequestHandler<RequestUpdateExtruderCNozzleContactRadiusExtended, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Gives subclasses a constructor that skips the service; they have to override the virtual
        /// property before Handle can work.
        /// </summary>
        protected UpdateExtruderCNozzleContactRadiusExtendedHandler() { }

        public UpdateExtruderCNozzleContactRadiusExtendedHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCNozzleContactRadiusExtended request, CancellationToken cancellationToken)
        {
            try
            {
                // The value is passed through without any check here, and the cancellation token
                // is not forwarded.
                await _extruderCService.UpdateNozzleContactRadiusExtendedAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Every exception ends here as a failed response rather than a throw.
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
