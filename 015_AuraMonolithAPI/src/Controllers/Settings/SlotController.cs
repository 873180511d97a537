/*
 * Manages slot settings under api/settings/Slot, covering listing, a limits lookup, creation,
 * deletion, and update and commit actions for single fields. All of them go through one injected
 * mediator. Commands that act on an existing slot reuse the RequestCommitSettings body and copy
 * only its Id into a command for that slot operation. Update requests are forwarded as they were
 * bound. Every action expects a plain or typed BaseResponse and hands it back inside Ok.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Slot;
using Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsCommitSlot;
using Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsUpdateSlot;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public class SlotController : ControllerBase
{
    private readonly IMediator _mediator;
    
    public SlotController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("read-all-slots")]
    public async Task<IActionResult> ReadAllSlots(RequestReadAllSlots request)
    {
        var response =
            await _mediator.Send<BaseResponse<SlotDTOs>>(request);
        return Ok(response);
    }
    
    [HttpPost("get-slot-limits")]
    public async Task<IActionResult> GetSlotLimits()
    {
        // SlotLimits is written with a Models.Limits prefix, which resolves through the enclosing
        // Aura namespace because Aura.Models.Limits is not imported in this file.
        var response =
            await _mediator.Send<BaseResponse<Models.Limits.SlotLimits>>(
                new RequestGetSlotLimits());
        return Ok(response);
    }

    [HttpPost("create-slot")]
    public async Task<IActionResult> CreateSlot(RequestCreateSlot request)
    {
        // Creation wraps the body and passes its UserId and CompanyId as separate arguments,
        // matching the profile group and profile material controllers.
        var inner = new RequestCreateSlotInner(
            request.UserId, request.CompanyId, request);
        var response =
            await _mediator.Send<BaseResponse>(inner);
        return Ok(response);
    }

    [HttpPost("delete-slot")]
    public async Task<IActionResult> DeleteSlot(RequestDeleteSlot request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }

    /// <summary>
    /// Fix and reset both reuse the commit body and send only its Id, so the caller identifies the
    /// slot by that one value.
    /// </summary>
    [HttpPost("fix-changes-slot")]
    public async Task<IActionResult> FixChangesSlot(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send<BaseResponse>(new RequestFixChangesSlot(request.Id));
        return Ok(response);
    }

    [HttpPost("reset-changes-slot")]
    public async Task<IActionResult> ResetChangesSlot(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send<BaseResponse>(new RequestResetChangesSlot(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// Updates send the typed request itself, whereas the commit actions below send a new command
    /// built from the Id alone.
    /// </summary>
    public async Task<IActionResult> UpdateSlotSlotIndex(RequestUpdateSlotIndex request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateSlotSlotType(RequestUpdateSlotType request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }

    public async Task<IActionResult> CommitSlotSlotIndex(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send<BaseResponse>(new RequestCommitSlotIndex(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitSlotSlotType(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send<BaseResponse>(new RequestCommitSlotType(request.Id));
        return Ok(response);
    }
}
