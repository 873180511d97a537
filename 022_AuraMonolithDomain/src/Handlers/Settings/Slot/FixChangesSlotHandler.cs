using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using Aura.Monolith.Domain.Handlers.Settings.Slot.CommitSlotHandlers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot
{
    /// <summary>
    /// Handles the fix-changes request by applying the slot's pending changes through the
    /// service. Every exception is caught and returned as a failed response carrying its message,
    /// so callers must check the success flag.
    /// </summary>
    public class FixChangesSlotHandler : IRequestHandler<RequestFixChangesSlot, BaseResponse>
    {
        protected virtual SlotService _slotService { get; }

        /// <summary>
        /// Parameterless constructor leaves the service unset; only a subclass overriding the
        /// virtual property can use it.
        /// </summary>
        protected FixChangesSlotHandler() { }

        public FixChangesSlotHandler(SlotService slotService) 
        {
            _slotService = slotService;
        }

        public async Task<BaseResponse> Handle(RequestFixChangesSlot request, CancellationToken cancellationToken)
        {
            try
            {
                // The cancellation token is not passed on, so a cancelled request still runs the
                // apply to completion.
                await _slotService.ApplyHardAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }

        /// <summary>
        /// Holds the member name as a string constant; it must be kept in step if the property is
        /// renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string _slotService => "_slotService";
        }
#line hidden
    }

    
}
