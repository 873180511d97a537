/*
 * Handles a commit-fan-index request by asking the extruder service to commit the fan index for
 * the request's id, and reports the result as a success or failure response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.CommitExtruderCHandlers
{
    public class CommitExtruderCFanIndexHandler : IRequestHandler<RequestCommitExtruderCFanIndex, BaseResponse>
    {
        /// <summary>
        /// Virtual so a subclass made through the protected constructor can supply its own service.
        /// </summary>
        protected virtual ExtruderCService _extruderCService { get; }

        protected CommitExtruderCFanIndexHandler() { }

        public CommitExtruderCFanIndexHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestCommitExtruderCFanIndex request, CancellationToken cancellationToken)
        {
            try
            {
                // Awaited inside the try, so a fault raised by the asynchronous commit is caught
                // here as well as one raised synchronously.
                await _extruderCService.CommitFanIndexAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // The failed response carries only the exception message, not its type or stack
                // trace.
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
