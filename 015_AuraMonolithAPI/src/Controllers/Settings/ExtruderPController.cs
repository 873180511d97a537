/*
 * Exposes the extruder P settings as HTTP POST endpoints, each of which forwards a request object
 * to MediatR and wraps whatever the handler returns in a 200 OK. The controller holds no logic or
 * state beyond the injected mediator, so validation, persistence and error results all come from
 * the handlers. Most endpoints pass the bound body straight through. Create adds the caller and
 * company ids to the request. Fix, reset and commit build a typed request from only the Id of a
 * shared body shape.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

/// <summary>
/// With ApiController, complex parameters bind from the JSON body, and a failed model validation
/// returns 400 before the action runs.
/// </summary>
[ApiController]
[Route("api/settings/[controller]")]
public class ExtruderPController : ControllerBase
{
    /// <summary>
    /// This is the only dependency. Each Send dispatches to the handler registered for the runtime
    /// type of the request object.
    /// </summary>
    private readonly IMediator _mediator;
    public ExtruderPController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("read-all-extruders-p")]
    public async Task<IActionResult> ReadAllExtrudersP(RequestReadAllExtrudersP request)
    {
        // Ok always yields status 200, so a failure that the handler reports inside its result
        // still reaches the client as 200; only a thrown exception changes the status.
        var r = await _mediator.Send(request);
        return Ok(r);
    }
    
    [HttpPost("get-extruder-p-limits")]
    public async Task<IActionResult> GetExtruderPLimits()
    {
        // The endpoint takes no body, so a new parameterless request is built on every call.
        var r = await _mediator.Send(new RequestGetExtruderPLimits());
        return Ok(r);
    }

    [HttpPost("create-extruder-p")]
    public async Task<IActionResult> CreateExtruderP(RequestCreateExtruderP request)
    {
        // UserId and CompanyId are read from the same body and passed separately alongside the
        // full request, so the handler receives them both ways.
        var inner = new RequestCreateExtruderPInner(request.UserId, request.CompanyId, request);
        var r = await _mediator.Send(inner);
        return Ok(r);
    }
    
    [HttpPost("delete-extruder-p")]
    public async Task<IActionResult> DeleteExtruderP(RequestDeleteExtruderP request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }
    
    [HttpPost("fix-changes-extruder-p")]
    public async Task<IActionResult> FixChangesExtruderP(RequestCommitSettings request)
    {
        // Only Id is taken from RequestCommitSettings; any other fields in the body are ignored.
        var r = await _mediator.Send(new RequestFixChangesExtruderP(request.Id));
        return Ok(r);
    }
    
    [HttpPost("reset-changes-extruder-p")]
    public async Task<IActionResult> ResetChangesExtruderP(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestResetChangesExtruderP(request.Id));
        return Ok(r);
    }

    [HttpPost("update-extruder-p")]
    public async Task<IActionResult> UpdateExtruderP(RequestUpdateExtruderP request)
    {
        // The update endpoints send the bound body unchanged, so each body type must have its own
        // registered handler.
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-name")]
    public async Task<IActionResult> UpdateExtruderPName(RequestUpdateExtruderPName request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-offset-x")]
    public async Task<IActionResult> UpdateExtruderPOffsetX(RequestUpdateExtruderPOffsetX request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-offset-y")]
    public async Task<IActionResult> UpdateExtruderPOffsetY(RequestUpdateExtruderPOffsetY request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-offset-z")]
    public async Task<IActionResult> UpdateExtruderPOffsetZ(RequestUpdateExtruderPOffsetZ request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-nozzle-diameter")]
    public async Task<IActionResult> UpdateExtruderPNozzleDiameter(RequestUpdateExtruderPNozzleDiameter request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-heatup-speed")]
    public async Task<IActionResult> UpdateExtruderPHeatupSpeed(RequestUpdateExtruderPHeatupSpeed request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-has-fan")]
    public async Task<IActionResult> UpdateExtruderPHasFan(RequestUpdateExtruderPHasFan request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }

    [HttpPost("update-extruder-p-fan-index")]
    public async Task<IActionResult> UpdateExtruderPFanIndex(RequestUpdateExtruderPFanIndex request)
    {
        var r = await _mediator.Send(request);
        return Ok(r);
    }
    
    /// <summary>
    /// The commit endpoints all accept the same RequestCommitSettings body. The URL alone decides
    /// which typed request is built, so one Id payload can be posted to any of them.
    /// </summary>
    [HttpPost("commit-extruder-p-name")]
    public async Task<IActionResult> CommitExtruderPName(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPName(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-offset-x")]
    public async Task<IActionResult> CommitExtruderPOffsetX(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPOffsetX(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-offset-y")]
    public async Task<IActionResult> CommitExtruderPOffsetY(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPOffsetY(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-offset-z")]
    public async Task<IActionResult> CommitExtruderPOffsetZ(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPOffsetZ(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-nozzle-diameter")]
    public async Task<IActionResult> CommitExtruderPNozzleDiameter(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPNozzleDiameter(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-heatup-speed")]
    public async Task<IActionResult> CommitExtruderPHeatupSpeed(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPHeatupSpeed(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-has-fan")]
    public async Task<IActionResult> CommitExtruderPHasFan(RequestCommitSettings request)
    {
        var r = await _mediator.Send(new RequestCommitExtruderPHasFan(request.Id));
        return Ok(r);
    }

    [HttpPost("commit-extruder-p-fan-index")]
    public async Task<IActionResult> CommitExtruderPFanIndex(RequestCommitSettings request)
    {
        // Like the other commit actions, this forwards only the Id and returns the handler's
        // result with status 200.
        var r = await _mediator.Send(new RequestCommitExtruderPFanIndex(request.Id));
        return Ok(r);
    }
}
