/*
 * Exposes user sign-in, logout, sign-up and role-level updates over HTTP POST by wrapping each
 * body in a MediatR request and returning the handler's BaseResponse. Sign-in and the Google route
 * build the same command and add the caller's IP first.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using Aura.Monolith.API.Contract.Requests.User;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers
{
    [ApiController]
    [Route("api/user")]
    public class UserController : ControllerBase
    {
        /// <summary>
        /// Every endpoint delegates its work through this mediator.
        /// </summary>
        private readonly IMediator _mediator;

        public UserController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost("login")]
        public async Task<IActionResult> SignIn(RequestSignIn request)
        {
            var command = new RequestSignInInner(request);
            // An unknown remote address becomes an empty string rather than null.
            command.DeviceIP = HttpContext.Connection.RemoteIpAddress?.ToString() ?? "";
            var result = await _mediator.Send<BaseResponse<ResponseToken>>(command);
            // Always answers 200 once the handler returns, so any failure must be carried inside
            // the BaseResponse body.
            return Ok(result);
        }
        
        [HttpPost("logout")]
        public async Task<IActionResult> Logout(RequestLogout request)
        {
            var command = new RequestLogoutInner(request);
            var result = await _mediator.Send<BaseResponse>(command);
            return Ok(result);
        }
        
        [HttpPost("sign-up")]
        public async Task<IActionResult> SignUp(RequestCreateUser request)
        {
            var command = new RequestCreateUserInner(request);
            var result = await _mediator.Send<BaseResponse<ResponseUser>>(command);
            return Ok(result);
        }
        
        [HttpPost("google-third-login")]
        public async Task<IActionResult> GoogleThirdLogin(RequestSignIn request)
        {
            // Identical to SignIn, so any Google-specific handling is left to the request contents
            // or the handler.
            var command = new RequestSignInInner(request);
            command.DeviceIP = HttpContext.Connection.RemoteIpAddress?.ToString() ?? "";
            var result = await _mediator.Send<BaseResponse<ResponseToken>>(command);
            return Ok(result);
        }
        
        [HttpPost("update-role-level")]
        [Authorize(Roles = "ConnectUser")]
        public async Task<IActionResult> UpdateRoleLevel(RequestUpdateUserRoleLevel request)
        {
            // Sent unwrapped, and only reachable by callers in the ConnectUser role.
            var result = await _mediator.Send<BaseResponse>(request);
            return Ok(result);
        }
    }
}
