/*
 * HTTP endpoints that read and update the service URL kept in the cloud settings. Each action
 * hands the work to the injected configuration service and wraps the outcome in a BaseResponse.
 * Reading needs no attribute-level authorization. Updating requires an authenticated caller and
 * rejects an empty value with a 400.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.Domain.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace Aura.Monolith.API.Controllers
{
    [ApiController]
    [Route("api/project-settings")]
    public class CloudSettingsController : ControllerBase
    {
        private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public CloudSettingsController(ICloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
        }

        /// <summary>
        /// API to read the ServiceUrl from the cloud settings.
        /// </summary>
        [HttpGet("read-service-url")]
        public IActionResult ReadServiceUrl()
        {
            // Unlike UpdateServiceUrl, this action carries no [Authorize] attribute.
            var serviceUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
            return Ok(new BaseResponse<object>(true, new { ServiceUrl = serviceUrl }));
        }

        /// <summary>
        /// API to update the ServiceUrl in the cloud settings.
        /// </summary>
        [Authorize]
        [HttpPost("update-service-url")]
        public IActionResult UpdateServiceUrl([FromBody] ServiceUrlRequest request)
        {
            // The null-conditional check sends a missing or unparsable body to the same 400 as an
            // empty or whitespace-only URL.
            if (string.IsNullOrWhiteSpace(request?.ServiceUrl))
            {
                return BadRequest(new BaseResponse(false, "ServiceUrl cannot be empty"));
            }

            // Only emptiness is checked, so the string reaches the service exactly as received;
            // for example, " abc " keeps its spaces.
            _cloudSettingsConfigurationService.UpdateServiceUrl(request.ServiceUrl);
            return Ok(new BaseResponse(true, "ServiceUrl updated successfully"));
        }
    }

    /// <summary>
    /// Request model for updating the ServiceUrl.
    /// </summary>
    public class ServiceUrlRequest
    {
        public string ServiceUrl { get; set; }
    }
}
