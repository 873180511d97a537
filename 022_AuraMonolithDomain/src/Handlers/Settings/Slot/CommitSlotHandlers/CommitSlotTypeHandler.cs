/*
 * Commits a slot's type through SlotService.CommitTypeAsync for the request's id. It returns a
 * success response when the call completes and a failure response with the exception message
 * otherwise.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsCommitSlot;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot.CommitSlotHandlers;

public class CommitSlotTypeHandler : IRequestHandler<RequestCommitSlotType, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _slotService => "_slotService";
    }
	/// <summary>
	/// Protected and virtual, so a subclass may supply a different service.
	/// </summary>
	protected virtual SlotService _slotService { get; }
	protected CommitSlotTypeHandler(){}
    public CommitSlotTypeHandler(
        SlotService slotService)
    {
        _slotService = slotService;
    }
	
    public async Task<BaseResponse> Handle(RequestCommitSlotType request, CancellationToken cancellationToken)
    {
        try
        {
            await _slotService.CommitTypeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // The exception type and stack are dropped; only the message is returned.
            return new BaseResponse(false, e.Message);
        }
    }
}
