/*
 * Serves two rule-limit lookups under api/settings/RuleLimits, one for mask rules and one for
 * layup rules, each through the injected mediator.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.RuleLimits;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public sealed class RuleLimitsController : ControllerBase
{
    private readonly IMediator _mediator;

    public RuleLimitsController(IMediator mediator)
    {
        _mediator = mediator;
    }
    
    /// <summary>
    /// The action takes no parameters and builds a fresh empty request on each call, so no client
    /// input is carried in the request.
    /// </summary>
    [HttpPost("get-mask-rule-limits")]
    public async Task<IActionResult> GetMaskRuleLimits()
    {
        var response =
            await _mediator.Send<BaseResponse<MaskRuleLimits>>(
                new RequestGetMaskRuleLimits());
        return Ok(response);
    }
    
    [HttpPost("get-layup-rule-limits")]
    public async Task<IActionResult> GetLayupRuleLimits()
    {
        var response =
            await _mediator.Send<BaseResponse<LayupRuleLimits>>(
                new RequestGetLayupRuleLimits());
        return Ok(response);
    }
}
