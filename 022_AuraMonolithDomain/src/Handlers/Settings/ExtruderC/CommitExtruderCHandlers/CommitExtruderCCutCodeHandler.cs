/*
 * Handles a commit-cut-code request by handing its id to the extruder service's cut-code commit,
 * then answers with a success flag, or with a failure flag and the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.CommitExtruderCHandlers
{
    public class CommitExtruderCCutCodeHandler : IRequestHandler<RequestCommitExtruderCCutCode, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Leaves the service unset, so a subclass built this way has to override the virtual
        /// property before Handle can reach the service.
        /// </summary>
        protected CommitExtruderCCutCodeHandler() { }

        public CommitExtruderCCutCodeHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestCommitExtruderCCutCode request, CancellationToken cancellationToken)
        {
            try
            {
                // The cancellation token is not forwarded, so the commit runs to the end once it
                // has started.
                await _extruderCService.CommitCutCodeAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Catching every exception means the MediatR caller never sees a throw; it only
                // sees the message.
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
