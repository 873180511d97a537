using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot;

/// <summary>
/// Handles RequestCreateSlotInner: creates a slot under the parent Id taken from
/// the wrapped outer request.
/// </summary>
public class CreateSlotHandler : IRequestHandler<RequestCreateSlotInner, BaseResponse>
{
    protected virtual SlotService _slotService { get; }
    protected CreateSlotHandler() { }
    public CreateSlotHandler(SlotService slotService) => _slotService = slotService;

    public async Task<BaseResponse> Handle(RequestCreateSlotInner request, CancellationToken cancellationToken)
    {
        try
        {
            // A null Outer throws here and is reported through the catch as a failed response.
            await _slotService.CreateAsync(request.Outer.ParentId);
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
