/*
 * Reads all slots for the request's company and user through ISlotRepository and maps each with
 * SlotMapper. It wraps the list in SlotDTOs inside a success response; any error yields a failure
 * response with the message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Slot;

public class ReadAllSlotsHandler : IRequestHandler<RequestReadAllSlots, BaseResponse<SlotDTOs>>
{
	public static class PrivateNames
	{
		public static string _slotRepository => "_slotRepository";
		public static string _slotMapper => "_slotMapper";
	}

	protected virtual ISlotRepository _slotRepository { get; }
    protected virtual SlotMapper _slotMapper { get; }
	protected ReadAllSlotsHandler(){}
    public ReadAllSlotsHandler(
        ISlotRepository slotRepository,
        SlotMapper slotMapper)
    {
        _slotRepository = slotRepository;
        _slotMapper = slotMapper;
    }


    public async Task<BaseResponse<SlotDTOs>> Handle(RequestReadAllSlots request, CancellationToken cancellationToken)
    {
        try
        {
            // An empty result is returned as a successful, empty SlotDTOs, with no template
            // fallback here.
            var slots = await _slotRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId);
            var dtos = slots.Select(a => _slotMapper.Map(a)).ToList();
            return new BaseResponse<SlotDTOs>(true, new SlotDTOs(dtos));
        }
        catch (Exception e)
        {
            // Data is null on failure, so callers must check the success flag.
            return new BaseResponse<SlotDTOs>(false, null!, e.Message);
        }
    }
}
