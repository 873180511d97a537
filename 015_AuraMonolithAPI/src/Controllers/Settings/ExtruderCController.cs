/*
 * Routes extruder C settings operations to MediatR handlers under api/settings/extruderc and
 * returns each handler's result unchanged inside a 200 OK. Requests take one of three shapes. The
 * bound body may be sent as it is (read-all, delete, the whole update and each per-field update),
 * or wrapped in a new request (create). Otherwise only the Id of a RequestCommitSettings body is
 * copied into a new request (fix, reset and each per-field commit). The controller shares nothing
 * between calls except the injected mediator and enforces no order between update and commit
 * calls.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using RequestsUpdateExtruderC = Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;
using RequestsCommitExtruderC = Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;
using Aura.Monolith.API.Contract.Requests.Settings;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public class ExtruderCController : ControllerBase {

    /// <summary>
    /// This injected mediator is the only dependency, and every action goes through it. The
    /// null-forgiving operator at each call site only silences the compiler and adds no runtime
    /// check.
    /// </summary>
    private readonly IMediator _mediator;
  
    public ExtruderCController(IMediator mediator) {
        _mediator = mediator;
    }

    [HttpPost("read-all-extruders-c")]
    public async Task<IActionResult> ReadAllExtrudersC(RequestReadAllExtrudersC request) {
        var response = await _mediator!.Send(request!);
        return Ok(response);
    }

    [HttpPost("get-extruder-c-limits")]
    public async Task<IActionResult> GetExtruderCLimits() {
        var response = await _mediator!.Send(new RequestGetExtruderCLimits());
        return Ok(response);
    }

    [HttpPost("create-extruder-c")]
    public async Task<IActionResult> CreateExtruderC(RequestCreateExtruderC request) {
        // Copies UserId and CompanyId out of the incoming body and passes them with the whole
        // original to the inner request, so the handler gets both the identifiers and the full
        // payload. For example, a body with UserId 5 and CompanyId 2 yields an inner request
        // carrying 5, 2 and that same body.
        var inner = new RequestCreateExtruderCInner(request.UserId, request.CompanyId, request);
        var response = await _mediator!.Send(inner);
        return Ok(response);
    }

    [HttpPost("delete-extruder-c")]
    public async Task<IActionResult> DeleteExtruderC(RequestDeleteExtruderC request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    [HttpPost("fix-changes-extruder-c")]
    public async Task<IActionResult> FixChangesExtruderC(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestFixChangesExtruderC(request.Id));
        return Ok(response);
    }

    [HttpPost("reset-changes-extruder-c")]
    public async Task<IActionResult> ResetChangesExtruderC(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestResetChangesExtruderC(request.Id));
        return Ok(response);
    }

    [HttpPost("update-extruder-c")]
    public async Task<IActionResult> UpdateExtruderC(RequestUpdateExtruderC request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// From here on, per-field updates pass the bound request to the mediator untouched. Unlike the
    /// methods above, they carry no HTTP verb or route template of their own.
    /// </summary>
    public async Task<IActionResult> UpdateExtruderCName(RequestsUpdateExtruderC.RequestUpdateExtruderCName request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCOffsetX(RequestsUpdateExtruderC.RequestUpdateExtruderCOffsetX request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCOffsetY(RequestsUpdateExtruderC.RequestUpdateExtruderCOffsetY request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCOffsetZ(RequestsUpdateExtruderC.RequestUpdateExtruderCOffsetZ request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCCutDistance(RequestsUpdateExtruderC.RequestUpdateExtruderCCutDistance request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCFiberRestartLength(RequestsUpdateExtruderC.RequestUpdateExtruderCFiberRestartLength request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCHeatupSpeed(RequestsUpdateExtruderC.RequestUpdateExtruderCHeatupSpeed request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// FanIndex and HasFan are separate requests, so changing one does not send the other.
    /// </summary>
    public async Task<IActionResult> UpdateExtruderCFanIndex(RequestsUpdateExtruderC.RequestUpdateExtruderCFanIndex request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCHasFan(RequestsUpdateExtruderC.RequestUpdateExtruderCHasFan request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCCutCode(RequestsUpdateExtruderC.RequestUpdateExtruderCCutCode request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCNozzleContactRadius(RequestsUpdateExtruderC.RequestUpdateExtruderCNozzleContactRadius request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateExtruderCNozzleContactRadiusExtended(RequestsUpdateExtruderC.RequestUpdateExtruderCNozzleContactRadiusExtended request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Per-field commits mirror the updates above. Each one builds a field-specific commit request
    /// that holds only the Id from the RequestCommitSettings body, so one body shape serves every
    /// field.
    /// </summary>
    public async Task<IActionResult> CommitExtruderCName(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCName(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCOffsetX(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCOffsetX(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCOffsetY(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCOffsetY(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCOffsetZ(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCOffsetZ(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCCutDistance(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCCutDistance(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCFiberRestartLength(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCFiberRestartLength(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCHeatupSpeed(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCHeatupSpeed(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// HasFan is committed before FanIndex in this list, the reverse of the update order. Method
    /// order has no effect on behaviour, because each call stands alone.
    /// </summary>
    public async Task<IActionResult> CommitExtruderCHasFan(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCHasFan(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCFanIndex(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCFanIndex(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCCutCode(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCCutCode(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitExtruderCNozzleContactRadius(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCNozzleContactRadius(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// The extended contact radius has its own commit request, separate from the plain nozzle
    /// contact radius one above.
    /// </summary>
    public async Task<IActionResult> CommitExtruderCNozzleContactRadiusExtended(RequestCommitSettings request) {
        var response = await _mediator!.Send(new RequestsCommitExtruderC.RequestCommitExtruderCNozzleContactRadiusExtended(request.Id));
        return Ok(response);
    }

}
