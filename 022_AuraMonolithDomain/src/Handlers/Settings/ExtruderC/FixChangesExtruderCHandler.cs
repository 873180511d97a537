/*
 * Handles a fix-changes request by running the extruder service's hard apply for the request's id,
 * and turns any exception into a failed response holding its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using Aura.Monolith.Domain.Handlers.Settings.ExtruderC.CommitExtruderCHandlers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC
{
    public class FixChangesExtruderCHandler : IRequestHandler<RequestFixChangesExtruderC, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }

        /// <summary>
        /// Gives subclasses a way in without the service; Handle on such an instance fails unless
        /// the property is overridden.
        /// </summary>
        protected FixChangesExtruderCHandler() { }

        public FixChangesExtruderCHandler(ExtruderCService extruderCService) 
        {
            _extruderCService = extruderCService;
        }

        public async Task<BaseResponse> Handle(RequestFixChangesExtruderC request, CancellationToken cancellationToken)
        {
            try
            {
                // Only the id is passed; the cancellation token is not forwarded, so cancelling
                // the request does not stop the apply.
                await _extruderCService.ApplyHardAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Success is reported only after the apply has finished without throwing.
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
