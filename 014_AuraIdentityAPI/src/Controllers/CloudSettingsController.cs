/*
 * Exposes a stored service URL over HTTP: a GET action returns it wrapped in a success response,
 * and an authorized POST validates a new value and hands it to the injected settings service.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.Domain.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Identity.API.Controllers;

[ApiController]
[Route("api/user-settings")]
public class CloudSettingsController(IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService) : ControllerBase
{
    [HttpGet("read-service-url")]
    public IActionResult ReadServiceUrl()
    {
        var response=cloudSettingsConfigurationService.ReadServiceUrl();
        return Ok(new BaseResponse<object>(true,new { ServiceUrl = response }));
    }


    [Authorize]
    [HttpPost("update-service-url")]
    public IActionResult UpdateServiceUrl([FromBody] ServiceUrlRequest request)
    {
        // The null-conditional makes a missing body and an empty or whitespace URL both return 400
        // before the service is called.
        if (string.IsNullOrWhiteSpace(request?.ServiceUrl))
        {
            return BadRequest(new BaseResponse(false, "ServiceUrl cannot be empty"));
        }

        cloudSettingsConfigurationService.UpdateServiceUrl(request.ServiceUrl);
        return Ok(new BaseResponse(true, "ServiceUrl updated successfully"));
    }
}


public class ServiceUrlRequest
{
    public string ServiceUrl { get; set; }
}
