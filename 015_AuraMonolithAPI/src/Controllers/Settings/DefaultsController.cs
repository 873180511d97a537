/*
 * Exposes three POST endpoints under api/settings/defaults. Each one hands a request to MediatR
 * and returns the handler's result in a 200 OK body. The controller keeps no state beyond the
 * injected mediator, so it puts no order on these calls.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Aura.Monolith.API.Contract.Requests.Settings.CompanyDefaults;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public class DefaultsController : ControllerBase {

    private readonly IMediator _mediator;

    public DefaultsController(IMediator mediator) {
        _mediator = mediator;
    }

    [HttpPost("ensure-defaults")]
    public async Task<IActionResult> EnsureDefaults() {
        var response = await _mediator!.Send(new RequestEnsureDefaults());
        return Ok(response);
    }

    [HttpPost("ensure-company-defaults")]
    public async Task<IActionResult> EnsureCompanyDefaults(RequestEnsureCompanyDefaults request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

    [HttpPost("ensure-company-user-defaults")]
    public async Task<IActionResult> EnsureCompanyUserDefaults(RequestEnsureCompanyUserDefaults request) {
        var response = await _mediator!.Send(request);
        return Ok(response);
    }

}
