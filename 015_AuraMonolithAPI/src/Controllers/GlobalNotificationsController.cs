/*
 * HTTP endpoints for global notifications. Each action builds or forwards a request object and
 * sends it through MediatR, so the registered handlers do the real work, and the action returns
 * the handler's result with a 200. Four actions require the AuraAdmin role. ReadAllRelevant has no
 * role or authorize attribute.
 */
using System.Security.Claims;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers;

[ApiController]
[Route("api/global-notifications")]
public class GlobalNotificationsController : ControllerBase
{
     /// <summary>
     /// Routes each request object to the handler registered for its type.
     /// </summary>
     private readonly IMediator _mediator;

    public GlobalNotificationsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Route("read-all")]
    [Authorize(Roles = "AuraAdmin")]
    public async Task<IActionResult> ReadAll()
    {
        // The request carries no data, so which notifications are returned is left entirely to the
        // handler.
        var request = new RequestReadAllGlobalNotifications();
        var res = await _mediator.Send(request);
        return Ok(res);
    }

    /// <summary>
    /// This is the only action here without an [Authorize] attribute.
    /// </summary>
    [HttpGet]
    [Route("read-all-relevant")]
    public async Task<IActionResult> ReadAllRelevant()
    {
        var request = new RequestReadAllRelevantGlobalNotifications();
        var res = await _mediator.Send(request);
        return Ok(res);
    }

    [HttpPost]
    [Route("create")]
    [Authorize(Roles = "AuraAdmin")]
    public async Task<IActionResult> Create(RequestCreateGlobalNotification req)
    {
        // This repeats the check in AuthIdsExt.GetAuthUserId. A missing NameIdentifier claim
        // throws instead of returning a response.
        var authUserId = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier);
        if (authUserId == null)
        {
            throw new NullReferenceException("User claim doesn't exist in HttpContext");
        }
        // The author id comes from the token's claim, not from the client payload, and is paired
        // with that payload in an inner request type.
        var request = new RequestCreateGlobalNotificationInner(new Guid(authUserId.Value), req);
        var res = await _mediator.Send(request);
        return Ok(res);
    }

    [HttpPost]
    [Route("update")]
    [Authorize(Roles = "AuraAdmin")]
    public async Task<IActionResult> Update(RequestUpdateGlobalNotification req)
    {
        // Update and Delete forward the client's request unchanged and attach no caller id.
        var res = await _mediator.Send(req);
        return Ok(res);
    }

    [HttpPost]
    [Route("delete")]
    [Authorize(Roles = "AuraAdmin")]
    public async Task<IActionResult> Delete(RequestDeleteGlobalNotification req)
    {
        var res = await _mediator.Send(req);
        return Ok(res);
    }
}
