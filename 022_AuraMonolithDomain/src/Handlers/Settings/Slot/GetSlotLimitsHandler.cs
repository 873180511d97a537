using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot
{
    /// <summary>
    /// Handles the limits request. Failures come back as a response with success false, null limits
    /// and the exception message.
    /// </summary>
    public class GetSlotLimitsHandler : IRequestHandler<RequestGetSlotLimits, BaseResponse<SlotLimits>>
    {
        protected virtual SlotService _slotService { get; }

        protected GetSlotLimitsHandler() { }

        public GetSlotLimitsHandler(SlotService slotService) 
        {
            _slotService = slotService;
        }

        public async Task<BaseResponse<SlotLimits>> Handle(RequestGetSlotLimits request, CancellationToken cancellationToken)
        {
            try
            {
                // The limits call is synchronous, so it is moved to the thread pool. The token
                // only stops it if cancellation happens before the task starts, and then the
                // handler returns a failed response.
                SlotLimits limits = await Task.Run(() => _slotService.GetSlotLimits(), cancellationToken);

                return new BaseResponse<SlotLimits>(true, limits);
            }
            catch (Exception ex)
            {
                return new BaseResponse<SlotLimits>(false, null, ex.Message);
            }
        }

        /// <summary>
        /// String copy of the member name; rename it together with the property.
        /// </summary>
        public static class PrivateNames
        {
            public static string _slotService => "_slotService";
        }
#line hidden
    }
}
