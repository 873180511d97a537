/*
 * Handles profile material records under api/settings/ProfileMaterial with read, create and delete
 * POST actions. Each action forwards to a mediator handler and returns its BaseResponse inside Ok.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.PM;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public class ProfileMaterialController : ControllerBase
{
    private readonly IMediator _mediator;
    
    public ProfileMaterialController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("read-all-pms")]
    public async Task<IActionResult> ReadAllPMs(RequestReadAllPMs request)
    {
        var response =
            await _mediator.Send<BaseResponse<ProfileMaterialDTOs>>(request);
        return Ok(response);
    }

    [HttpPost("create-p-m")]
    public async Task<IActionResult> CreatePM(RequestCreatePM request)
    {
        // As in the other create actions, the body's UserId and CompanyId go separately into an
        // inner command that wraps the original request. Only a plain BaseResponse comes back,
        // with no created record in it.
        var inner = new RequestCreatePMInner(
            request.UserId, request.CompanyId, request);
        var response =
            await _mediator.Send<BaseResponse>(inner);
        return Ok(response);
    }

    [HttpPost("delete-p-m")]
    public async Task<IActionResult> DeletePM(RequestDeletePM request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }
}
