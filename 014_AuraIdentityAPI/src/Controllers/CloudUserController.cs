/*
 * Turns cloud-user HTTP posts (sign-in, logout, token refresh, sign-up, verification codes,
 * password reset, third-party login) into MediatR requests and returns each handler's result. Most
 * actions wrap the incoming request in a matching inner type before sending it; token refresh and
 * the two third-party logins send the request object itself.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Identity.API.Controllers;

[ApiController]
[Route("api/cloud-user")]
public class CloudUserController(IMediator mediator) : ControllerBase
{
    /// <summary>
    /// 登陆后台
    /// </summary>
    [HttpPost("login")]
    public async Task<IActionResult> SignIn(RequestCloudUserSignIn request)
    {
        //转换一下类型，为了通过类型检测
        var requestValue=new RequestCloudUserSignInInner(request);
        // Whatever the handler returns, including a failure result, goes back with status 200;
        // only the token refresh action maps a null result to 400.
        var response=await mediator.Send(requestValue);
        return Ok(response);
    }

    [HttpPost("logout")]
    public async Task<IActionResult> Logout(RequestCloudUserLogout request)
    {
        var requestValue=new RequestCloudUserLogoutInner(request);
        var response=await mediator.Send(requestValue);
        return Ok(response);
    }

    [HttpPost("update-token")]
    public async Task<IActionResult> UpdateToken(RequestCloudUserUpdateToken request)
    {
        // A null body gives 400 here, and a null handler result is reported as an invalid refresh
        // token.
        if (request == null) return BadRequest();
        var result = await mediator.Send(request);
        if (result == null)
            return BadRequest("Invalid refresh token");
        return Ok(result);
    }

    [HttpPost("sign-up")]
    public async Task<IActionResult> SignUp(RequestCloudUserCreateUser request)
    {
        var requestValue=new RequestCloudUserCreateUserInner(request);
        var response=await mediator.Send(requestValue);
        return Ok(response);
    }

    [HttpPost("register-code")]
    public async Task<IActionResult> RegisterCode(RequestCloudUserRegisterCode request)
    {
        var reqeustValue=new RequestCloudUserRegisterCodeInner(request);
        var response=await mediator.Send(reqeustValue);
        return Ok(response);
    }

    [HttpPost("forget-password-code")]
    public async Task<IActionResult> ForgetPasswordCode(RequestCloudUserForgetPasswordCode request)
    {
        var requestValue = new RequestCloudUserForgetPasswordCodeInner(request);
        var response = await mediator.Send(requestValue);
        return Ok(response);
    }

    [HttpPost("forget-password-login")]
    public async Task<IActionResult> ForgetPasswordSignIn(RequestCloudUserForgetPasswordLogin request)
    {
        var requestValue=new RequestCloudUserForgetPasswordLoginInner(request);
        var response=await mediator.Send(requestValue);
        return Ok(response);
    }


    [HttpPost("google-third-login")]
    public async Task<IActionResult> GoogleThirdLogin(RequestCloudUserGoogleThirdLogin request)
    {
        // The type field is overwritten whatever the client sent, so the value the handler
        // receives depends only on the route: 1 here and 2 on the WeChat route.
        request.type = 1;
        var response = await mediator.Send(request);
        return Ok(response);
    }

    [HttpPost("wechat-third-login")]
    public async Task<IActionResult> WechatThirdLogin(RequestCloudUserGoogleThirdLogin request)
    {
        // This action uses the same request type as the Google action, and only this value of 2
        // separates the two routes.
        request.type = 2;
        var response = await mediator.Send(request);
        return Ok(response);
    }
}
