/*
 * Passes the request's id and value to SlotService.UpdateIndexAsync and reports whether the call
 * completed. Any exception becomes a failure response carrying its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsUpdateSlot;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot.UpdateSlotHandlers;

public class UpdateSlotIndexHandler : IRequestHandler<RequestUpdateSlotIndex, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _slotService => "_slotService";
    }
	protected virtual SlotService _slotService { get; }
	protected UpdateSlotIndexHandler(){}
    public UpdateSlotIndexHandler(
        SlotService slotService)
    {
        _slotService = slotService;
    }
	
    public async Task<BaseResponse> Handle(RequestUpdateSlotIndex request, CancellationToken cancellationToken)
    {
        try
        {
            // No check on the value is made here. Whatever the service throws is caught below and
            // returned as the failure message.
            await _slotService.UpdateIndexAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
