using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot;

/// <summary>
/// Handles RequestDeleteSlot by asking the service to delete the entry with the given Id.
/// </summary>
public class DeleteSlotHandler : IRequestHandler<RequestDeleteSlot, BaseResponse>
{
    protected virtual SlotService _slotService { get; }
    protected DeleteSlotHandler() { }
    public DeleteSlotHandler(SlotService slotService) => _slotService = slotService;

    public async Task<BaseResponse> Handle(RequestDeleteSlot request, CancellationToken cancellationToken)
    {
        try
        {
            // Failures, including whatever the service throws for an unknown Id, come back as
            // false plus the exception message.
            await _slotService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch(Exception ex)
        {
            return new(false,ex.Message);
        }
    }
    public static class PrivateNames
    {
        public static string _slotService => nameof(_slotService);
    }
}
