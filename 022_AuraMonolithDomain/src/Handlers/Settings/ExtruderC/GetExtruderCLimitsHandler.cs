/*
 * Fetches the extruder limits from the service on a thread-pool thread and returns them inside a
 * typed response, or a failed response with null data and the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC
{
    public class GetExtruderCLimitsHandler : IRequestHandler<RequestGetExtruderCLimits, BaseResponse<ExtruderCLimits>>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// A subclass built this way needs to override the virtual service property, or the lookup
        /// throws and is reported as a failure.
        /// </summary>
        protected GetExtruderCLimitsHandler() { }

        public GetExtruderCLimitsHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse<ExtruderCLimits>> Handle(RequestGetExtruderCLimits request, CancellationToken cancellationToken)
        {
            try
            {
                // Task.Run keeps the synchronous lookup off the calling thread; the token is only
                // checked before the delegate starts, so if it is already cancelled the await
                // throws and the catch reports a failure.
                ExtruderCLimits limits = await Task.Run(() => _extruderCService.GetExtruderCLimits(), cancellationToken);

                return new BaseResponse<ExtruderCLimits>(true, limits);
            }
            catch (Exception ex)
            {
                // Callers have to check the flag before using the data, because the data is null
                // on this path.
                return new BaseResponse<ExtruderCLimits>(false, null, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _extruderCService => "_extruderCService";
        }
#line hidden
    }
}
