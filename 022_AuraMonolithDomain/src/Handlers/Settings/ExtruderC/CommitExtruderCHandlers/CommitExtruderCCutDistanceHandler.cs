/*
 * Handles a commit-cut-distance request by passing its id to the extruder service's cut-distance
 * commit and wrapping the outcome in a response that carries a success flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.CommitExtruderCHandlers
{
    public class CommitExtruderCCutDistanceHandler : IRequestHandler<RequestCommitExtruderCCutDistance, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Without an override of the virtual property, the service stays null and Handle's call
        /// throws; the catch below turns that into a failed response.
        /// </summary>
        protected CommitExtruderCCutDistanceHandler() { }

        public CommitExtruderCCutDistanceHandler(ExtruderCService extruderCService)
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestCommitExtruderCCutDistance request, CancellationToken cancellationToken)
        {
            try
            {
                // The request id is the only input; the cancellation token is ignored here.
                await _extruderCService.CommitCutDistanceAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }

        /// <summary>
        /// Returns the property's name as text, which has to be kept in step by hand if the
        /// property is renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string _extruderCService => "_extruderCService";
        }
#line hidden
    }
}
