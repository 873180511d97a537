/*
 * Calls SlotService.ResetHardAsync for the request's id. Success means the call completed, while
 * any exception returns a failure response with its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot;

public class ResetChangesSlotHandler : IRequestHandler<RequestResetChangesSlot, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _slotService => "_slotService";
    }
	protected virtual SlotService _slotService { get; }
	/// <summary>
	/// Leaves _slotService null. Handle then throws inside the try and reports a failure, unless a
	/// subclass overrides the property.
	/// </summary>
	protected ResetChangesSlotHandler(){}
    public ResetChangesSlotHandler(
        SlotService slotService)
    {
        _slotService = slotService;
    }
	
    public async Task<BaseResponse> Handle(RequestResetChangesSlot request, CancellationToken cancellationToken)
    {
        try
        {
            await _slotService.ResetHardAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
