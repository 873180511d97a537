/*
 * Handles an update-name request by passing its id and new value to the extruder service's name
 * update, and answers with a success or failure response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.UpdateExtruderCHandlers
{
    public class UpdateExtruderCNameHandler : IRequestHandler<RequestUpdateExtruderCName, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Without an override of the virtual service property, Handle's call throws and the catch
        /// reports a failure.
        /// </summary>
        protected UpdateExtruderCNameHandler() { }

        public UpdateExtruderCNameHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderCName request, CancellationToken cancellationToken)
        {
            try
            {
                // The value is forwarded unchanged, so any null or empty name reaches the service
                // as it is.
                await _extruderCService.UpdateNameAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Only the message survives; the exception's type is not kept in the response.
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
