/*
 * Handles an update-has-fan request by passing its id and value to the extruder service's has-fan
 * update, and reports the outcome as a response with a success flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCHasFanHandler : IRequestHandler<RequestUpdateExtruderCHasFan, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// A subclass that uses this constructor has to override the virtual service property
        /// before Handle can reach the service.
        /// </summary>
        protected UpdateExtruderCHasFanHandler() { }

        public UpdateExtruderCHasFanHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCHasFan request, CancellationToken cancellationToken)
        {
            try
            {
                // Forwards the value as given; the cancellation token is not passed to the
                // service.
                await _extruderCService.UpdateHasFanAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Any exception, including a null-reference error from an unset service, turns
                // into a failed response.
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
