/*
 * Exposes POST api/eyeshot/open-models, forwarding the bound request to MediatR and always
 * answering 200 OK with the handler's response, including failures reported inside it.
 */
using Eyeshot.Utils.Contracts.Requests;
using MediatR;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;

namespace Eyeshot.Utils.Controllers;

[ApiController]
[Route("api/eyeshot")]
public class OpenModelsController : ControllerBase
{
    private readonly IMediator _mediator;
    public OpenModelsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Both limits allow bodies up to 2,097,152,000 bytes, which is 2000 × 1,048,576, or 2000 MiB.
    /// </summary>
    [HttpPost("open-models")]
    [RequestFormLimits(MultipartBodyLengthLimit = 2097152000)]
    [RequestSizeLimit(2097152000)]
    public async Task<IActionResult> OpenModels(OpenModelsRequest request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }
}
