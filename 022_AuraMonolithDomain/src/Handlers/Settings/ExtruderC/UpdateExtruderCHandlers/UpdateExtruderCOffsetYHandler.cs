/*
 * Handles an update-offset-Y request by passing its id and value to the extruder service's
 * Y-offset update, and reports the outcome as a success or failure response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCOffsetYHandler : IRequestHandler<RequestUpdateExtruderCOffsetY, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// A subclass built through this constructor has to override the virtual service property
        /// before Handle can work.
        /// </summary>
        protected UpdateExtruderCOffsetYHandler() { }

        public UpdateExtruderCOffsetYHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCOffsetY request, CancellationToken cancellationToken)
        {
            try
            {
                // No range check is made here; the value and id are forwarded unchanged, and the
                // token is not used.
                await _extruderCService.UpdateOffsetYAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept in the failed response.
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
