/*
 * Answers GET api/health/check with an empty 200 OK response and reads no state or request data.
 */
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers
{
    [ApiController]
    [Route("api/health")]
    public class HealthController : ControllerBase
    {
        [HttpGet("check")]
        public async Task<IActionResult> CheckHealth()
        {
            return Ok();
        }
    }
}
